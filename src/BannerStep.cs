/*
 * Counts down the remaining steps on two digit sprites. ReduceStep lowers the count, and at
 * exactly 5 steps left it spawns the noticeStep prefab and vibrates. OnStepIsOver is raised
 * whenever the shown value is 0 or less.
 */
using System.Collections.Generic;
using UnityEngine;

public class BannerStep : MonoBehaviour
{
    public EventHander OnStepIsOver;
    public delegate void EventHander();
    //目标显示列表
    public List<tk2dSprite> numSpGoalList;
    //步骤数
    public int numLimit;

    private void Start() { }

    //减少步数
    public void ReduceStep()
    {
        this.numLimit--;
        this.SetNumber(this.numLimit);
        // Checks equality, so the warning appears once on the way down.
        if (this.numLimit == 5)
        {

            GameObject goNotice = null;
            GameTool.LoadPrefabAsGameObject(ref goNotice, "noticeStep", null);
            goNotice.transform.position = new Vector3(0, 0, -230);
            //震动
            Handheld.Vibrate();
        }
    }

    //设置显示信息
    public void SetNumber(int numLimit)
    {
        this.numLimit = numLimit;
        SetNumber(numLimit, this.numSpGoalList);
    }

    //设置数值
    private void SetNumber(int num, List<tk2dSprite> numSpList)
    {
        // Only the display is clamped to 0..99; numLimit keeps the real value.
        if (num < 0)
        {
            num = 0;
        }
        else if (num > 99)
        {
            num = 99;
        }
        int a = num / 10;
        int b = num % 10;

        string name = string.Empty;

        name = numSpList[0].CurrentSprite.name;
        name = name.Substring(0, name.Length - 1) + a;
        numSpList[0].SetSprite(name);

        name = numSpList[1].CurrentSprite.name;
        name = name.Substring(0, name.Length - 1) + b;
        numSpList[1].SetSprite(name);

        // Raised on every call at 0 or below, not just the first, so listeners must unsubscribe
        // themselves, as BannerMother does.
        if (num <= 0)
        {
            if (this.OnStepIsOver != null)
            {
                this.OnStepIsOver();
            }
        }
    }

}
