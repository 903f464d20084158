// Stand-in for the Spine Unity runtime's SkeletonAnimation component: it keeps an
// AnimationState (see SpineRuntime.cs) and advances it each frame by Time.deltaTime * timeScale.
// On a blank placeholder that was given no animation it starts the one its missing asset would start,
// named "animation" as the game's one-shot effects name it. It draws nothing.
using UnityEngine;
using Spine;

public class SkeletonAnimation : MonoBehaviour {
	public bool loop;
	public float timeScale = 1;
	string animationName = "";
	[System.NonSerialized] Spine.AnimationState _state;
	[System.NonSerialized] Skeleton _skeleton;

	/// <summary>Made on first use (a copy made by Instantiate makes its own and starts its AnimationName).</summary>
	void Init () {
		if (_state != null) return;
		_state = new Spine.AnimationState();
		_skeleton = new Skeleton();
		if (!string.IsNullOrEmpty(animationName)) _state.SetAnimation(0, animationName, loop);
		else if (gameObject.isPlaceholder) _state.SetAnimation(0, "animation", loop);
	}

	public Spine.AnimationState state { get { Init(); return _state; } }
	public Skeleton skeleton { get { Init(); return _skeleton; } }

	/// <summary>Setting another name starts that animation on track 0 with the current loop flag.</summary>
	public string AnimationName {
		get {
			TrackEntry entry = state.GetCurrent(0);
			return entry != null ? entry.animationName : animationName;
		}
		set {
			if (value == AnimationName) return;
			animationName = value;
			if (string.IsNullOrEmpty(value)) state.ClearTracks();
			else state.SetAnimation(0, value, loop);
		}
	}

	/// <summary>Starts AnimationName again from its beginning, with the current loop flag.</summary>
	public void Reset () {
		string name = AnimationName;
		if (!string.IsNullOrEmpty(name)) state.SetAnimation(0, name, loop);
	}

	void Update () {
		state.Update(Time.deltaTime * timeScale);
	}
}
