/*
 * Builds an AI fighter by loading the prefab named by the fighter's name into goFighter, attaching
 * an AI component and copying configuration onto it. The FighterBaseInfo constructor attaches
 * AIFighterPve and sets only fighterInfo and stage. The StageAiFighterInfo constructor attaches
 * AIFighterPvp and also copies items, skill events, block placements and amplification data.
 */
using UnityEngine;


public class AIFighterData : FighterDataBase
{
    //  stage  的是怪物的战斗AI
    public AIFighter _AIFighter;
    /// <summary>
    /// pve怪物
    /// </summary>
    /// <param name="fighterInfo"></param>
    public AIFighterData(FighterBaseInfo fighterInfo, Stage stage)
        : base(fighterInfo, stage)
    {
        // LoadPrefabAsGameObject fills goFighter by ref, so it must run before AddComponent
        // attaches the AI to it.
        GameTool.LoadPrefabAsGameObject(ref goFighter, fighterInfo.fighterName.ToString(), null);
        _AIFighter = goFighter.AddComponent<AIFighterPve>();

        _AIFighter.fighterInfo = fighterInfo;
        _AIFighter.stage = stage;

    }

    public AIFighterData(StageAiFighterInfo stageAiFighterInfo, Stage stage)
        : base(stageAiFighterInfo.fighterBaseInfo, stage)
    {
        Debug.Log("stageAiFighterInfo.fighterInfo:" + stageAiFighterInfo.fighterBaseInfo);
        Debug.Log("stageAiFighterInfo.fighterInfo.name:" + stageAiFighterInfo.fighterBaseInfo.fighterName);

        GameTool.LoadPrefabAsGameObject(ref goFighter, stageAiFighterInfo.fighterBaseInfo.fighterName.ToString(), null);
        // This uses the same load-then-attach order as the first constructor, but attaches
        // AIFighterPvp.
        _AIFighter = goFighter.AddComponent<AIFighterPvp>();

        _AIFighter.fighterInfo = stageAiFighterInfo.fighterBaseInfo;
        // The stage's amplification data becomes the fighter's restraintInfo.
        _AIFighter.restraintInfo = stageAiFighterInfo.aiFighterAmplification;
        _AIFighter.stage = stage;
        _AIFighter.directUseItems = stageAiFighterInfo.aIItem;
        _AIFighter.aiEvents = stageAiFighterInfo.aIEvents;
        _AIFighter.aiPutBlockEvent = stageAiFighterInfo.aIPutBlocks;
    }

}
