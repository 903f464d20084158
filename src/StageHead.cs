/*
 * Plays a Spine head animation and switches it from its appear clip to its idle loop. On Start it
 * takes the first two characters of the current animation name as a prefix. When an "end" event
 * arrives while the state's string form equals prefix + "appear", it switches to prefix + "adle"
 * looping and raises OnAlReady. It then unsubscribes, so the switch and the event happen only
 * once.
 */
using UnityEngine;
using Spine;

public class StageHead : MonoBehaviour
{
	public delegate void EventHandle();
	public event EventHandle OnAlReady;
	
	private SkeletonAnimation skeletonAnimation;
	private bool isCovering = false;
	public string strEx;

	void Start () 
	{	
		skeletonAnimation = gameObject.GetComponent<SkeletonAnimation>() ;
		skeletonAnimation.state.Event += OnAnimationEvent;
		
		//appear	adle
		strEx = skeletonAnimation.AnimationName.Substring(0, 2);
		
	}
	
	public void OnAnimationEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
	{
		if (isCovering)
		{
			return;
		}
		
		// Both checks compare string forms, so the event must be named exactly "end" and the state
		// must be on the appear clip built from the stored prefix.
		if (e.ToString() == "end" && state.ToString() == strEx + "appear")
		{
			ChangeAnimation(strEx + "adle", true);
			isCovering = true;
			
			if (OnAlReady != null)
			{
				OnAlReady();
			}
			
			//需要抛出事件，让caller知道开始了		
			skeletonAnimation.state.Event -= OnAnimationEvent;	
		}	
	}
	
	void ChangeAnimation(string newName, bool loop = false)
	{
		// The handler is detached around Reset and attached again afterwards, so the handler stays
		// subscribed exactly once.
		skeletonAnimation.state.Event -= OnAnimationEvent;
		
		skeletonAnimation.AnimationName = newName;
		skeletonAnimation.loop = loop;
		skeletonAnimation.Reset();

		skeletonAnimation.state.Event += OnAnimationEvent;
	}
	

}
