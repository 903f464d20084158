using System.Collections.Generic;

/// <summary>
/// Holds both sides of a PVP match; the my_ and opp_ fields stay unset until change() runs.
/// </summary>
public class PVPFighterModel
{
    public int my_level;

    public string my_name;

    public long my_id;

    public int my_head;

    public int opp_level;

    public string opp_name;

    public long opp_id;

    public int opp_head;

    public List<int> mySkillList;

    public OppFighter oppFighter;

    public OppPlayer player;

    public PVPFighterModel(OppFighter oppFighter, OppPlayer oppPlayer)
    {
        this.oppFighter = oppFighter;
        player = oppPlayer;
    }

    /// <summary>
    /// Reads the current globals, so call it after the user data and stage fighter info are loaded.
    /// The opponent level comes from oppFighter, not player.
    /// </summary>
    public void change()
    {
        mySkillList = Global.CURR_STAGEUSERFIGHTERNFO.GetSkillsList();
        opp_id = player.playerId;
        opp_level = oppFighter.level;
        opp_name = player.name;
        opp_head = player.head;

        my_level = Global.USER_DATA.level;
        my_name = Global.USER_DATA.name;
        my_head = Global.USER_DATA.head;
        my_id = Global.USER_DATA.id;
        
    }
}
