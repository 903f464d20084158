/*
 * Plays a level-select star animation once it is unlocked. Start hooks the Spine events and
 * freezes the skeleton; SetStarDone gives it normal speed and sets isDone. The first "end" event
 * raises OnStarDoneEvent and unsubscribes, so it fires once.
 */
using UnityEngine;
using Spine;

public class StarLevel : MonoBehaviour 
{
	SkeletonAnimation skeletonAnimation;
	public bool isDone = false;
	
	// ★ 选关展示星星动画播放完毕事件
	public delegate void EventHandle(StarLevel sender);
	public event EventHandle OnStarDoneEvent;
	
	// ############################################################
	// ############################################################
	void Start()
	{
		skeletonAnimation = base.gameObject.GetComponent<SkeletonAnimation>();
		skeletonAnimation.state.Event += OnAnimationEvent;
		// Frozen at speed zero until SetStarDone.
		skeletonAnimation.timeScale = 0f;
	}
	
	// ############################################################
	// ############################################################
	public void OnAnimationEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
	{
		if(e.ToString() == "end")
		{
			if(OnStarDoneEvent != null){
				OnStarDoneEvent(this);
			}
			skeletonAnimation.state.Event -= OnAnimationEvent;
		}
	}
	
	// ############################################################
	// ############################################################
	public void SetStarDone()
	{
		skeletonAnimation.timeScale = 1f;
		isDone = true;
	}
}
