using UnityEngine;

/// <summary>
/// Base of the one-skeleton Spine screens (start, word, victory and PVP defeat animations):
/// holds the skeleton, switches its animation and routes its events to OnAnimationEvent.
/// </summary>
public class SpineSortOrder : MonoBehaviour
{
    public SkeletonAnimation skAnima;

    /// <summary>
    /// Outside listener; the subclasses pass every event on to it before handling it.
    /// </summary>
    public Spine.AnimationState.EventDelegate OnAimation;

    public virtual void Start()
    {
    }

    public virtual void OnAnimationEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
    }

    public void ChangeAnimation(string animationName, bool loop = false, float timeScale = 1)
    {
        // Unhooked before Reset and hooked again after it, so the handler stays attached once.
        skAnima.state.Event -= OnAnimationEvent;
        skAnima.AnimationName = animationName;
        skAnima.timeScale = timeScale;
        skAnima.loop = loop;
        skAnima.Reset();
        skAnima.state.Event += OnAnimationEvent;
    }
}
