/*
 * Loads the prefab named after the fighter and attaches a RealTimeHumenFighter to it. It then
 * gives that component the fighter info and the PVP stage.
 */
using UnityEngine;
using Spine;
public class RealTimeHumenFighterData : FighterDataBase
{
    public RealTimeHumenFighter realTimeHumenFighter;
  
    public RealTimeHumenFighterData(FighterBaseInfo fighterBaseInfo, StagePVPRealTime stagePVPRealTime):base(fighterBaseInfo,  stagePVPRealTime)
    {
        GameTool.LoadPrefabAsGameObject(ref goFighter, fighterBaseInfo.fighterName.ToString());
        realTimeHumenFighter = goFighter.AddComponent<RealTimeHumenFighter>();
        realTimeHumenFighter.fighterInfo = fighterBaseInfo;
        realTimeHumenFighter.stage = stagePVPRealTime;
    }
}
