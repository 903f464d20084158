/*
 * Loads a prefab by the given name, adds a PVETarget and links it to the stage.
 */
using UnityEngine;

public class PveTargetData
{
    private string spriteName;

    public PVETarget pveTarget;
    public GameObject goPveTarget; 

    public PveTargetData(string spriteName, StageStepTime stage)
    {
        GameTool.LoadPrefabAsGameObject(ref goPveTarget, spriteName, null);
        // condiName is not set here, so the target keeps its default "nor".
        pveTarget = goPveTarget.AddComponent<PVETarget>();

        pveTarget.stage = stage;
    }
}
