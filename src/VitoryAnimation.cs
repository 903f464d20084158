/*
 * Plays "appear" once when started. When a Spine event whose text is "end" arrives, it switches to
 * looping "idle". Every event is first forwarded to OnAimation when that handler is set.
 */
using UnityEngine;

/// <summary>
/// Vitory animation.
/// </summary>
public class VitoryAnimation : SpineSortOrder
{

    // Use this for initialization
    public override void Start()
    {
        skAnima = base.gameObject.GetComponent<SkeletonAnimation>();
        ChangeAnimation("appear", false, 1);
    }

    public override void OnAnimationEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        if (OnAimation != null)
        {
            OnAimation(state, trackIndex, e);
        }
        if (e.ToString() == "end")
        {
            ChangeAnimation("idle", true, 1);
        }

    }

}
