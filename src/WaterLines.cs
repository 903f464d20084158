/*
 * Shows a Spine click animation wherever the left mouse button is pressed. CreateWaterLines loads
 * the prefab and adds it under the UIManager object at scale 100. Each press then moves the object
 * and replays its clip.
 */
using UnityEngine;
using Spine;

public class WaterLines : MonoBehaviour {

    static WaterLines ins = null;

	// Use this for initialization
	void Start () {
        var anim = gameObject.GetComponent<SkeletonAnimation>();
        anim.Reset();
        anim.AnimationName = "click";
        // At a time scale of 10000 the non-looping clip runs to its end almost at once, so nothing
        // lingers at startup.
        anim.timeScale = 10000;
        anim.loop = false;
	}
	
	// Update is called once per frame
	void Update () {
        
            if (Input.GetMouseButtonDown(0))
            {
                // The screen point goes to world space through Camera.main and then into
                // UIManager's local space, to match the localPosition set in PlayAnim.
                Vector3 pos = UIManager.instance.gameObject.transform.InverseTransformPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition));
                PlayAnim(pos);
            }
	}

    public void PlayAnim(Vector3 pos)
    {
        var anim = gameObject.GetComponent<SkeletonAnimation>();
        gameObject.transform.localPosition = pos;
        anim.Reset();
        anim.AnimationName = "click";
        anim.timeScale = 1;
        anim.loop = false;
    }

    public static void CreateWaterLines()
    {
        var prefab = Resources.Load("PrefabLight/Moudle/WaterLines/click") as GameObject;
        var go = NGUITools.AddChild(UIManager.instance.gameObject, prefab);
        go.transform.localScale = new Vector3(100, 100, 100);
        ins = prefab.GetComponent<WaterLines>();
    }

}
