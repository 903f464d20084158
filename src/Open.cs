/*
 * Plays a Spine opening animation at double speed at a fixed position. The drop animation's end
 * event raises OnOpenOver, and the object stays until Disappear plays disappear at normal speed,
 * whose end event unsubscribes and destroys it.
 */
using UnityEngine;

public class Open : MonoBehaviour
{
    private SkeletonAnimation skeletonAnimation;
    public delegate void EventHandle();
    public event EventHandle OnOpenOver;

    // Use this for initialization
    void Start()
    {
        skeletonAnimation = gameObject.GetComponent<SkeletonAnimation>();
        skeletonAnimation.state.Event += OnAnimationEvent;
        // Start replaces any spawn position with this fixed world point.
        transform.position = new Vector3(-3.651f, -444.766f, 130);
        skeletonAnimation.timeScale = 2;
    }
    
    public void OnAnimationEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        if (e.ToString() == "end")
        {
            // The end of drop only notifies listeners; it does not remove the object.
            if (state.ToString() == "drop")
            {
                if (OnOpenOver != null)
                {
                    OnOpenOver();
                }
            }
            else
            {
                if (state.ToString() == "disappear")
                {
                    skeletonAnimation.state.Event -= OnAnimationEvent;
                    Destroy(gameObject);
                }
            }
        }
    }

    public void Disappear()
    {
        ChangeAnimation("disappear");
        skeletonAnimation.timeScale = 1;
    }


    private void ChangeAnimation(string animationName,bool loop=false)
    {
        // The handler is removed before Reset and added again after it, so exactly one
        // subscription sits on the state used after the switch.
        skeletonAnimation.state.Event -= OnAnimationEvent;
        skeletonAnimation.AnimationName = animationName;
        skeletonAnimation.loop = loop;
        skeletonAnimation.Reset();
        skeletonAnimation.state.Event += OnAnimationEvent;
    }
}
