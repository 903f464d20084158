using UnityEngine;

public class Open : MonoBehaviour
{
    private SkeletonAnimation self;
    public delegate void EventHandle();
    public event EventHandle OnOpenOver;

    // Use this for initialization
    void Start()
    {
        self = gameObject.GetComponent<SkeletonAnimation>();
        self.state.Event += OnAnimationEvent;
        // Fixed world placement for the opening animation, played at double speed.
        transform.position = new Vector3(-3.651f, -444.766f, 130);
        self.timeScale = 2;
    }
    
    public void OnAnimationEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        // Only "drop" raises OnOpenOver; only "disappear" destroys the object.
        if (e.ToString() == "end")
        {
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
                    self.state.Event -= OnAnimationEvent;
                    Destroy(gameObject);
                }
            }
        }
    }

    public void Disappear()
    {
        ChangeAnimation("disappear");
        // Disappear plays at normal speed after the double-speed opening.
        self.timeScale = 1;
    }


    private void ChangeAnimation(string animationName,bool loop=false)
    {
        self.state.Event -= OnAnimationEvent;
        self.AnimationName = animationName;
        self.loop = loop;
        self.Reset();
        self.state.Event += OnAnimationEvent;
    }
}
