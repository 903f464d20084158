using UnityEngine;

/// <summary>
/// Holds a fighter's base info and its stage together.
/// </summary>
public class FighterDataBase {

    public FighterBaseInfo fighterIfo;
    public GameObject goFighter;
    public Stage stage;

    public FighterDataBase(FighterBaseInfo fi, Stage sr)
    {
        this.fighterIfo = fi;
        this.stage = sr;
    }


}
