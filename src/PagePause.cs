/*
 * Runs the pause menu. When shown, it disables scripts tagged "InMainGame", moves itself into
 * place and hooks up three buttons. Back hides the page, while restart and quit send a finish
 * request for the current battle, and the request's callback then reloads the MainGame scene. Show
 * only sets a flag, and the next Update does the actual work. Hide re-enables the scripts, moves
 * the page out to (2000, 2000, 200) and unhooks the buttons. DoRunHander chooses PVE or PVP data
 * from Global.Stage_Type and builds an MD5 sign before sending.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PagePause : MonoBehaviour
{
    public AchievementInStage achievementRun = new AchievementInStage();

    public ButtonBase btnRestart;
    public ButtonBase btnQuit;
    public ButtonBase btnBack;

    public PauseType type;

    bool isStartWork = false;

    public bool isOnShow;

	private void StartWork()
    {
        btnRestart.OnPointEvent += OnBtnRestartCallBack;
        btnBack.OnPointEvent += OnBtnBackCallBack;
        btnQuit.OnPointEvent += OnBtnQuitCallBack;
        
        
        GameTool.DisableMonoScriptByTag("InMainGame");
        transform.position = Vector3.zero + new Vector3(0, 0, -300);
    }

    void Update()
    {
        if (isStartWork)
        {
            // StartWork adds the button handlers and only Hide removes them, so each Show should
            // be matched by a Hide or the handlers would be added twice.
            StartWork();
            isStartWork = false;
            isOnShow = true;
         }
    }

    void OnBtnRestartCallBack(ButtonBase btn)
    {
        DoRunHander(1);
    }

    void OnBtnQuitCallBack(ButtonBase btn)
    {
        DoRunHander(0);
    }

    void OnBtnBackCallBack(ButtonBase btn)
    {
        Hide();
    }


    public void Show()
    {
        Debug.Log("PagePauseShow");
        isStartWork = true;
    }

    public void Hide()
    {
        GameTool.EnableMonoScriptByTag("InMainGame");
        transform.position = new Vector3(2000, 2000, 200);
        isOnShow = false;

        btnRestart.OnPointEvent -= OnBtnRestartCallBack;
        btnBack.OnPointEvent -= OnBtnBackCallBack;
        btnQuit.OnPointEvent -= OnBtnQuitCallBack;

    }

    /// <summary>
    /// type 0 sends the quit callbacks and any other value sends the restart ones; the restart
    /// button passes 1.
    /// </summary>
    public void DoRunHander(int type = 0)
    {
        string supply = string.Empty;
        List<int> combo = new List<int>();
        List<int> specialBonus = new List<int>();

        

        achievementRun = (Global.Stage_Type == Global.Stage_TypePVE ? Global.CURR_SECTIONDATA.stageCondition.achievementInStage : Global.pvpData.achievementInStage);
        // The elapsed time is cut to whole seconds wherever it is used, so 95.7 seconds becomes
        // 95.
        TimeSpan oneMatch = DateTime.Now - Global.RECORDTIME;
        int specialScore = 0;
        int diamond = 0;
        List<int> purchase = new List<int>();

        // Each entry of Global.ItemFromPacket is converted to an int for the purchase list.
        for (int i = 0; i < Global.ItemFromPacket.Count; i++)
        {
            purchase.Add(Convert.ToInt32(Global.ItemFromPacket[i]));
        }
        diamond = Global.DiamondUsedInGame;
        string sign = "";
        if (Global.Stage_Type == Global.Stage_TypePVE)
        {
            // The values signed here are the same ones passed to the PVE Finish calls below, and
            // the purchase count and specialScore are appended with nothing between them: BattleId
            // 7, 95 seconds, 2 purchases and 5 diamonds give "795false10205".
            sign = Jump.Md5(Global.BattleId + "" + (int)oneMatch.TotalSeconds + "" + false.ToString().ToLower() + "" + 1 + "" + 0 + "" + purchase.Count + specialScore + "" + diamond);
        }
        else{
            // For PVP only the id, seconds and three fixed values are signed, so BattleId 7 after
            // 95 seconds gives "795false00".
            sign = Jump.Md5(Global.BattleId + "" + (int)oneMatch.TotalSeconds + "" + false.ToString().ToLower() + "" + 0 + "" + 0 + "");
        }

        // Fills supply from achievementRun, and the bomb count from this battle alone, before either request is sent.
        Jump.bombNum = 0;
        Jump.AchievementHandler(achievementRun, ref supply, specialBonus, combo);
        ReqBattle reqBattle = new ReqBattle();
        ReqPVP reqPVP = new ReqPVP();
        if (type == 0)
        {
            if (Global.Stage_Type == Global.Stage_TypePVE)
            {
                reqBattle.Finish((x) => { PVEFinishQuit(x); }, Global.BattleId, (int)oneMatch.TotalSeconds, false, 1, 0, specialScore, diamond, purchase, supply, achievementRun.bestCombo, Jump.bombNum, sign);

            }
            else
            {
                reqPVP.Finish((x) => { PVPFinishQuit(x); }, Global.BattleId, (int)oneMatch.TotalSeconds, false, 0, 0, supply, achievementRun.bestCombo, Jump.bombNum, sign);
            }
                
        }
        else
        {
            if (Global.Stage_Type == Global.Stage_TypePVE)
            {
                reqBattle.Finish((x) => { PVEFinishRestart(x); }, Global.BattleId, (int)oneMatch.TotalSeconds, false, 1, 0, specialScore, diamond, purchase, supply, achievementRun.bestCombo, Jump.bombNum, sign);

            }
            else
            {
                reqPVP.Finish((x) => { PVPFinishRestart(x); }, Global.BattleId, (int)oneMatch.TotalSeconds, false, 0, 0, supply, achievementRun.bestCombo, Jump.bombNum, sign);
            }
        }
        
	}


    public void PVEFinishQuit(BattleAward battleAward)
    {
        UIManager.TurnBackScene(typeof(SectionController).ToString());
        Application.LoadLevel("MainGame");
    }

    public void PVEFinishRestart(BattleAward battleAward)
    {
        // Unlike quit, restart also names "UISkillSelect" and resets SectionData before MainGame
        // loads.
        UIManager.TurnBackScene(typeof(SectionController).ToString(),"UISkillSelect");
        SectionData.ReSet();
        Application.LoadLevel("MainGame");
    }

    public void PVPFinishQuit(PVPBattleAward award)
    {
        UIManager.TurnBackScene(typeof(ListController).ToString());
        Application.LoadLevel("MainGame");
    }

    public void PVPFinishRestart(PVPBattleAward award)
    {
        bool isPVP = true;
        // The PVP restart differs from the PVP quit only by passing isPVP as true.
        UIManager.TurnBackScene(typeof(ListController).ToString(), isPVP);
        Application.LoadLevel("MainGame");
    }
}
