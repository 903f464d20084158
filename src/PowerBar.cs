/*
 * Draws a clipped bar sprite for a value between 0 and valueMax, and lights up to four ball
 * markers according to the fill ratio. ChangeValue and MakeEmpty change valueCurr without limits.
 * Only the value that is displayed is clamped, inside SetValue.
 */
using UnityEngine;

public class PowerBar : MonoBehaviour {
	public GameObject ball33;
	public GameObject ball66;
	public GameObject ball99;
	public GameObject ball100;


	public barDirYype type;

	public float valueMax;
	public float valueCurr;
	public tk2dClippedSprite bar;


	// Use this for initialization
	void Start () 
	{
		ball33.SetActive(false);
		ball66.SetActive(false);
		ball99.SetActive(false);
		ball100.SetActive(false);

		SetValue(valueCurr);
	}

    public void ChangeValue(float value)
    {
        valueCurr += value;
        SetValue(valueCurr);
    }

    public void MakeEmpty()
    {
        // Subtracting valueMax keeps any overflow: 130 with a max of 100 leaves 30.
        valueCurr -= valueMax;
        SetValue(valueCurr);
    }

	public void SetValue(float value)
	{
		Rect rect = new Rect();

		if(value <= 0)
			value = 0;

		if(value >= valueMax)
			value = valueMax;

		if(type == barDirYype.UP_TO_DOWN)
		{
            rect.height = value / valueMax;
            rect.y = 0.0f;
            rect.width = 1.0f;
		}
		else if(type == barDirYype.RIGHT_TO_LEFT)
		{
            rect.width = value / valueMax;
            rect.x = 0.0f;
            rect.height = 1.0f;
		}
		else if(type == barDirYype.LEFT_TO_RIGHT)
		{
            rect.width = value / valueMax;
            // The clip is anchored at the right edge, so a width of 0.25 starts at x 0.75.
            rect.x = 1.0f - rect.width;
            rect.height = 1.0f;
		}

		bar.ClipRect = rect;



        // The ratio uses the clamped value, so it stays within 0 to 1.
        float ratio = value / valueMax;
		ball33.SetActive(false);
		ball66.SetActive(false);
		ball99.SetActive(false);
		ball100.SetActive(false);

        // Thresholds are checked from the top down, so a ratio of 0.6 lights ball33 and ball66,
        // and only a full bar lights all four.
        if(ratio >= 0.9999f)
		{
			ball33.SetActive(true);
			ball66.SetActive(true);
			ball99.SetActive(true);
			ball100.SetActive(true);
		}
        else if (ratio >= 0.99f)
		{
			ball33.SetActive(true);
			ball66.SetActive(true);
			ball99.SetActive(true);
		}
        else if (ratio >= 0.53f)
		{
			ball33.SetActive(true);
			ball66.SetActive(true);
		}
        else if (ratio >= 0.16f)
		{
			ball33.SetActive(true);
		}
	}
}
