/*
 * Builds a real-time PVP stage from Global.pvpData. The player's skills and fighter stats come
 * from the user's stageUserFighterInfo. The AI fighter's base info, item, event and block stacks,
 * level and amplification come from stageAiFighterInfo. It loads "stagePVPNew" and both fighter
 * prefabs by fighter name, adds RealTimeHumenFighter and RealTimeAiFighterPVP, and links each
 * fighter to the stage and the stage back to each fighter.
 */
using System.Collections.Generic;
using UnityEngine;

public class PVPScenceInit : SceneInit
{
    void Start()
    {
        var pvpData = Global.pvpData;

        UserFighterInfo userInfo = pvpData.userFighterInfo;
        StageAiFighterInfo aiInfo = pvpData.stageAiFighterInfo;

        ItemsData itemsData = new ItemsData(userInfo.stageUserFighterInfo.defaultSkill, userInfo.stageUserFighterInfo.userBuySkill);
        

        List<ControlBase> controlData = new List<ControlBase>();
        controlData.Add(new ControlTouchBomb());
        controlData.Add(new ControlBigShot());
        controlData.Add(new ControlPowerBotton());
        controlData.Add(new ControlMoveStar());

        // The board arguments are fixed and do not depend on pvpData.
        StarsData starData = new StarsData(7, 7, 6, null);

        GameObject goStage = null;
        GameTool.LoadPrefabAsGameObject(ref goStage, "stagePVPNew", null);

        StagePVPRealTime stage = goStage.GetComponent<StagePVPRealTime>();
        stage.controlData = controlData;
        stage.itemsData = itemsData;
        stage.starsData = starData;
        stage.hintHelp = true;

        stage.pvpData = pvpData;
        // PagePause later reads achievementInStage from Global.pvpData when it reports the battle.
        stage.achievement = pvpData.achievementInStage;
        GameObject goHumenFighter = null;

        GameTool.LoadPrefabAsGameObject(ref goHumenFighter, userInfo.fighterName.ToString(), null);
        RealTimeHumenFighter humanFighter = goHumenFighter.AddComponent<RealTimeHumenFighter>();
        humanFighter.fighterInfo = userInfo.stageUserFighterInfo.userFighterInfo;

        GameObject goAiFighter = null;
        GameTool.LoadPrefabAsGameObject(ref goAiFighter, aiInfo.fighterName.ToString(), null);
        RealTimeAiFighterPVP aiFighter = goAiFighter.AddComponent<RealTimeAiFighterPVP>();
        aiFighter.visibleUseItemStack = aiInfo.aIItem;
        aiFighter.aiEnventStack = aiInfo.aIEvents;
        aiFighter.aiPutBlockStack = aiInfo.aIPutBlocks;
        aiFighter.aiLevel = aiInfo.level;
        aiFighter.aiFighterAmplification = aiInfo.aiFighterAmplification;

        aiFighter.fighterInfo = aiInfo.fighterBaseInfo;

        stage.FIGHTER_AI = aiFighter;
        stage.FIGHTER_HUMEN = humanFighter;

        // Both links are set in this method, before Unity runs Start on the new fighter
        // components.
        aiFighter.stage = stage;
        humanFighter.stage = stage;

        stage.transform.position = new Vector3(0, -30, 0);

        stage.bgType = StageBgType.bgPVP;
        stage.sceneInit = this;
    }
}
