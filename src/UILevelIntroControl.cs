//描述：关卡基本信息控制脚本

using System;
using UnityEngine;

public class UILevelIntroControl : BaseController
{
    /// <summary>
    /// Static and set by ShowInfo before ShowString reads it; empty when step and second are both -1.
    /// </summary>
    public static string headTxt = string.Empty;
    /// <summary>
    /// Opens the Prefab_Level panel, links view and controller both ways, then calls InitView.
    /// </summary>
    public override void DoInit()
    {
        GameObject win = UIManager.instance.ShowPanel("CustomsPass/Prefab_Level", "001");
        view = win.GetComponent<UILevelIntroView>();
        view.controller = this;
        view.InitView();
    }

    /// <summary>
    /// 显示信息
    /// </summary>
    public static string ShowInfo()
    {
        int step = Global.CURR_SECTION_DEFINE.step;
        int second = Global.CURR_SECTION_DEFINE.second;
        StageCondition stage = Global.CURR_SECTIONDATA.stageCondition;
        headTxt = string.Empty;
        // When both limits are set, the step limit wins. For example, step 20 and second 60 gives
        // the step text.
        if (step > -1)
        {
            headTxt = "在 " + step + " 步内";
        }
        else if(second > -1)
        {
            headTxt = "在 " + second + " 秒内";
        }
        // Stays 0 when there is no NPC fighter or when reading it throws. A fighter id of 0 is
        // skipped later.
        int fighterId = 0;
        try
        {
            if (Global.CURR_SECTION_DEFINE != null&&Global.CURR_SECTION_DEFINE.npcFighter!=null)
            {
                fighterId = Global.CURR_SECTION_DEFINE.npcFighter.fighterId;
            }
        }
        catch (Exception)
        {
        }
        
        // Order is score, ice, chain (iron), fall (pickupBomb), fighter, and ShowInfoByContent relies on these
        // positions.
        string stageStr = stage.score + "," + stage.ice + "," + stage.iron + "," + stage.pickupBomb + "," + fighterId;

        return ShowInfoByContent(stageStr);
    }

    /// <summary>
    /// Each later value that isn't -1 overwrites str, so only the last goal in the list is
    /// returned. For example, "300,-1,5,-1,0" gives score text at i=0, which chain text replaces at
    /// i=2, and the fighter 0 at i=4 is skipped. If every value is -1 and the fighter is 0, the
    /// result is empty.
    /// </summary>
    private static string ShowInfoByContent(string content)
    {
        string str = string.Empty;
        int num = 0;
        // The content is split again on every pass. A part that isn't an integer makes int.Parse
        // throw.
        for (int i = 0; i < content.Split(',').Length; i++)
        {
            num = int.Parse(content.Split(',')[i]);

            if (num != -1)
            {
                if (i == 0)
                {
                    // The first value (score) is shown as a score goal with type 4, and the second
                    // (ice) as ice with type 0.
                    str = ShowString(4, num);
                }
                else if (i == 1)
                {
                    str = ShowString(0, num);
                }
                else if (i == 2)
                {
                    str = ShowString(1, num);
                }
                else if (i == 3)
                {
                    str = ShowString(2, num);
                }
                else if (i == 4 && num != 0)
                {
                    str = ShowString(3, num);
                }
            }
        }

        return str;
    }

    /// <summary>
    /// Type 0 is ice, 1 chain, 2 parachute, 3 fighter and 4 score, and any other type returns an
    /// empty string. Each text starts with headTxt, so ShowInfo must set it first. For type 3, num
    /// is the fighter id, which is turned into a name by UILevelIntroView.GetNPCNameById.
    /// </summary>
    private static string ShowString(int type, int num)
    {
        string str = string.Empty;
        switch (type)
        {
            case 0:
                str = headTxt + "消除 " + num + " 个冰块";
                break;
            case 1:
                str = headTxt + "消除 " + num + " 个锁链";
                break;
            case 2:
                str = headTxt + "收集 " + num + " 个降落伞";
                break;
            case 3:
                str = headTxt + "打败对手 " + UILevelIntroView.GetNPCNameById(num.ToString()) + " ";
                break;
            case 4:
                str = headTxt + "获得 1星[" + num + "]积分";
                break;
        }

        return str;
    }
}
