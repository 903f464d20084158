/*
 * Holds a scene name set in the Inspector and has no behavior.
 */
using UnityEngine;

public class MenuNode : MonoBehaviour
{
    public string sceneName;
}
