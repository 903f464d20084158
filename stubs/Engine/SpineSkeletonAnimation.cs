// Stand-in for the Spine Unity runtime's SkeletonAnimation component: it keeps an
// AnimationState (see SpineRuntime.cs) and advances it each frame by Time.deltaTime * timeScale.
// It starts on the first animation of its skeleton data (the prefab's data, Resources/); a blank one with no data
// starts the one-shot effect's "animation", as the game's effects name it. It draws nothing.
using UnityEngine;
using Spine;

public class SkeletonAnimation : MonoBehaviour {
	public bool loop;
	public float timeScale = 1;
	string animationName = "";
	internal Spine.SkeletonData skeletonData;
	[System.NonSerialized] Spine.AnimationState _state;
	[System.NonSerialized] Skeleton _skeleton;

	/// <summary>Made on first use (a copy made by Instantiate makes its own and starts its AnimationName).</summary>
	void Init () {
		if (_state != null) return;
		_state = new Spine.AnimationState(skeletonData);
		_skeleton = new Skeleton(skeletonData);
		if (string.IsNullOrEmpty(animationName)) animationName = skeletonData != null ? skeletonData.animations[0].Key : gameObject.isPlaceholder ? "animation" : "";
		if (!string.IsNullOrEmpty(animationName)) _state.SetAnimation(0, animationName, loop);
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
