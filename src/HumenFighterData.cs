using UnityEngine;

/// <summary>
/// Loads the prefab named by fighterName into goFighter and adds a HumenFighter that it fills in.
/// </summary>
public class HumenFighterData : FighterDataBase
{
    public HumenFighter fighter;

    public HumenFighterData(FighterBaseInfo fighterBaseInfo, Stage stage)
        : base(fighterBaseInfo, stage)
    {
        GameTool.LoadPrefabAsGameObject(ref goFighter, fighterBaseInfo.fighterName.ToString(), null);

        fighter = goFighter.AddComponent<HumenFighter>();
        fighter.fighterInfo = fighterBaseInfo;
        fighter.stage = stage;

    }
}
