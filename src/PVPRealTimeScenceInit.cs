using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Standalone versus setup that uses fixed data in place of Global.pvpData.
/// </summary>
public class PVPRealTimeScenceInit : MonoBehaviour
{

    void Start()
    {
        var pvpData = new PVPData();

        pvpData.userInfo = new UserFighterInfo();
        pvpData.userInfo.head = 1;
        pvpData.userInfo.name = "fuck";
        pvpData.userInfo.level = 15;

        pvpData.aiInfo = new StageAiFighterInfo();
        pvpData.aiInfo.head = 3;
        pvpData.aiInfo.name = "me";
        pvpData.aiInfo.power = 20;

        pvpData.achievementRun = new AchievementInStage();
                
        pvpData.rateItem = new List<float>();
        // Fills 999999 rate entries, every one of them 1.
        for (int i = 0; i < 999999; ++i)
            pvpData.rateItem.Add(1);


        var userFighterInfo = new UserFighterInfo();
        userFighterInfo.fighterName = FighterName.chunli;
        // fighterInfo fields are assigned right after StageUserFighterInfo is created, so its
        // constructor has to create fighterInfo.
        userFighterInfo.stageUserFighterInfo = new StageUserFighterInfo();
        userFighterInfo.stageUserFighterInfo.fighterInfo.hp = 10000;
        userFighterInfo.stageUserFighterInfo.fighterInfo.damage = 3000f;
        userFighterInfo.stageUserFighterInfo.fighterInfo.head = FighterName.chunli;
        userFighterInfo.name = FighterName.chunli.ToString();

        var aiPvpFighterInfo = new StageAiFighterInfo();
        aiPvpFighterInfo.fighterName = FighterName.felicia;
        aiPvpFighterInfo.name = FighterName.felicia.ToString();
        aiPvpFighterInfo.fighterInfo = new FighterBaseInfo();
        aiPvpFighterInfo.fighterInfo.head = FighterName.felicia;
        aiPvpFighterInfo.fighterInfo.hp = 100000;
        aiPvpFighterInfo.fighterInfo.damage = 3000f;
        aiPvpFighterInfo.amplification = new AiFighterAmplification();
        aiPvpFighterInfo.amplification.normalAttackRate = 2;
        aiPvpFighterInfo.amplification.hpRate = 10;
        
        List<float> rateStar = pvpData.rateGrid;
        List<float> rateItem = pvpData.rateItem;

        var itemsData = new ItemsData(null, null);

        List<ControlBase> controlData = new List<ControlBase>();
        controlData.Add(new ControlTouchBomb());
        controlData.Add(new ControlBigShot());
        controlData.Add(new ControlPowerBotton());
        controlData.Add(new ControlMoveStar());

        var starData = new StarsData(7, 7, 6, null);

        GameObject stage = null;
        GameTool.LoadPrefabAsGameObject(ref stage, "stagePVPNew", null);
        
        StagePVPRealTime ease = stage.GetComponent<StagePVPRealTime>();
        ease.controlData = controlData;
        ease.itemsData = itemsData;
        ease.starsData = starData;
        ease.hintHelp = true;
        
        ease.pvpData = pvpData;
        ease.achievement = pvpData.achievementRun;
        


        GameObject goHumenFighter = null;
        GameTool.LoadPrefabAsGameObject(ref goHumenFighter, userFighterInfo.fighterName.ToString(), null);
        RealTimeHumenFighter humanFighter = goHumenFighter.AddComponent<RealTimeHumenFighter>();
        humanFighter.fighterInfo = userFighterInfo.stageUserFighterInfo.fighterInfo;
        
        GameObject goAiFighter = null;
        GameTool.LoadPrefabAsGameObject(ref goAiFighter, aiPvpFighterInfo.fighterName.ToString(), null);
        RealTimeAiFighterPVP fighter = goAiFighter.AddComponent<RealTimeAiFighterPVP>();
        // The AI's rates and level come from aiPvpFighterInfo, and those were never set here.
        fighter.rateItem = aiPvpFighterInfo.rateItem;
        fighter.rateGrid = aiPvpFighterInfo.rateGrid;
        fighter.aiLevel = aiPvpFighterInfo.level;
        fighter.amplification = aiPvpFighterInfo.amplification;

        fighter.fighterInfo = aiPvpFighterInfo.fighterInfo;

        ease.aiFighter = fighter;
        ease.humenFighter = humanFighter;

        fighter.stage = ease;
        humanFighter.stage = ease;

        ease.transform.position = new Vector3(0, -30, 0);
        ease.bgType = StageBgType.bgPVP;
        
        // Once the stage is built, unused assets are unloaded and a GC is forced.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
        
    }
}
