/*
 * Holds an item's type, a number value and a time in seconds as public fields; MakeLastShot reads
 * type to find bombs.
 */
using UnityEngine;

public class ItemInfo : MonoBehaviour
{
    public int timeSec;
    public float value;
    public ItemType type;
}
