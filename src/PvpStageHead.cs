/*
 * Waits for its Spine "appear" animation to end, then loops "adle", raises OnAlReady and stops
 * handling animation events. The isReady flag turns any later event into a no-op.
 */
using UnityEngine;

public class PvpStageHead : MonoBehaviour
{
    private SkeletonAnimation self;
    bool isReady = false;

    public delegate void EventHandle();
    public event EventHandle OnAlReady;

    void Start()
    {
        self = gameObject.GetComponent<SkeletonAnimation>();
        self.state.Event += OnAnimationEvent;

    }

    public void OnAnimationEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        if (isReady)
            return;
        if (e.ToString() == "end")
        {
            if (state.ToString() == "appear")
            {
                ChangeAnimation("adle", true);
                isReady = true;
                // The null check lets the head become ready even when nothing has subscribed to
                // OnAlReady.
                if (OnAlReady != null)
                    OnAlReady();
                // The handler is removed after ChangeAnimation, which re-adds it, so the removal
                // is the one that sticks.
                self.state.Event -= OnAnimationEvent;
            }
            
        }
    }

    void ChangeAnimation(string animationName, bool loop = false)
    {
        self.state.Event -= OnAnimationEvent;
        self.AnimationName = animationName;
        self.loop = loop;
        self.Reset();
        self.state.Event += OnAnimationEvent;
    }
}
