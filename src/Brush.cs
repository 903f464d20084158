/*
 * Plays the Spine animation named after colorIndex once. It raises OnNoticeChangeColor on the
 * animation's "change" event and OnOver on its "end" event, then destroys its own GameObject.
 */
using UnityEngine;
using Spine;

public class Brush : MonoBehaviour
{
	public int colorIndex;
	
	public delegate void EventHandle();
	public event EventHandle OnNoticeChangeColor;
	public event EventHandle OnOver;
	SkeletonAnimation self;

	void Start ()
	{
		self = GetComponent<SkeletonAnimation> ();		
		// The animation name is the index as text; for example, colorIndex 2 plays "2".
		self.AnimationName = colorIndex.ToString ();
		self.loop = false;
		self.state.Event += OnAnimationEvent;
	}

	void OnAnimationEvent (Spine.AnimationState state, int trackIndex, Spine.Event e)
	{
		if (e.ToString () == "change") {
			if (OnNoticeChangeColor != null) {
				OnNoticeChangeColor ();
			}				
		} else if (e.ToString () == "end") {
			if (OnOver != null) {
				OnOver ();
			}
			Object.Destroy (gameObject);
		}		
	}
}
