/*
 * Holds its Spine animation at the start event by setting timeScale to 0, until BlowUp sets it
 * back to 1 and the animation plays on.
 */
using UnityEngine;

public class IceCube : MonoBehaviour
{
    public SkeletonAnimation self;

	// Use this for initialization
	void Start () 
    {
        self.state.Event += OnAnimationEvent;
	}
	
    void OnAnimationEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        if (e.ToString() == "start")
        {
            self.timeScale = 0;
        }

    }


    public void BlowUp()
    {
        self.timeScale = 1;

    }


}
