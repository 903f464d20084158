/*
 * Drives a chain's Spine animation. Brake, Drop and Shame play one-shot animations, while Shine
 * loops. ChangeAnimation resets the skeleton and hooks Event. On an "end" event, Event destroys
 * the object after chain_broken and switches to the looping shine after chain_drop or chain_shame.
 */
using UnityEngine;
using Spine;

public class Chain : MonoBehaviour {
	SkeletonAnimation self;
	// Use this for initialization
	void Start () {
		self = gameObject.GetComponent<SkeletonAnimation>();
	}

	/// <summary>
	/// The branch is chosen by comparing the string form of state with the animation names.
	/// </summary>
	void Event (AnimationState state, int trackIndex, Spine.Event e){

		if(e.ToString()=="end"){
			if(state.ToString()== "chain_broken"){
				Destroy(gameObject);
			}else if(state.ToString()== "chain_drop"){
				Shine();
			}else if(state.ToString()== "chain_shame"){
				Shine();
			}
		}
	}

	public void Brake(){
		ChangeAnimation("chain_broken",false);
	}

	public void Drop(){
		ChangeAnimation("chain_drop",false);
	}


	public void Shame(){
		ChangeAnimation("chain_shame",false);
	}


	public void Shine(){
		ChangeAnimation("chain_shine",true);
	}

	void ChangeAnimation(string animationName,bool loop){
		self.AnimationName = animationName;
		self.loop = loop;
		self.Reset ();
		self.state.Event += Event;
	}
}
