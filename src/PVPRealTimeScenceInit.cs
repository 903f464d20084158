/*
 * Builds a real-time PVP stage from values written in code rather than from Global.pvpData,
 * following the same wiring as PVPScenceInit. It fills a PVPData with the player and AI header
 * values and a blockDamage list. It creates chunli stats for the player and felicia stats for the
 * AI, then loads "stagePVPNew" and both fighter prefabs and links them to each other. Finally it
 * unloads unused assets and forces a garbage collection.
 */
using System.Collections.Generic;
using UnityEngine;

public class PVPRealTimeScenceInit : MonoBehaviour
{

    void Start()
    {
        var pvpData = new PVPData();

        // These header values only reach the stage through pvpData; the player fighter's stats
        // come from the separate userFighterInfo built below.
        pvpData.userFighterInfo = new UserFighterInfo();
        pvpData.userFighterInfo.head = 1;
        pvpData.userFighterInfo.name = "fuck";
        pvpData.userFighterInfo.level = 15;

        pvpData.stageAiFighterInfo = new StageAiFighterInfo();
        pvpData.stageAiFighterInfo.head = 3;
        pvpData.stageAiFighterInfo.name = "me";
        pvpData.stageAiFighterInfo.level = 20;

        pvpData.achievementInStage = new AchievementInStage();
                
        pvpData.blockDamage = new List<float>();
        // blockDamage reaches the stage through pvpData; here it holds 999999 entries, all equal
        // to 1.
        for (int i = 0; i < 999999; ++i)
            pvpData.blockDamage.Add(1);


        var userFighterInfo = new UserFighterInfo();
        userFighterInfo.fighterName = FighterName.chunli;
        // userFighterInfo fields are assigned right after StageUserFighterInfo is created, so its
        // constructor has to create userFighterInfo.
        userFighterInfo.stageUserFighterInfo = new StageUserFighterInfo();
        userFighterInfo.stageUserFighterInfo.userFighterInfo.hp = 10000;
        userFighterInfo.stageUserFighterInfo.userFighterInfo.attack1 = 3000f;
        userFighterInfo.stageUserFighterInfo.userFighterInfo.fighterName = FighterName.chunli;
        userFighterInfo.name = FighterName.chunli.ToString();

        var aiPvpFighterInfo = new StageAiFighterInfo();
        aiPvpFighterInfo.fighterName = FighterName.felicia;
        aiPvpFighterInfo.name = FighterName.felicia.ToString();
        aiPvpFighterInfo.fighterBaseInfo = new FighterBaseInfo();
        aiPvpFighterInfo.fighterBaseInfo.fighterName = FighterName.felicia;
        aiPvpFighterInfo.fighterBaseInfo.hp = 100000;
        aiPvpFighterInfo.fighterBaseInfo.attack1 = 3000f;
        aiPvpFighterInfo.aiFighterAmplification = new AiFighterAmplification();
        aiPvpFighterInfo.aiFighterAmplification.normalAttackRate = 2;
        aiPvpFighterInfo.aiFighterAmplification.hpRate = 10;
        
        // Both skill lists are passed as null here, while PVPScenceInit passes the player's
        // default and bought skills.
        var itemsData = new ItemsData(null, null);

        List<ControlBase> controlData = new List<ControlBase>();
        controlData.Add(new ControlTouchBomb());
        controlData.Add(new ControlBigShot());
        controlData.Add(new ControlPowerBotton());
        controlData.Add(new ControlMoveStar());

        // Uses the same 7, 7, 6 board arguments as PVPScenceInit.
        var starData = new StarsData(7, 7, 6, null);

        GameObject goStage = null;
        GameTool.LoadPrefabAsGameObject(ref goStage, "stagePVPNew", null);
        
        // stage.sceneInit is left unset here, unlike in the other initialisers.
        StagePVPRealTime stage = goStage.GetComponent<StagePVPRealTime>();
        stage.controlData = controlData;
        stage.itemsData = itemsData;
        stage.starsData = starData;
        stage.hintHelp = true;
        
        stage.pvpData = pvpData;
        stage.achievement = pvpData.achievementInStage;
        


        GameObject goHumenFighter = null;
        GameTool.LoadPrefabAsGameObject(ref goHumenFighter, userFighterInfo.fighterName.ToString(), null);
        RealTimeHumenFighter humanFighter = goHumenFighter.AddComponent<RealTimeHumenFighter>();
        // The fighter takes the nested stats object, with hp 10000 and attack1 3000, not the outer
        // UserFighterInfo.
        humanFighter.fighterInfo = userFighterInfo.stageUserFighterInfo.userFighterInfo;
        
        GameObject goAiFighter = null;
        GameTool.LoadPrefabAsGameObject(ref goAiFighter, aiPvpFighterInfo.fighterName.ToString(), null);
        RealTimeAiFighterPVP aiFighter = goAiFighter.AddComponent<RealTimeAiFighterPVP>();
        // The AI's lists and level come from aiPvpFighterInfo, and those were never set here.
        aiFighter.visibleUseItemStack = aiPvpFighterInfo.aIItem;
        aiFighter.aiEnventStack = aiPvpFighterInfo.aIEvents;
        aiFighter.aiPutBlockStack = aiPvpFighterInfo.aIPutBlocks;
        aiFighter.aiLevel = aiPvpFighterInfo.level;
        aiFighter.aiFighterAmplification = aiPvpFighterInfo.aiFighterAmplification;

        aiFighter.fighterInfo = aiPvpFighterInfo.fighterBaseInfo;

        // The stage and both fighters are linked in both directions before Unity runs their Start
        // methods.
        stage.FIGHTER_AI = aiFighter;
        stage.FIGHTER_HUMEN = humanFighter;

        aiFighter.stage = stage;
        humanFighter.stage = stage;

        stage.transform.position = new Vector3(0, -30, 0);
        stage.bgType = StageBgType.bgPVP;
        
        // Frees assets that are no longer referenced after loading the prefabs, then forces a
        // managed garbage collection.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
        
    }
}
