/*
 * Plays the Spine "appear" animation and listens to its events. The "show" event calls the
 * callback given to InitView, and the "end" event switches to the looping "adle" animation.
 */
using UnityEngine;
using System;

public class UICommonTopAnimation : MonoBehaviour {

    #region 静态变量
    #endregion

    #region 序列化变量
    public SkeletonAnimation ska;
    #endregion

    #region 非序列化变量
    private Action showFinish;
    #endregion


    #region 系统函数
    void Start()
    {
        ska.state.Event += OnAnimationEvent;
    }
    void Update()
    {
    }
    #endregion

    #region 非序列化公共函数
    public void InitView(Action showFinish)
    {
        this.showFinish = showFinish;
        // "appear" plays once, so its end event leads to the switch to the looping animation.
        ChangeAnimation("appear", false, 1);
    }
    public void OnAnimationEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        Debug.Log("animEvent:" + e.ToString());
        Debug.Log("AnimationName:" + ska.AnimationName);
        // Events are matched on the event's string form and only while "appear" is the current
        // animation.
        if (ska.AnimationName == "appear" && e.ToString()=="show")
        {
            if (showFinish == null)
            {
                Debug.Log("cant find  back  fun");
                return;
            }
            showFinish();
        }
        if (ska.AnimationName == "appear" && e.ToString() == "end" )
        {
            ChangeAnimation("adle", true, 1);
        }

    }
    public void ChangeAnimation(string animationName,bool loop=false,float timeScale = 1)
    {
        // The handler is removed before Reset and added again afterwards, so it ends up attached
        // to whatever state object ska.state returns after the reset.
        ska.state.Event -= OnAnimationEvent;
        ska.AnimationName = animationName;
        ska.timeScale = timeScale;
        ska.loop = loop;
        ska.Reset();
        ska.state.Event += OnAnimationEvent;
    }
    #endregion

    #region 协助函数
    #endregion

    #region 内部类
    #endregion
}
