/*
 * Flies a weapon item to a fighter or PVE target with a spring tween, and on destruction spawns a
 * hit effect and damages the target.
 */
using UnityEngine;
using LitJson;


public class WeaponItemFly : FlyItem
{
    public PVETarget pveTarget;
    public Fighter tarFighter;
    public float hurtValue;
    //飞上去之后改变目标位置
    public Vector3 v3Target;
    //是否重置目标位置
    public bool reSetTargetPosition = false;

	// Use this for initialization

	void Start () {

        //非静态位置

        if(!reSetTargetPosition)
        {
            // Unless reSetTargetPosition keeps a preset v3Target, the target sits 30 lower in z
            // than the victim; with both targets set, pveTarget wins.
            if (tarFighter!=null)
            {
                 v3Target = tarFighter.transform.position + new Vector3(0, 0, -30);
            }
            if (pveTarget!=null)
            {
                v3Target = pveTarget.transform.position + new Vector3(0, 0, -30);
            }
        }

        iTween.MoveTo(this.gameObject, iTween.Hash("easeType", iTween.EaseType.spring, "position", v3Target, "time", flyTime));
        base.Start();
	}

    void OnDestroy()
    {
        GameObject goHit=null;
        GameTool.LoadPrefabAsGameObject(ref goHit, "hit", null);
        // The hit effect is doubled in size and placed 100 above and 20 lower in z than whichever
        // target was set; pveTarget wins if both are set.
        goHit.transform.localScale = goHit.transform.localScale*2;
        Vector3 v3=goHit.transform.position;
        if (this.tarFighter!=null)
        {
            tarFighter.HurtByItem(hurtValue, true);
            v3.x = tarFighter.transform.position.x;
            v3.y = tarFighter.transform.position.y + 100;
            v3.z = tarFighter.transform.position.z - 20;
        }
        if (this.pveTarget!=null)
        {
            this.pveTarget.Hurt();
            v3.x = pveTarget.transform.position.x;
            v3.y= pveTarget.transform.position.y + 100;
            v3.z = pveTarget.transform.position.z - 20;
        }
        goHit.transform.position = v3;
        this.RemoveFromList();
        Destroy(this.gameObject);
    }
}
