using UnityEngine;

/// <summary>
/// Flies to the target fighter's x/y and poisons it once it is destroyed.
/// </summary>
public class PoisonItemFly : FlyItem
{
    public Fighter tarFighter;

    public float poisonHurtValue = 0;

    public int poisonTimes = 3;

    Vector3 v3Target;

    public override void Start()
    {
        v3Target = gameObject.transform.position;
        v3Target.x = tarFighter.transform.position.x;
        v3Target.y = tarFighter.transform.position.y;

        iTween.MoveTo(gameObject, iTween.Hash("easeType", iTween.EaseType.spring,
                                                "position", v3Target, "time", flyTime));

        Init();
    }

    /// <summary>
    /// OnDestroy carries out the poison effect, so destroying the item by any route applies
    /// poisonTimes hits of poisonHurtValue, unless the target is already gone (a scene unload).
    /// </summary>
    void OnDestroy()
    {
        if (tarFighter == null)
            return;
        tarFighter.MakePoison(poisonTimes, poisonHurtValue);

        GameObject goAbsorb = null;
        GameTool.LoadPrefabAsGameObject(ref goAbsorb, "absorb", null);
        goAbsorb.transform.localScale *= 2;

        Vector3 position = goAbsorb.transform.position;
        position.x = tarFighter.hpBar.transform.position.x;
        position.y = tarFighter.hpBar.transform.position.y;
        // The absorb effect goes 20 in front of the HP bar.
        position.z = tarFighter.hpBar.transform.position.z - 20;

        goAbsorb.transform.position = position;

        RemoveFromList();
        Destroy(gameObject);
    }

}
