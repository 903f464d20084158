/*
 * Starts the refresh animation on the first count skill items. Each item's first and second
 * animation callbacks are forwarded to the firstback and secondback actions given to StartFresh.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
/*
 * 
 * 技能刷新界面用的动画的处理类
 * 
 * 
 * 
 * */
public class UISkillRefreshView : MonoBehaviour {

    private List<ViewSKillItemV1> skillRefreshs;
    private int count = 0;
    System.Action firstback;
    System.Action secondback;
    void Start()
    {
        
    }

    void Update()
    {

    }

    public void StartFresh(System.Action firstback,System.Action secondback, List<ViewSKillItemV1> skillRefreshs, int count)//传入过来的Action回调
    {
        this.skillRefreshs = skillRefreshs;
        this.count = count;
        this.firstback = firstback;
        this.secondback = secondback;
        // count must not exceed the list length, or the indexing throws
        // ArgumentOutOfRangeException.
        for (int i = 0; i < count; i++)
        {
            skillRefreshs[i].StartAnimation(ItemAnimationBackOne,ItemAnimationBackTwo);
        }
    }

    void ItemAnimationBackOne()
    {
        // Every item reports through this one method, so firstback runs on each item's callback
        // rather than once for the whole batch.
        firstback();
    }

    void ItemAnimationBackTwo()
    {
        secondback();
    }
}
