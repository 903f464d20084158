using UnityEngine;

/// <summary>
/// Loads the prefab named by hd into ff and adds a HumenFighter that it fills in.
/// </summary>
public class HumenFighterData : FighterDataBase
{
    public HumenFighter fighter;

    public HumenFighterData(FighterBaseInfo fighterBaseInfo, Stage stage)
        : base(fighterBaseInfo, stage)
    {
        GameTool.LoadPrefabAsGameObject(ref ff, fighterBaseInfo.hd.ToString(), null);

        fighter = ff.AddComponent<HumenFighter>();
        fighter.fighterInfo = fighterBaseInfo;
        fighter.stage = stage;

    }
}
