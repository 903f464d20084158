// Stand-in for the NGUI plug-in's input controls (UIToggle, UIInput, UIProgressBar, UISlider, UIScrollBar)
// and the TypewriterEffect of the project's NGUI copy: they keep their values and call their handlers.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	public List<EventDelegate> onChange = new List<EventDelegate>();
	bool mValue;

	/// <summary>Setting a new value runs onChange.</summary>
	public bool value
	{
		get { return mValue; }
		set { if (mValue == value) return; mValue = value; EventDelegate.Execute(onChange); }
	}

	public void OnClick() { if (enabled) value = !value; }
}

public class UIInput : MonoBehaviour
{
	public string value = "";
}

public class UIProgressBar : MonoBehaviour
{
	/// <summary>The bar whose onChange is running.</summary>
	public static UIProgressBar current;

	public List<EventDelegate> onChange = new List<EventDelegate>();
	public float alpha = 1f;
	/// <summary>Set once the bar has started (the project's NGUI copy).</summary>
	public bool startFinish;
	float mValue;

	/// <summary>0..1; a new value runs onChange with current set to this bar.</summary>
	public float value
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (mValue == v) return;
			mValue = v;
			UIProgressBar prev = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = prev;
		}
	}

	protected void Start() { startFinish = true; }
}

public class UISlider : UIProgressBar
{
	public delegate void OnDragFinished();

	/// <summary>Called when a drag of the thumb ends.</summary>
	public OnDragFinished onDragFinished;
}

public class UIScrollBar : UISlider
{
}

/// <summary>Reveals the label's text at charsPerSecond; IsPlay while revealing, PlayEnd when all is shown.</summary>
public class TypewriterEffect : MonoBehaviour
{
	public int charsPerSecond = 20;
	public EventDelegate.Callback PlayEnd;
	public bool IsPlay;
	string mText = "";
	float mShown;

	protected void Update()
	{
		string text = GetComponent<UILabel>().text ?? "";
		if (text != mText)
		{
			mText = text;
			mShown = 0;
			IsPlay = true;
		}
		if (!IsPlay) return;
		mShown += charsPerSecond * Time.deltaTime;
		if (mShown >= mText.Length)
		{
			IsPlay = false;
			if (PlayEnd != null) PlayEnd();
		}
	}
}
