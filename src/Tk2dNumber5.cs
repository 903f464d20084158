/*
 * Shows a number on six digit sprites, most significant first, by replacing the last character of
 * each sprite's current name with the digit; Start draws the serialized number.
 */
using UnityEngine;
using System.Collections.Generic;

public class Tk2dNumber5 : MonoBehaviour
{
    public List<tk2dSprite> numSps;
    public int number;

    private void Start()
    {
        SetNumber(this.number);
    }

    /// <summary>
    /// Needs at least six sprites in numSps; only the final character of each current sprite name
    /// is replaced.
    /// </summary>
    public void SetNumber(int num)
    {
        if (num < 0)
        {
            num = 0;
        }
        else if (num > 9999)
        {
            num = 9999;
        }

        // After the clamp to 0..9999 the top two digits are always 0; e.g. 1234 gives 0,0,1,2,3,4,
        // and 12345 shows as 0,0,9,9,9,9.
        int hundredThousands = num / 100000;
        int tenThousands = num / 10000%10;
        int thousands = num / 1000%10;
        int hundreds = num / 100%10;
        int tens = num / 10%10;
        int ones = num %10;

        string tempSpriteName = numSps[0].CurrentSprite.name;
        tempSpriteName = tempSpriteName.Substring(0, tempSpriteName.Length - 1) + hundredThousands.ToString();
        this.numSps[0].SetSprite(tempSpriteName);

        tempSpriteName = numSps[1].CurrentSprite.name;
        tempSpriteName = tempSpriteName.Substring(0, tempSpriteName.Length - 1) + tenThousands.ToString();
        this.numSps[1].SetSprite(tempSpriteName);

        tempSpriteName = numSps[2].CurrentSprite.name;
        tempSpriteName = tempSpriteName.Substring(0, tempSpriteName.Length - 1) + thousands.ToString();
        this.numSps[2].SetSprite(tempSpriteName);

        tempSpriteName = numSps[3].CurrentSprite.name;
        tempSpriteName = tempSpriteName.Substring(0, tempSpriteName.Length - 1) + hundreds.ToString();
        this.numSps[3].SetSprite(tempSpriteName);

        tempSpriteName = numSps[4].CurrentSprite.name;
        tempSpriteName = tempSpriteName.Substring(0, tempSpriteName.Length - 1) + tens.ToString();
        this.numSps[4].SetSprite(tempSpriteName);


        tempSpriteName = numSps[5].CurrentSprite.name;
        tempSpriteName = tempSpriteName.Substring(0, tempSpriteName.Length - 1) + ones.ToString();
        this.numSps[5].SetSprite(tempSpriteName);
    }
}
