/*
 * A Spine glow effect that flies to a point and bursts there. Start aims it at targetStar, if one
 * is set, and tweens it there after delayltime. Update starts the one-shot blast animation once
 * the glow is close. The blast's end event then calls OnMoveOver, which subclasses override, and
 * destroys the object.
 */
using UnityEngine;

public class GlowBase : MonoBehaviour
{
    public Star targetStar;
    private SkeletonAnimation self;
    public float moveTime = 0.8f;
    public Vector3 v3Target;
    private bool isMoveOver;
    public GlowType type;
    public float delayltime;

    public delegate void EventHandle(GlowBase glow);
    public event EventHandle OnGlowMoveOver;

    void Start()
    {
        self = gameObject.GetComponent<SkeletonAnimation>();
        self.state.Event += OnAnimationEvent;
        if (targetStar)
        {
            v3Target = Vector3.zero;
            v3Target.z = -200f;
            v3Target.x = targetStar.transform.position.x;
            v3Target.y = targetStar.transform.position.y;
        }

        //直接使用世界坐标，否则错乱
        iTween.MoveTo(gameObject, iTween.Hash(
            "delay", delayltime,
          "easeType", iTween.EaseType.easeInOutQuart,
          "position", v3Target,
          "time", moveTime,
          "oncompletetarget", gameObject));
    }

    public void OnAnimationEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        if (state.ToString() == "blast" && e.ToString() == "end")
        {
            // Unsubscribing first stops a repeated end event from calling OnMoveOver again before
            // Destroy takes effect.
            self.state.Event -= OnAnimationEvent;
            OnMoveOver();
            Destroy(gameObject);
        }
    }

    void Update()
    {
        if (isMoveOver)
            return;

        // Vector2.Distance ignores z, so the -200 target depth does not delay arrival; isMoveOver
        // makes the blast start only once.
        if (Vector2.Distance(transform.position, v3Target) < 50)
        {
            isMoveOver = true;
            ChangeAnimation("blast", false);
        }
    }

    protected virtual void OnMoveOver()
    {
        if (OnGlowMoveOver != null)
        {
            OnGlowMoveOver(this);
        }
    }

    public void ChangeAnimation(string animationName, bool loop)
    {
        // The handler is removed before Reset and added again after it, so exactly one
        // subscription sits on whatever state exists after the reset.
        self.state.Event -= OnAnimationEvent;
        self.AnimationName = animationName;
        self.loop = loop;
        self.Reset();
        self.state.Event += OnAnimationEvent;
    }

}
