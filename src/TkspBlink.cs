/*
 * Blinks a tk2d sprite by alternating, one frame at a time, between its current sprite and the
 * same name with W appended, then restores the original and removes itself.
 */
using UnityEngine;

public class TkspBlink : MonoBehaviour
{
    public tk2dBaseSprite tkSp;
    //闪多少
    public int blinkMax=15;

    private string spNameBase;
    private string spNameWhite;
    private bool isOver;
    
    // Use this for initialization
    void Start()
    {
        this.spNameBase = this.tkSp.CurrentSprite.name;
        this.spNameWhite = this.spNameBase + "W";
    }

    // Update is called once per frame
    void Update()
    {
        if (this.isOver)
        {
            return;
        }

        if (blinkMax <= 0)
        {
            this.tkSp.SetSprite(this.spNameBase);
            this.isOver = true;
            Destroy(this);
            return;
        }

        // Counting down from 15, the frames at 15, 10 and 5 show the white sprite and the rest
        // show the base, so there are three flashes; at 0 the base returns.
        if (blinkMax % 5 == 0)
        {
            try
            {
                this.tkSp.SetSprite(this.spNameWhite);
                this.blinkMax--;
            }
            catch
            {
                this.isOver = true;
                Destroy(this);
            }
        }
        else
        {
            this.tkSp.SetSprite(this.spNameBase);
            this.blinkMax--;
        }
    }
}
