/*
 * Restarts a Spine skeleton on animationName, without looping, each time its animation raises an
 * event whose string form is "end". Start must run first, because it fetches the SkeletonAnimation
 * and subscribes the handler.
 */
using UnityEngine;
using Spine;
public class MainMenuEffectHelp : MonoBehaviour {

	public SkeletonAnimation skAnima;
	public string animationName;

	// Use this for initialization
	void Start () {
		skAnima = gameObject.GetComponent<SkeletonAnimation> ();
		skAnima.state.Event += OnAnimationEvent;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnAnimationEvent (Spine.AnimationState state, int trackIndex, Spine.Event e)
	{
		if (e.ToString () == "end") {
			ChangeAnimation(animationName,false);
		}
	}


	public void ChangeAnimation (string animationName, bool loop = false) {
		skAnima.state.Event -= OnAnimationEvent;
		skAnima.AnimationName = animationName;
		skAnima.loop = loop;
		skAnima.Reset ();
		skAnima.state.Event += OnAnimationEvent;
	}
}
