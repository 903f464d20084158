// Stand-in for the NGUI plug-in's event side (EventDelegate, UIEventListener, UIButton, UIPlaySound):
// the handlers are kept and a click message ("OnClick", sent to the clicked object) runs them.
using System.Collections.Generic;
using UnityEngine;

/// <summary>A callback kept in a handler list (UIButton.onClick, UIToggle.onChange, UITweener.onFinished ...).</summary>
public class EventDelegate
{
	public delegate void Callback();

	Callback mCallback;

	public EventDelegate(Callback call) { mCallback = call; }

	void Execute() { if (mCallback != null) mCallback(); }

	public void Clear() { mCallback = null; }

	/// <summary>Adds the callback unless the list already holds it.</summary>
	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		foreach (EventDelegate d in list)
			if (d.mCallback == callback) return d;
		EventDelegate ed = new EventDelegate(callback);
		list.Add(ed);
		return ed;
	}

	/// <summary>Runs every callback of the list (those added while running wait for the next time).</summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate d in list.ToArray()) d.Execute();
	}
}

/// <summary>Per-object click handler: UIEventListener.Get(go).onClick = ...</summary>
public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);

	public VoidDelegate onClick;

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener l = go.GetComponent<UIEventListener>();
		return l != null ? l : go.AddComponent<UIEventListener>();
	}

	public void OnClick() { if (onClick != null) onClick(gameObject); }
}

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
	bool mIsEnabled = true;
	string mNormalSprite;

	/// <summary>A button that is not enabled ignores clicks.</summary>
	public bool isEnabled
	{
		get { return enabled && mIsEnabled; }
		set { mIsEnabled = value; }
	}

	/// <summary>The idle sprite; setting it shows it on the button's sprite.</summary>
	public string normalSprite
	{
		get { return mNormalSprite; }
		set { mNormalSprite = value; UISprite sp = GetComponent<UISprite>(); if (sp != null) sp.spriteName = value; }
	}

	public void OnClick() { if (isEnabled) EventDelegate.Execute(onClick); }
}

/// <summary>Plays a sound on click; only the clip is kept (no audio output).</summary>
public class UIPlaySound : MonoBehaviour
{
	public AudioClip audioClip;
}
