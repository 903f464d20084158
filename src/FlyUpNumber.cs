/*
 * Floating damage or heal number. On start it sets the sign sprite and up to three digit sprites
 * from color, sign and number. It then rises 30 units over half a second and destroys itself at
 * the same moment.
 */
using UnityEngine;

public class FlyUpNumber : MonoBehaviour {
    public tk2dSprite[] tkNumbers;
    public tk2dSprite tkSign;
    public int number;
    public NumberSignType sign;
    public NumberColorType color;
    // Use this for initialization
    void Start()
    {
        tkSign.SetSprite("no_" + color + "_" + sign);
        SetNumber(number);

        iTween.MoveTo(this.gameObject, iTween.Hash("position", this.transform.position + new Vector3(0, 30, 0),
                      "time", 0.5f));

        Destroy(this.gameObject, 0.5f);
    }

    /// <summary>
    /// Values are clamped to 0 through 999 and written left to right into tkNumbers, one digit per
    /// slot. For 42, the digits 4 and 2 go into slots 0 and 1, and slot 2 is left untouched.
    /// </summary>
    public void SetNumber(int num)
    {
        //当前最大显示 999
        if (num < 0) {
            num = 0;
        }
        else if (num > 999) {
            num = 999;
        }

        string strNum = num.ToString();
        int[] nums = { -1, -1, -1 };

        int arrCount = 0;
        foreach (char chr in strNum) {
            nums[arrCount] = int.Parse(chr.ToString());
            arrCount++;
        }

        for (int i = 0; i < nums.Length; i++) {
            if (nums[i] != -1) {
                tkNumbers[i].gameObject.SetActive(true);
                tkNumbers[i].SetSprite("no_" + color.ToString() + "_" + nums[i].ToString());
            }
                 
        }
    }
}
