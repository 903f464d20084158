/*
 * Base class for flying item effects, plus static factories that spawn them. Each factory loads
 * the prefab named item, then the ItemType name, then Fly, and places it at the source x and y
 * with z -200. It then fills the matching component already on that prefab with the target, value,
 * stage and flight time. Init destroys the component after half its flight time. FistItemFly uses
 * its own OnDestroy to apply its effect and call RemoveFromList.
 */
using UnityEngine;

public class FlyItem : MonoBehaviour {
    public Stage stage;
	private float destroyTime;
    public float flyTime=1.5f;

	public FlyItem()
	{
	}

    public virtual void Start()
    {
        Init();
    }

	public void Init()
	{
		// Example: the default flyTime of 1.5 destroys this component after 0.75 seconds. Destroy
		// here targets the component, not its GameObject.
		destroyTime = flyTime/2;
		Destroy(this, destroyTime);
	}

    protected void RemoveFromList()
    {
        // Any exception from the removal is caught and ignored, so cleanup continues.
        try
        {
            stage.flyItems.Remove(this.gameObject);
        }
        catch
        {
        }
    }

    public static GameObject FlyWeaponItem(Stage stage,Vector3 v3Src, ItemType itemType, Fighter tarFighter, float value, float flyTime = 1.0f)
    {
        
        // Example: ItemType.refresh loads the prefab itemrefreshFly.
        string name = "item" + itemType + "Fly";

        GameObject go = null;
        GameTool.LoadPrefabAsGameObject(ref go, name);
        Vector3 bpos = go.transform.position;
        bpos.x = v3Src.x;
        bpos.y = v3Src.y;
        bpos.z = -200;
        go.transform.position = bpos;

        // The component is looked up, not added, so it has to come with the prefab.
        WeaponItemFly itemFly = go.GetComponent<WeaponItemFly>();
        itemFly.hurtValue = value;
        itemFly.tarFighter = tarFighter;
        itemFly.stage = stage;
        itemFly.flyTime = flyTime;
        return go;
    }

    public static GameObject FlyHpBarItem(Stage stage, Vector3 v3Src, ItemType itemType, Fighter tarFighter, float value, float flyTime = 1.0f)
    {

        string name = "item" + itemType + "Fly";

        GameObject go = null;
        GameTool.LoadPrefabAsGameObject(ref go, name);
        Vector3 bpos = go.transform.position;
        bpos.x = v3Src.x;
        bpos.y = v3Src.y;
        bpos.z = -200;
        go.transform.position = bpos;
        HpBarItemFly itemFly = go.GetComponent<HpBarItemFly>();
        itemFly.valuePlus = value;
        itemFly.tarFighter = tarFighter;
        itemFly.stage = stage;
        itemFly.flyTime = flyTime;
        return go;

        
    }

    public static GameObject FlyPowerBarItem(Stage stage, Vector3 v3Src, ItemType itemType, Fighter tarFighter, float value, float flyTime = 1.0f) {
        string name = "item" + itemType + "Fly";

        GameObject go = null;
        GameTool.LoadPrefabAsGameObject(ref go, name);


        Vector3 bpos = go.transform.position;
        bpos.x = v3Src.x;
        bpos.y = v3Src.y;
        bpos.z = -200;
        go.transform.position = bpos;
        PowerBarItemFly itemFly = go.GetComponent<PowerBarItemFly>();
        
        itemFly.valuePlus = value;
        itemFly.tarFighter = tarFighter;
        itemFly.stage = stage;
        itemFly.flyTime = flyTime;
        return go;
    }

    /// <summary>
    /// rounds becomes the poison tick count and hurtValue the poison damage on the PoisonItemFly.
    /// </summary>
    public static GameObject FlyPoisonItem(Stage stage, Vector3 v3Src, ItemType itemType, Fighter tarFighter, int rounds,float hurtValue, float flyTime = 1.0f) {
        string name = "item" + itemType + "Fly";

        GameObject go = null;
        GameTool.LoadPrefabAsGameObject(ref go, name);


        Vector3 bpos = go.transform.position;
        bpos.x = v3Src.x;
        bpos.y = v3Src.y;
        bpos.z = -200;
        go.transform.position = bpos;
        PoisonItemFly itemFly = go.GetComponent<PoisonItemFly>();

        itemFly.tarFighter = tarFighter;
        itemFly.poisonTimes = rounds;
        itemFly.poisonHurtValue = hurtValue;
        itemFly.stage = stage;
        itemFly.flyTime = flyTime;
        return go;
    }

    /// <summary>
    /// rounds becomes the number of dizz ticks the target gets when the fist lands.
    /// </summary>
    public static GameObject FlyFistItem(Stage stage, Vector3 v3Src, ItemType itemType, Fighter tarFighter, int rounds, float flyTime = 1.0f)
    {
        string name = "item" + itemType + "Fly";

        GameObject go = null;
        GameTool.LoadPrefabAsGameObject(ref go, name);


        Vector3 bpos = go.transform.position;
        bpos.x = v3Src.x;
        bpos.y = v3Src.y;
        bpos.z = -200;
        go.transform.position = bpos;
        FistItemFly itemFly = go.GetComponent<FistItemFly>();

        itemFly.tarFighter = tarFighter;
        itemFly.dizzTimes = rounds;
        itemFly.stage = stage;
        itemFly.flyTime = flyTime;
        return go;
    }
}
