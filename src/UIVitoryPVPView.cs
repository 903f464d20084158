/*
 * Drives the PVP victory result screen. Start spawns the word animation with type 2 and passes it
 * this view, so the animation's end calls In. In raises the load mask, and ShowResult sends the
 * battle summary through ReqPVP. The reply goes to PVPFinish, which drops the mask, rebuilds both
 * player records and calls Init to reveal the panels and slide them in.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIVitoryPVPView : BaseView
{
    public GameObject winObj;
    public GameObject loseObj;
    public UITexture texture;
    public UISprite winHead;
    public UISprite loseHead;
    public UILabel lblWinName;
    public UILabel lblLoseName;
    public UILabel lblWinRank;
    public UILabel lblLoseRank;
    public GameObject spineAnimation;
    public GameObject mainObj;

    private TweenAlpha alpha;
    private TweenPosition winTweenPosition;
    private TweenPosition loseTweenPosition;
    private bool flag;
    private PlayerData winData;
    private PlayerData loseData;

    PVPResultData resultData = Global.pvpResultData;

    GameObject tempMask;
    GameObject tempLoad;

    /// <summary>
    /// Set true only in PVPFinish, so clicks made before the server reply are ignored.
    /// </summary>
    bool isCanClick = false;

    AchievementInStage achievement;
    bool isSuccess = true;

    string achievementStr = String.Empty;
    List<int> tempBlockerIdList = new List<int>();
    List<int> tempItemList = new List<int>();

    void Start()
    {
        Jump.PlaySoundByType(1, gameObject, false);
        var pref = Resources.Load("PrefabLight/Moudle/Word/Prefab_Animation_word") as GameObject;
        var wordPanel = NGUITools.AddChild(UIManager.getGameObject(), pref);
        WordAnimation wordAnimation = wordPanel.transform.FindChild("word").GetComponent<WordAnimation>();
        wordAnimation.type = 2;
        wordAnimation.vitoryPVPView = this;
    }

    public void In()
    {
        // tempMask and tempLoad are filled here by reference and switched off in PVPFinish, so In
        // must run before the reply arrives.
        Jump.ShowLoadAndMask(gameObject, ref tempMask, ref tempLoad);
        mainObj.SetActive(true);
        ShowResult();
    }

    public override void InitView()
    {
        // A captured end-of-game image is shown tinted to 0.3 grey at full alpha, and the global
        // is cleared either way so the image is used only once.
        if (Global.GameEndCapture != null)
        {
            texture.mainTexture = Global.GameEndCapture;
            texture.color = new Color(0.3f, 0.3f, 0.3f, 1);
        }
        Global.GameEndCapture = null;
    }

    public void PositionFinish()
    {

    }

    // 确定按钮做点击监听
    void SureBtnClick(GameObject obj)
    {
        if (isCanClick == false)
        {
            return;
        }
        // Disabling the clicked object's BoxCollider stops a second click from switching modules
        // again.
        obj.GetComponent<BoxCollider>().enabled = false;
        Jump.PlaySoundByType(1, gameObject, true);
        UIManager.instance.ToMoudle(typeof(ListController).ToString(),null);
    }

    // 显示玩家和对手信息
    void ShowContent()
    {
        // The strictly higher score fills the lose side, and a tie puts element 0 on the win side.
        // For example, scores of 30 and 20 put element 0 on the lose side.
        if (resultData.playerDatas[0].score > resultData.playerDatas[1].score)
        {
            loseData = resultData.playerDatas[0];
            winData = resultData.playerDatas[1];
        }
        else
        {
            loseData = resultData.playerDatas[1];
            winData = resultData.playerDatas[0];
        }
        winHead.spriteName = Jump.GetHeadById(winData.headId);
        lblWinName.text = winData.name;
        lblWinRank.text = winData.score + String.Empty;

        loseHead.spriteName = Jump.GetHeadById(loseData.headId);
        lblLoseName.text = loseData.name;
        lblLoseRank.text = loseData.score + String.Empty;
    }

    //结算
    void ShowResult()
    {
        Jump.bombNum = 0;
        achievement = Global.pvpData.achievementInStage;
        Jump.AchievementHandler(achievement, ref achievementStr, tempItemList, tempBlockerIdList);

        //战斗结束  计时秒数
        var span = DateTime.Now - Global.RECORDTIME;
        isSuccess = Global.pvpResultData.isSuccess;

        int battleStar = isSuccess ? 1 : 0;
        int battleScore = isSuccess ? 1 : 0;
        // The values are joined with no separators because String.Empty adds nothing. For example,
        // battle id 42, 95 seconds and a success give 4295true11.
        string check = Jump.Md5(Global.BattleId + String.Empty +
            (int)span.TotalSeconds +
            String.Empty + isSuccess.ToString().ToLower()
            + String.Empty + battleStar +
            String.Empty + battleScore +
            String.Empty);

        var req = new ReqPVP();
        // PVPFinish receives the reply, and the whole seconds sent here match those in the check
        // string.
        req.Finish(PVPFinish, Global.BattleId, (int)span.TotalSeconds,
            isSuccess, battleStar, battleScore, achievementStr,
            achievement.bestCombo, Jump.bombNum, check);
    }

    void PVPFinish(PVPBattleAward award)
    {
        isCanClick = true;
        tempMask.SetActive(false);
        tempLoad.SetActive(false);

        Global.getGold = award.gold;
        // Index 0 holds the user with award.selfScore, and index 1 holds the AI opponent with
        // award.enemyScore.
        Global.pvpResultData.playerDatas = new PlayerData[2];

        PlayerData playerData_1 = new PlayerData(Global.pvpData.userFighterInfo.head, award.selfScore,
            Global.pvpData.userFighterInfo.name);
        PlayerData playerData_2 = new PlayerData(Global.pvpData.stageAiFighterInfo.head,
            award.enemyScore, Global.pvpData.stageAiFighterInfo.name);

        Global.pvpResultData.playerDatas[1] = playerData_2;
        Global.pvpResultData.playerDatas[0] = playerData_1;
       
        // Init runs before the reset, and any exception from SectionData.ReSet is swallowed, so
        // the panels still show.
        Init();
        try
        {
            SectionData.ReSet();
        }
        catch (Exception)
        {
        	
        }
    }

    void Init()
    {
        spineAnimation.SetActive(true);
        Global.isRefreshOpponentList = true;
        // The content is filled before the panels are activated, and enabling each TweenPosition
        // starts its slide.
        ShowContent();
        //获取组件
        winObj.SetActive(true);
        loseObj.SetActive(true);

        winTweenPosition = winObj.GetComponent<TweenPosition>();
        winTweenPosition.enabled = true;
        loseTweenPosition = loseObj.GetComponent<TweenPosition>();
        loseTweenPosition.enabled = true;
    }
}
