/*
 * Draws a clipped sprite whose visible share is valueCurr/valueMax, along one of three directions.
 * ChangeValue adds a delta, clamps the result to 0..valueMax and passes it to SetValue. SetValue
 * sets the clip rect, adds a blink component if there is none, and raises OnBarFull when the value
 * is at or above the maximum.
 */
using UnityEngine;

public class Bar : MonoBehaviour {
	public barDirYype type;
	public float valueMax;
	public float valueCurr;
	public tk2dClippedSprite bar;
	TkspBlink blink;
	public bool NeedBlink = true;

	public delegate void EventHandle(Bar bar);
	public event EventHandle OnBarFull;

	void Start () {
		// A zero delta applies the inspector's valueCurr, clamped, to the clip rect at load.
		ChangeValue (0);
	}

	public void SetValue(float value)
	{
		Rect rect = new Rect ();
		if (type == barDirYype.UP_TO_DOWN) {
			rect.height = value / valueMax;
			rect.y = 0;
			rect.width = 1;
		} else if (type == barDirYype.RIGHT_TO_LEFT) {
			rect.width = value / valueMax;
			rect.x = 0;
			rect.height = 1;
		}else if(type == barDirYype.LEFT_TO_RIGHT){
			rect.width = value / valueMax;
			// This direction anchors the visible part to the right edge: value 3 of max 4 gives
			// width 0.75 and x 0.25.
			rect.x = 1 - rect.width;
			rect.height = 1;
		}
		bar.ClipRect = rect;
		if(NeedBlink && blink==null){
			Blink();
		}

		// This fires on every SetValue at or above the maximum, not only on the first crossing.
		if (value >= valueMax && OnBarFull != null) {
			OnBarFull(this);
		}
	}

	public virtual void ChangeValue(float valueChange)
	{
		valueCurr += valueChange;
		
		if (valueCurr > valueMax)
			valueCurr = valueMax;
		else if (valueCurr < 0)
			valueCurr = 0;	
		
		SetValue (valueCurr);
	}

	void Blink(){
		try{
			blink = gameObject.AddComponent<TkspBlink>();
			blink.tkSp = bar;
		}catch{}
	}
}
