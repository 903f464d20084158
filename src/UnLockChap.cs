/*
 * Shows the chapter-unlock panel and destroys it when its Spine animation fires an event named
 * "end".
 */
using UnityEngine;
using Spine;

public class UnLockChap : MonoBehaviour {

    public SkeletonAnimation ska;//动画

    public static void Create()
    {
        UIManager.instance.ShowPanel("Section/Prefab_UnLockChap", "001");
    }
	void Start () {
        ska.state.Event += this.AnimEvent;
	}
    public void AnimEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        if (e.Data.Name == "end")
        {
            Destroy(gameObject);
        }
    }
}
