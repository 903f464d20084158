/*
 * Drives one Spine character through idle, move and appear animations. Move plays once and reports
 * its "end" event to the callback given to ChangeMoveState, while appear plays once and then falls
 * back to looping idle.
 */
using UnityEngine;
using Spine;

public class AnimationHandleView : MonoBehaviour
{
    public SkeletonAnimation sa;

    private System.Action callBackMove;

    void Start()
    {

    }

    void Update()
    {

    }

    public void InitView()
    {
        ChangeAnimation("idle", true);
    }

    public void ChangeMoveState(System.Action callBackMove)
    {
        this.callBackMove = callBackMove;
        ChangeAnimation("move",false);
    }

    public void ChangeBackState()
    {
        ChangeAnimation("appear",false);
    }

    private void ChangeIdleState()
    {
        ChangeAnimation("idle", true);
    }

    public void OnAnimationEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        
        // Both checks compare string forms of the state and event; a "move" end calls the stored
        // callback, and an "appear" end restarts idle.
        if (state.ToString() == "move"&&(e.ToString()=="end"))
        {
            callBackMove();
        }
        if (state.ToString() == "appear" && (e.ToString() == "end"))
        {
            ChangeIdleState();

        }
    }

    public void ChangeAnimation(string animationName,bool loop=false)
    {
        // Uses the same detach, reset and reattach order, so the handler follows the reset state
        // and is never subscribed twice.
        sa.state.Event -= OnAnimationEvent;
        sa.AnimationName = animationName;
        sa.loop = loop;
        sa.Reset();
        sa.state.Event += OnAnimationEvent;
    }
}
