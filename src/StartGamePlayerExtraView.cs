/*
 * Requests section info and, when it arrives, stores the player's fighter info and one chosen
 * section in `Global`. `Click` sends the request through `ReqBattle` with `getData` as the
 * callback. `log` appends text to the result label, and `InitView` keeps a reference to the parent
 * `StartGameView`.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class StartGamePlayerExtraView : MonoBehaviour
{
    public UILabel lbResult;
    private StartGameView main;
    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }


    public void InitView(StartGameView v)
    {
        main = v;
    }

    public void log(string n)
    {
        lbResult.text = lbResult.text + "\n" + n;
    }


    public void Click()
    {
        var req = new ReqBattle();
        req.QuerySectionInfo(getData, 1);
    }

    public void getData(List<SectionDefine> obj)
    {
        Global.CURR_STAGEUSERFIGHTERNFO = SectionData.GetUserFighterInfo(1, 1);
        // Index 3 is the fourth returned section, so the list must hold at least four entries or
        // this throws.
        var sectionData = new SectionData(obj[3]);
        List<SkillExplain> list = XmlUtils.AESLoadByStreamingAssetsPath<List<SkillExplain>>("Skill");
        Global.CURR_SECTIONDATA = sectionData;
    }


}
