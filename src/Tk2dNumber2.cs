/*
 * Shows a number as two digit sprites whose names end in a digit character. SetNumber swaps that
 * last character, and ChangeNumber adds a delta under a lock before redrawing.
 */
using UnityEngine;
using System.Collections.Generic;

public class Tk2dNumber2 : MonoBehaviour {
	
	public List<tk2dSprite> numSpList;

    public int number;

    private object locker = new object();

	// Use this for initialization
	void Start () {
        this.SetNumber(number);
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void ChangeNumber(int value)
    {
        lock (locker)
        {
            this.number += value;
            SetNumber(this.number);
        }
    }

    /// <summary>
    /// Only the display is clamped to 0..99; number itself keeps the raw sum. E.g. 57 sets the
    /// first sprite's final character to 5 and the second's to 7.
    /// </summary>
    public void SetNumber(int num)
    {
        if (num < 0)
        {
            num = 0;
        }
        else if (num>99)
        {
            num = 99;
        }

        int tens = num / 10;
        int ones = num % 10;

        string tempSpriteName = this.numSpList[0].CurrentSprite.name;
        tempSpriteName = tempSpriteName.Substring(0, tempSpriteName.Length - 1) + tens.ToString();
        this.numSpList[0].SetSprite(tempSpriteName);

        tempSpriteName = this.numSpList[1].CurrentSprite.name;
        tempSpriteName = tempSpriteName.Substring(0, tempSpriteName.Length - 1) + ones.ToString();
        this.numSpList[1].SetSprite(tempSpriteName);
    }
}
