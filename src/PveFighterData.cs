/*
 * Holds fighter data for the chest stage: skills, buffs and an item rate. Its constructor also
 * loads the fighter prefab by name and attaches a PVEFighter linked to the stage.
 */
using System.Collections.Generic;
using UnityEngine;

public class PveFighterData : FighterDataBase
{
    private List<ItemType> skills;
    private List<string> buffs;

    private int rateItem;

    public PVEFighter fighter;

    public PveFighterData(FighterBaseInfo fighterBaseInfo ,StageStepTime stage, List<ItemType> skills, List<string> buffs, int rateItem)
        : base(fighterBaseInfo, stage)
    {
        this.skills = skills;
        this.buffs = buffs;
        this.rateItem = rateItem;

        // goFighter is inherited from FighterDataBase and filled through the ref argument.
        GameTool.LoadPrefabAsGameObject(ref goFighter, fighterBaseInfo.fighterName.ToString(), null);
        fighter = goFighter.AddComponent<PVEFighter>();
        fighter.stage = stage;
    }

}
