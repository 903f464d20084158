/*
 * One role in the carousel. InitView picks the dark or full image depending on the lock state.
 * show activates the view and replays "animation". When the state and event string forms are
 * "animation" and "show", the image fades in and iTween grows the panel clip height. On
 * "animation" and "end", the callback passed to show runs.
 */
using UnityEngine;
using System.Collections;
using Spine;
using System;
public class UIRoleSelectItemView : MonoBehaviour {

	public UISprite spRole;
	public SkeletonAnimation skAnima;
	public UIPanel panel;
	private Action back;

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {

	}

	public void InitView(UIRoleModel model){

		// Model id 8 always gets the dark image, whatever its lock state.
		if (model.id == 8) {
			UnityEngine.Debug.Log("this is 8");
			spRole.spriteName = model.roleInfo.darkImage;
			return;
		} else {
			if (model.isLock) {
				spRole.spriteName = model.roleInfo.darkImage;
			} else {
				spRole.spriteName = model.roleInfo.roleImage;
			}
		}

		skAnima.state.Event += OnAnimationEvent;

	}

	public void show(Action back){
		this.back = back;
		this.gameObject.SetActive (true);
		spRole.alpha = 0;
		ChangeAnimation ("animation",false,2);
	}

	public void hide(){
		this.gameObject.SetActive (false);

	}
	public virtual void OnAnimationEvent ( Spine.AnimationState state, int trackIndex, Spine.Event e) {
		if (state.ToString() == "animation" && e.ToString() == "show") {
			spRole.alpha = 0;
			TweenAlpha ta = this.spRole.gameObject.AddComponent<TweenAlpha>();
			ta.from = 0;
			ta.to = 1;
			ta.duration = 0.1f;
			Hashtable ht = new Hashtable ();
			ht.Add ("time", 0.5f);
			ht.Add ("from", 0.1f);
			ht.Add ("to", 500);
			ht.Add ("onupdate", "OnUpdate");

			iTween.ValueTo (this.gameObject,ht);
		}

		if (state.ToString() == "animation" && e.ToString() == "end") {
			if(back != null){
				back();
			}
		}


	}
		/// <summary>
		/// Called by iTween on each update with a value going from 0.1 to 500 over 0.5 seconds,
		/// which is written to the w component of the panel's clip range.
		/// </summary>
		public void OnUpdate (float v)
	    {  UnityEngine.Vector4 clip = this.panel.clipRange;
			clip.w = v;
			this.panel.clipRange = clip;	
		}
	public void ChangeAnimation(string animationName,bool loop = false,float timeScale = 1) {
		skAnima.state.Event -= OnAnimationEvent;
		skAnima.AnimationName = animationName;
		skAnima.timeScale = 1;
		skAnima.loop = loop;
		skAnima.Reset ();
		skAnima.state.Event += OnAnimationEvent;

	
	}
}
