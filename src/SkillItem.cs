/*
 * One skill row whose write-only properties push a name, a sprite name and a description straight
 * into the label and sprite fields.
 */
using UnityEngine;

public class SkillItem : MonoBehaviour
{
    public UILabel labName;
    public UILabel labInfo;
    public UISprite ico;

    public string Name
    {
        set
        {
            labName.text = value;
        }
    }

    public string Ico
    {
        set
        {
            ico.spriteName = value;
        }
    }


    public string Info
    {
        set
        {
            labInfo.text = value;
        }
    }
}
