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
        // LoadPrefabAsGameObject fills gameObject by ref, so it must run before AddComponent
        // attaches the AI to it.
        GameTool.LoadPrefabAsGameObject(ref gameObject, fighterInfo.prefab.ToString(), null);
        // This path sets only fighterInfo and stage; the skill, trap, item and boost fields stay
        // unset.
        _AIFighter = gameObject.AddComponent<AIFighterPve>();

        _AIFighter.fighterInfo = fighterInfo;
        _AIFighter.stage = stage;

    }

    public AIFighterData(StageAiFighterInfo stageAiFighterInfo, Stage stage)
        : base(stageAiFighterInfo.fighterInfo, stage)
    {
        Debug.Log("stageAiFighterInfo.fighterInfo:" + stageAiFighterInfo.fighterInfo);
        Debug.Log("stageAiFighterInfo.fighterInfo.name:" + stageAiFighterInfo.fighterInfo.prefab);

        GameTool.LoadPrefabAsGameObject(ref gameObject, stageAiFighterInfo.fighterInfo.prefab.ToString(), null);
        // This path attaches AIFighterPvp and also hands over items, skills, traps and boosts from
        // the stage entry.
        _AIFighter = gameObject.AddComponent<AIFighterPvp>();

        _AIFighter.fighterInfo = stageAiFighterInfo.fighterInfo;
        _AIFighter._AiFighterAmplification = stageAiFighterInfo._AiFighterAmplification;
        _AIFighter.stage = stage;
        _AIFighter.listItem = stageAiFighterInfo.listItem;
        _AIFighter._AiEventStruct = stageAiFighterInfo._AiEventStruct;
        _AIFighter._AiPutBlockStruct = stageAiFighterInfo._AiPutBlockStruct;
    }

}
