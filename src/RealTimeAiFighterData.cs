using UnityEngine;

/// <summary>
/// Builds the PVP AI fighter from StageAiFighterInfo.
/// </summary>
public class RealTimeAiFighterData : FighterDataBase
{
    
    public RealTimeAiFighterPVP fighter;

    public RealTimeAiFighterData(StageAiFighterInfo stageAiFighterInfo, StagePVPRealTime stage)
        : base(stageAiFighterInfo.fighterInfo, stage)
    {
        GameTool.LoadPrefabAsGameObject(ref goFighter, stageAiFighterInfo.fighterInfo.head.ToString(), null);
        fighter = goFighter.AddComponent<RealTimeAiFighterPVP>();
        // fighterInfo, amplification, rates and level are all set here in the constructor, and
        // Start runs later, so the fighter can read them when it starts.
        fighter.fighterInfo = stageAiFighterInfo.fighterInfo;

        fighter.amplification = stageAiFighterInfo.amplification;

        fighter.stage = stage;

        fighter.rateItem = stageAiFighterInfo.rateItem;
        fighter.rateGrid = stageAiFighterInfo.rateGrid;

        fighter.aiLevel = stageAiFighterInfo.level;
    }
    
}
