/*
 * Moves a Spine animation from a start point to a target with a position tween, then plays its
 * "disappear" animation and calls the stored callback when that animation fires an "end" event.
 * initView must run first, since it stores the skeleton and the callback that the other methods
 * use.
 */
using Spine;
using System;
using UnityEngine;

public class AnHeartEffect : MonoBehaviour
{
    private SkeletonAnimation skAnima;

    private System.Action back;

    void Start()
    {
        
    }

    void Update()
    {
        
    }
    
    public void initView(Vector3 startPos, Vector3 targetPos, SkeletonAnimation skAnima, float duration, Action back)
    {
        this.skAnima = skAnima;
        this.back = back;
        skAnima.gameObject.transform.localPosition = startPos;
        skAnima.state.Event += OnAnimationEvent;
        TweenPosition tp = TweenPosition.Begin(skAnima.gameObject, duration, targetPos);
        tp.AddOnFinished(tpback);
    }
    private void tpback()
    {
        Debug.Log("tpback  disappear");
        this.ChangeAnimation("disappear", false);
    }

    public void OnAnimationEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        Debug.Log("state:" + state.ToString());
        Debug.Log("event:" + e.ToString());

        // back runs only when the state's string form is "disappear" and the event's string form
        // is "end"; every other event is only logged.
        if (state.ToString() == "disappear" && (e.ToString() == "end"))
        {
            disappearOver();
            
        }
    }

    public void disappearOver()
    {
        back();
    }

    public void ChangeAnimation(string animationName, bool loop = false)
    {
        // Removing the handler before Reset and adding it after keeps it attached to whatever
        // state Reset leaves, and removing it first keeps it from being added twice.
        skAnima.state.Event -= OnAnimationEvent;
        skAnima.AnimationName = animationName;
        skAnima.loop = loop;
        skAnima.Reset();
        skAnima.state.Event += OnAnimationEvent;
    }
}
