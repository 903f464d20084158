/*
 * Power pickup that springs from its spawn point to the target fighter's x and y over flyTime,
 * keeping its own z. When it is destroyed it gives power and shows a doubled-size "absorb" effect
 * at the fighter's power bar, 20 lower in z than the bar.
 */
using UnityEngine;

public class PowerBarItemFly : FlyItem
{

    public Fighter tarFighter;

	public float valuePlus;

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

	void OnDestroy()
    {
		// Destroying this item by any route adds valuePlus power, unless the target is already gone.
		if (tarFighter == null)
			return;
		tarFighter.AddPower(valuePlus);

		GameObject goPower = null;
	    GameTool.LoadPrefabAsGameObject(ref goPower, "absorb", null);
		goPower.transform.localScale *= 2;

		Vector3 position = goPower.transform.position;
		position.x = tarFighter.powerBar.transform.position.x;
		position.y = tarFighter.powerBar.transform.position.y;
		position.z = tarFighter.powerBar.transform.position.z - 20;

		goPower.transform.position = position;


        RemoveFromList();
        Destroy(gameObject);
    }

}
