/*
 * Plays a Spine animation once. On its end event it raises OnPlayOverEvent and destroys the
 * object, using the attached SkeletonAnimation when none is assigned.
 */
using UnityEngine;

using Spine;
public class SpinePlayOnce : MonoBehaviour
{
    public SkeletonAnimation self;
    public event EventHandle OnPlayOverEvent;
    public delegate void EventHandle();

    void Start()
    {
        if(self == null)
        {
            self = GetComponent<SkeletonAnimation>();
        }
        self.state.Event += Event;
    }

    public void Event(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        if (e.ToString() == "end")
        {
            if (OnPlayOverEvent != null)
            {
                OnPlayOverEvent();
            }
            Destroy(gameObject);
        }
    }
}
