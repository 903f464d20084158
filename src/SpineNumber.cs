/*
 * Plays the animation named after number and freezes it at its stop event by zeroing timeScale.
 * GoOn resumes playback and sets isGone.
 */
using UnityEngine;
using Spine;
public class SpineNumber : MonoBehaviour
{
    public SkeletonAnimation self;
    public int number;
    public bool isGone;
    void Start()
    {
        self.AnimationName = number.ToString();
        self.state.Event += OnAnimationEvent;
    }
    void OnAnimationEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        if (e.ToString() == "stop")
        {
            self.timeScale = 0;
        }
    }
    public void GoOn()
    {
        isGone = true;
        self.timeScale = 1;
    }
}
