using UnityEngine;

public class HpBarItemFly : FlyItem
{
    public Fighter tarFighter;
    public float valuePlus;
    private Vector3 v3Target;

    public override void Start()
    {
        v3Target = gameObject.transform.position;
        v3Target.x = tarFighter.transform.position.x;
        v3Target.y = tarFighter.transform.position.y;
        iTween.MoveTo(gameObject, iTween.Hash(
           "easeType", iTween.EaseType.spring,
           "position", v3Target,
           "time", flyTime));
        Init();
    }

    void OnDestroy()
    {
        // Heal, absorb effect and list removal run in OnDestroy, so they happen whenever the
        // object is destroyed, unless the target is already gone (a scene unload).
        if (tarFighter == null)
            return;
        tarFighter.AddHp(valuePlus, true);
        GameObject go = null;
        GameTool.LoadPrefabAsGameObject(ref go, "absorb", null);
        go.transform.localScale *= 2;
        Vector3 v3 = go.transform.position;
        v3.x = tarFighter.hpBar.transform.position.x;
        v3.y = tarFighter.hpBar.transform.position.y;
        // The absorb effect sits 20 units in front of the hp bar on z.
        v3.z = tarFighter.hpBar.transform.position.z - 20;
        go.transform.position = v3;
        RemoveFromList();
        Destroy(gameObject);
    }
}
