/*
 * Shows one special stage goal as a three-digit needed count and a three-digit current count built
 * from sprites. It raises OnMeet once the current count reaches the need.
 */
using System.Collections.Generic;
using UnityEngine;

public class BannerCondition : MonoBehaviour
{
    //==============================================
    //所需数量
    private int numNeed;
    //当前数量
    private int numCurr;

    //代理属性
    public EventHander OnMeet;
    public delegate void EventHander();

    //==============================================
    //信息显/隐精灵图标
    public tk2dSprite icon;
    //信息目标列表
    public List<tk2dSprite> numSpNeedList;
    //信息当前列表
    public List<tk2dSprite> numSpCurrList;

    //类型
    public ConditionType type;

    private void Start() { }

    //初始化基本信息
    public void Init(ConditionType p_type, int p_num)
    {
        numNeed = p_num;
        numCurr = 0;

        //显示图标
        icon.SetSprite(p_type.ToString());
        //设置需求值
        SetNumber(numNeed, this.numSpNeedList);
        //设置当前值
        SetNumber(numCurr, this.numSpCurrList);
    }

    //条件增加
    public void PlusCount(ConditionType p_type, int p_num)
    {
        // Only counts that match the type field, which the caller sets, since Init does not.
        if (type == p_type)
        {
            numCurr += p_num;
            SetNumber(numCurr, this.numSpCurrList);
        }
    }

    //设置数值
    private void SetNumber(int num, List<tk2dSprite> numSpList)
    {
        // Clamps to 0..999 and swaps each sprite name's last character for a digit; 57 gives 0, 5
        // and 7.
        if (num < 0)
        {
            num = 0;
        }
        else if (num > 999)
        {
            num = 999;
        }
        int a = num / 100;
        int b = num % 100 / 10;
        int c = num % 10;

        string name = string.Empty;

        name = numSpList[0].CurrentSprite.name;
        name = name.Substring(0, name.Length - 1) + a;
        numSpList[0].SetSprite(name);

        name = numSpList[1].CurrentSprite.name;
        name = name.Substring(0, name.Length - 1) + b;
        numSpList[1].SetSprite(name);

        name = numSpList[2].CurrentSprite.name;
        name = name.Substring(0, name.Length - 1) + c;
        numSpList[2].SetSprite(name);

        // Also runs on Init's call with numNeed itself, so a handler attached before Init fires at
        // once; BannerMother subscribes after Init.
        if (num >= this.numNeed && OnMeet != null)
        {
            OnMeet();
        }
    }
}
