/*
 * Keeps the running score, shows it on six digit sprites, and checks in Update, once per frame,
 * whether scoreCurr has reached scoreNeed. When it has, it raises OnScorePass and then stops
 * checking.
 */
using System.Collections.Generic;
using UnityEngine;

public class BannerScore : MonoBehaviour
{
    public EventHander OnScorePass;
    public delegate void EventHander();

    //分数显示精灵列表
    public List<tk2dSprite> numSpList;
    //当前分数
    public int scoreCurr;
    //需要的分数
    public int scoreNeed;
    private object lockr = new object();
    //是否已经分数通过
    private bool isScorePassed;

    private void Start()
    {
        SetNumber(scoreCurr);
    }

    private void Update()
    {
        // Once passed, the event is never raised again, even if scoreNeed changes.
        if (isScorePassed == true)
        {
            return;
        }

        if (this.scoreCurr >= this.scoreNeed)
        {
            if (OnScorePass != null)
            {
                OnScorePass();
            }
            isScorePassed = true;
        }
    }
    
    //加分
    public void PlusScore(int p_plusScore)
    {
        // Keeps the add and the redraw together for callers that go through PlusScore.
        lock (lockr)
        {
            this.scoreCurr += p_plusScore;
            SetNumber(scoreCurr);
        }
    }

    //设置数值
    public void SetNumber(int p_scroeCurr)
    {
        SetNumber(scoreCurr, this.numSpList);
    }

    //设置数值
    private void SetNumber(int num, List<tk2dSprite> numSpList)
    {
        if (num < 0)
        {
            num = 0;
        }
        else if (num > 999999)
        {
            num = 999999;
        }
        // Clamped to 0..999999 and split into six digits; 123456 gives 1, 2, 3, 4, 5, 6 for
        // sprites 0 to 5.
        int a = num / 100000;
        int b = num / 10000 % 10;
        int c = num / 1000 % 10;
        int d = num / 100 % 10;
        int e = num / 10 %10;
        int f = num % 10;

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

        name = numSpList[3].CurrentSprite.name;
        name = name.Substring(0, name.Length - 1) + d;
        numSpList[3].SetSprite(name);

        name = numSpList[4].CurrentSprite.name;
        name = name.Substring(0, name.Length - 1) + e;
        numSpList[4].SetSprite(name);

        name = numSpList[5].CurrentSprite.name;
        name = name.Substring(0, name.Length - 1) + f;
        numSpList[5].SetSprite(name);
    }
}
