/*
 * Plain data for one list row; its level is kept as text.
 */
using UnityEngine;


public class ListItemModel
{
    public int index;

    public int id;

    public string name;

    public string level;
}
