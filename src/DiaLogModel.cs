/*
 * Plain data for one text line tied to a section id.
 */
using UnityEngine;

public class DiaLogModel
{
    public int id;

    public int sectionID;

    public string text;
}
