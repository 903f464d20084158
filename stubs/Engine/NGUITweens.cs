// Stand-in for the NGUI plug-in's tweens (UITweener, TweenPosition, TweenScale, TweenRotation, TweenAlpha):
// an enabled tween waits its delay, moves its value from `from` to `to` over `duration` seconds of Time.deltaTime
// (linear), and a Once tween then disables itself and runs onFinished. Loop and PingPong tweens never finish.
// TweenVector3 is this stand-in's own shared base of the three transform tweens.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }

	public Style style = Style.Once;
	public float duration = 1f;
	public float delay;
	/// <summary>Kept and copied only: the motion is linear.</summary>
	public AnimationCurve animationCurve;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float mFactor;
	int mDir = 1;
	bool mStarted;
	float mDelayLeft;

	public void AddOnFinished(EventDelegate.Callback del) { EventDelegate.Add(onFinished, del); }

	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }

	/// <summary>Runs on from where it is, towards `to` (forward) or `from`.</summary>
	void Play(bool forward)
	{
		mDir = forward ? 1 : -1;
		enabled = true;
	}

	protected void Update()
	{
		if (!mStarted) { mStarted = true; mDelayLeft = delay; }
		if (mDelayLeft > 0) { mDelayLeft -= Time.deltaTime; return; }
		mFactor += (duration > 0 ? Time.deltaTime / duration : 1f) * mDir;
		if (style == Style.Loop) { mFactor -= Mathf.Floor(mFactor); }
		else if (style == Style.PingPong)
		{
			if (mFactor > 1) { mFactor = 2 - mFactor; mDir = -1; }
			else if (mFactor < 0) { mFactor = -mFactor; mDir = 1; }
		}
		else if (mDir > 0 ? mFactor >= 1 : mFactor <= 0)
		{
			mFactor = Mathf.Clamp01(mFactor);
			OnUpdate(mFactor);
			enabled = false;
			EventDelegate.Execute(onFinished);
			return;
		}
		OnUpdate(mFactor);
	}

	/// <summary>Shows the value at factor f (0 = from, 1 = to).</summary>
	protected abstract void OnUpdate(float f);

	/// <summary>The tween of type T on go (added if missing), restarted from 0 with no finish handlers.</summary>
	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.mStarted = false;
		comp.mFactor = 0;
		comp.mDir = 1;
		comp.duration = duration;
		comp.onFinished.Clear();
		comp.enabled = true;
		return comp;
	}
}

/// <summary>Moves one Vector3 of the transform (`value`, chosen by the subclass) from `from` to `to`.</summary>
public abstract class TweenVector3 : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected abstract Vector3 value { get; set; }

	protected override void OnUpdate(float f) { value = Vector3.Lerp(from, to, f); }

	/// <summary>UITweener.Begin, running from the current value to `to`.</summary>
	protected static T Begin<T>(GameObject go, float duration, Vector3 to) where T : TweenVector3
	{
		T comp = Begin<T>(go, duration);
		comp.from = comp.value;
		comp.to = to;
		return comp;
	}
}

public class TweenPosition : TweenVector3
{
	protected override Vector3 value { get { return transform.localPosition; } set { transform.localPosition = value; } }

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos) { return Begin<TweenPosition>(go, duration, pos); }
}

public class TweenScale : TweenVector3
{
	public TweenScale() { from = to = Vector3.one; }

	protected override Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale) { return Begin<TweenScale>(go, duration, scale); }
}

/// <summary>Turns through the Euler angles from `from` to `to`.</summary>
public class TweenRotation : TweenVector3
{
	protected override Vector3 value { get { return transform.localEulerAngles; } set { transform.localEulerAngles = value; } }
}

/// <summary>Fades the widget (or else the panel) on its object.</summary>
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	float value
	{
		get { UIPanel p = Panel(); return p != null ? p.alpha : GetComponent<UIWidget>().alpha; }
		set { UIPanel p = Panel(); if (p != null) p.alpha = value; else GetComponent<UIWidget>().alpha = value; }
	}

	// A panel only when the object holds one and no widget (GetComponent would add a widget to a placeholder).
	UIPanel Panel() { UIPanel[] p = GetComponents<UIPanel>(); return p.Length > 0 && GetComponents<UIWidget>().Length == 0 ? p[0] : null; }

	protected override void OnUpdate(float f) { value = Mathf.Lerp(from, to, f); }

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = Begin<TweenAlpha>(go, duration);
		comp.from = comp.value;
		comp.to = alpha;
		return comp;
	}
}
