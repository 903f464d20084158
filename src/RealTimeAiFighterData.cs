using UnityEngine;

/// <summary>
/// Builds the PVP AI fighter from StageAiFighterInfo.
/// </summary>
public class RealTimeAiFighterData : FighterDataBase
{
    
    public RealTimeAiFighterPVP fighter;

    public RealTimeAiFighterData(StageAiFighterInfo stageAiFighterInfo, StagePVPRealTime stage)
        : base(stageAiFighterInfo.fighterBaseInfo, stage)
    {
        GameTool.LoadPrefabAsGameObject(ref goFighter, stageAiFighterInfo.fighterBaseInfo.fighterName.ToString(), null);
        fighter = goFighter.AddComponent<RealTimeAiFighterPVP>();
        // fighterInfo, amplification, AI lists and level are all set here in the constructor, and
        // Start runs later, so the fighter can read them when it starts.
        fighter.fighterInfo = stageAiFighterInfo.fighterBaseInfo;

        fighter.aiFighterAmplification = stageAiFighterInfo.aiFighterAmplification;

        fighter.stage = stage;

        fighter.visibleUseItemStack = stageAiFighterInfo.aIItem;
        fighter.aiEnventStack = stageAiFighterInfo.aIEvents;
        fighter.aiPutBlockStack = stageAiFighterInfo.aIPutBlocks;

        fighter.aiLevel = stageAiFighterInfo.level;
    }
    
}
