/*
 * A projectile that flies to the target fighter. When its component is destroyed, it dazes that
 * fighter for dizzTimes ticks and shows a hit effect.
 */
using UnityEngine;

public class FistItemFly : FlyItem {

    private Vector3 v3Target;

    public Fighter tarFighter;

    public int dizzTimes =1;

    public FistItemFly() { }
   
    public override void Start()
	{
        // The projectile keeps its own z and moves only in x and y onto the target, with spring
        // easing over flyTime.
        v3Target = this.gameObject.transform.position;
        v3Target.x = tarFighter.transform.position.x;
        v3Target.y = tarFighter.transform.position.y;
        iTween.MoveTo(this.gameObject, iTween.Hash(
            "easeType", iTween.EaseType.spring,
                      "position", v3Target,
                      "time", flyTime
             ));

        // Init destroys this component after half of flyTime, which triggers OnDestroy below.
        Init();
	}
	
    private void OnDestroy(){
        if (tarFighter == null)
            return;
            tarFighter.MakeDizz(dizzTimes);

        GameObject go = null;
        GameTool.LoadPrefabAsGameObject(ref go, "hit");
        // The hit effect is shown at double scale, 100 above the target and 20 lower in z.
        go.transform.localScale *= 2;
        Vector3 p = go.transform.position;
        p.x = tarFighter.transform.position.x;
        p.y = tarFighter.transform.position.y+100;
        p.z = tarFighter.transform.position.z - 20;
        go.transform.position = p;

        RemoveFromList();
        Destroy(this.gameObject);
    }
}
