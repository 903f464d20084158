/*
 * Plays the opening Spine animation once. When its end event arrives, it runs the callback given
 * to InitView and switches to the looping idle animation.
 */
using System;
using UnityEngine;


/// <summary>
/// 开场动画
/// </summary>
public class StartGameAnimation : SpineSortOrder
{
    public StartGameView mainView;
    Action animationCallback;

    public override void Start()
    { 
    }

    public void InitView(Action callback)
    {
        this.animationCallback = callback;
        skAnima = base.gameObject.GetComponent<SkeletonAnimation>();
        ChangeAnimation("open", false, 1f);
    }


    public override void OnAnimationEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        if (OnAimation != null)
            OnAimation(state, trackIndex, e);
        // OnAimation listeners hear every event first; the callback runs only for the end event of
        // open.
        if (state.ToString() == "open" && e.ToString() == "end")
        {
            animationCallback();
            ChangeAnimation("idle", true, 1f);
        }
    }

}
