/*
 * Shows a player's head sprite, name and level once Init is called with the fields set.
 */
using UnityEngine;

public class PVPUserInfo : MonoBehaviour
{

    public int Level = 0;
    public string usrName;
    public int headId;

    public tk2dSprite spHead;
    public TextMesh txtMeshName;
    public TextMesh txtMeshLvl;

    public void Init()
    {
        // Sprite names are "h" plus the id, so headId 3 shows "h3".
        spHead.SetSprite("h"+headId);
        txtMeshName.text = usrName;
        txtMeshLvl.text = Level.ToString();

    }
}
