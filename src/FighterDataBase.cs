/*
 * Holds a fighter's base info, its GameObject, and the stage it belongs to.
 */
using UnityEngine;

public class FighterDataBase {

    public FighterBaseInfo fighterIfo;
    public GameObject goFighter;
    public Stage stage;

    public FighterDataBase(FighterBaseInfo fighterInfo, Stage stage)
    {
        this.fighterIfo = fighterInfo;
        this.stage = stage;
    }


}
