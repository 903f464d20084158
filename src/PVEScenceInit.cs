/*
 * Reads the current section data, applies bought items to the board and limits, then loads and
 * wires one of two stage prefabs. It builds the shared inputs first: an ItemsData from the default
 * and bought skills, a control list, and a StarsData whose board may be replaced by preset cells
 * from the grid data. The chest branch creates a PVEFighter and a PVETarget for a StageStepTime.
 * The battle branch creates a human fighter and an AI fighter for a StagePVERealTime. In both
 * branches the stage and its actors hold references to each other.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds a story stage from Global.CURR_SECTIONDATA: a chest-opening step/time stage, or a
/// real-time battle when the condition has an npcFighter.
/// </summary>
public class PVEScenceInit : SceneInit
{
    void Start()
    {
        StageUserFighterInfo userFighterInfo = null;
        StageCondition Stage_Condition = null;

        Stage_Condition = Global.CURR_SECTIONDATA.stageCondition;
        userFighterInfo = Global.CURR_SECTIONDATA.stageUserFighterInfo;

        ItemsData itemsData = new ItemsData(userFighterInfo.defaultSkill, userFighterInfo.userBuySkill);

        List<ControlBase> controlData = new List<ControlBase>();
        // Only this PVE initialiser adds ControlGameSkill; the PVP initialisers start their lists
        // at ControlTouchBomb.
        controlData.Add(new ControlGameSkill());

        controlData.Add(new ControlTouchBomb());
        controlData.Add(new ControlBigShot());
        controlData.Add(new ControlPowerBotton());
        controlData.Add(new ControlMoveStar());



        StarsData starData = new StarsData(7, 7, Stage_Condition.color, null);

        // Preset cells are gathered only when grid data exists, and cells whose colour is none are
        // skipped.
        if (Stage_Condition.gridDateList != null)
        {
            List<Location> list = new List<Location>();
            for (int i = 0; i < Stage_Condition.gridDateList.Count; i++)
            {
                SingleGridData info = Stage_Condition.gridDateList[i];
                if (info.starColorType != StarColorType.none)
                {
                    // Enum values below 1100 become star types by subtracting 1000, so 1003 gives
                    // type 3 at (col, row); values of 1100 or more are left out.
                    int starType = Convert.ToInt32(info.starColorType);
                    if (starType < 1100)
                    {
                        starType = starType - 1000;
                        Location location = new Location(info.col,info.row, starType);
                        list.Add(location);
                    }
                }
            }
            // starData.data is replaced only when at least one preset cell was found; otherwise
            // the board made by the StarsData constructor stays.
            if (list.Count > 0)
            {
                StarsInitAdvance starsInitAdvance = new StarsInitAdvance(7, Stage_Condition.color, list);
                starData.data = starsInitAdvance.GetResult();
            }
        }
        
        // Bought items change the stage before it is built: each perfect item calls PerfectOpen
        // once, and step and time items add their effectValue cut to an int, so step 20 plus 5.7
        // becomes 25.
        for (int i = 0; i < userFighterInfo.userBuySkill.Count; i++)
        {
            var item = userFighterInfo.userBuySkill[i];
            if (item.type == ItemType.perfect)
            {
                starData.PerfectOpen();
            }
            if (item.type == ItemType.add_step)
            {
                var plus = item.effectValue;
                Stage_Condition.step = Stage_Condition.step + (int)plus;
            }
            if (item.type == ItemType.add_time)
            {
                var plus = item.effectValue;
                Stage_Condition.second += (int)plus;
            }
        }

        var stageName = "stageStepTimeNew";
        if (Stage_Condition.npcFighter != null)
            stageName = "stagePVENew";


        GameObject goStage = null;

        if (stageName == "stageStepTimeNew")
        {
            // 张开者
            GameObject goRabbit = null;
            // The fighter prefab is named after the player's fighter, and the chest prefab after
            // boxId, so boxId 2 loads "treasure2".
            GameTool.LoadPrefabAsGameObject(ref goRabbit, userFighterInfo.userFighterInfo.fighterName.ToString(), null);
            PVEFighter pveFighter = goRabbit.AddComponent<PVEFighter>();

            // 宝箱
            GameObject goTreasure = null;
            GameTool.LoadPrefabAsGameObject(ref goTreasure, "treasure"+Stage_Condition.boxId, null);

            PVETarget pveTarget = goTreasure.AddComponent<PVETarget>();

            string animationName = "nor";
            // doorType 2, 3 and 4 choose the ice, chain and fall chest animations and matching
            // backgrounds; any other value uses "nor" with the score background.
            switch (Stage_Condition.doorType)
            {
                case 2:
                    animationName = "ice";
                    break;
                case 3:
                    animationName = "chain";
                    break;
                case 4:
                    animationName = "fall";
                    break;
            }
            // condiName has to be set before PVETarget.Start runs, because Start uses it to pick
            // the first idle animation.
            pveTarget.condiName = animationName;

            GameTool.LoadPrefabAsGameObject(ref goStage, stageName, null);
            StageStepTime stage = goStage.GetComponent<StageStepTime>();

            stage.sceneInit = this;
            stage.controlData = controlData;
            stage.stageCondition = Stage_Condition;
            stage.itemsData = itemsData;
            stage.starsData = starData;

            // PVEFighter.Start reads stage.TARGET, which is assigned in this method before Unity
            // calls Start on the newly added components.
            stage.FIGHTER_HUMEN = pveFighter;
            stage.TARGET = pveTarget;
            stage.achievement = Stage_Condition.achievementInStage;

            pveFighter.stage = stage;
            pveTarget.stage = stage;

            stage.hintHelp = true;

            stage.transform.position = new Vector3(0, -30, 0);

            stage.bgType = StageBgType.bgScore;
            switch (Stage_Condition.doorType)
            {
                case 2:
                    stage.bgType = StageBgType.bgIce;
                    break;
                case 3:
                    stage.bgType = StageBgType.bgChain;
                    break;
                case 4:
                    stage.bgType = StageBgType.bgFall;
                    break;
            }
        }
        else {
            // This branch wires a RealTimeHumenFighter for the player and a RealTimeAiFighterPVE
            // built from npcFighter; neither hintHelp nor a chest target is set here.
            GameTool.LoadPrefabAsGameObject(ref goStage, stageName, null);
            StagePVERealTime stage = goStage.GetComponent<StagePVERealTime>();

            stage.sceneInit = this;
            stage.controlData = controlData;
            stage.stageCondition = Stage_Condition;
            stage.itemsData = itemsData;
            stage.starsData = starData;
            stage.achievement = Stage_Condition.achievementInStage;

            GameObject goHumenFighter = null;
            GameTool.LoadPrefabAsGameObject(ref goHumenFighter, userFighterInfo.userFighterInfo.fighterName.ToString(), null);
            RealTimeHumenFighter humanFighter = goHumenFighter.AddComponent<RealTimeHumenFighter>();
            humanFighter.fighterInfo = userFighterInfo.userFighterInfo;
            humanFighter.stage = stage;

            GameObject goAiFighter = null;
            GameTool.LoadPrefabAsGameObject(ref goAiFighter, Stage_Condition.npcFighter.fighterName.ToString(), null);
            RealTimeAiFighterPVE aiFighter = goAiFighter.AddComponent<RealTimeAiFighterPVE>();
            aiFighter.fighterInfo = Stage_Condition.npcFighter;
            aiFighter.stage = stage;


            stage.FIGHTER_HUMEN = humanFighter;
            stage.FIGHTER_AI = aiFighter;

            stage.transform.position = new Vector3(0, -30, 0);

            stage.bgType = StageBgType.bgPVP;
            
        }
    }
}
