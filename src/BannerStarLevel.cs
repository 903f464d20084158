/*
 * Shows score progress as one bar per star threshold, each bar covering the span between two
 * thresholds in levelScore. A full bar marks its star as done. Start reads levelScore, so
 * BannerMother.Init must fill it before Start runs.
 */
using System.Collections.Generic;
using UnityEngine;

public class BannerStarLevel : MonoBehaviour
{
    public List<Bar> bars;
    public List<int> levelScore;
    public List<StarLevel> stars;
    public int currScore;
    public int currLevel;
    //test
    public int ttt;
    private void Start()
    {
        for (int i = 0; i < bars.Count; i++)
        {
            bars[i].valueCurr = 0;
            if (i == 0)
            {
                bars[i].valueMax = levelScore[i];
            }
            else
            {
                // With thresholds [1000, 3000, 6000] the bar maxima are 1000, 2000 and 3000.
                bars[i].valueMax = levelScore[i] - levelScore[i - 1];
            }
            bars[i].OnBarFull += OnBarFull;
        }
    }

    private void OnBarFull(Bar p_bar)
    {
        for (int i = 0; i < bars.Count; i++)
        {
            if (p_bar == bars[i])
            {
                stars[i].SetStarDone();
                break;
            }
        }
    }

    public void setScore(int score)
    {
        if (score > levelScore[2])
        {
            for (int i = 0; i < 3; i++)
            {
                bars[i].SetValue(bars[i].valueMax);
            }
            return;
        }
        int index = 0;
        // Finds the highest threshold strictly below the score. Score 4000 gives index 2, with
        // 1000 in bar 2 and bars 0 and 1 full; a score of exactly 1000 stays in bar 0.
        for (int i = levelScore.Count - 1; i >= 0; i--)
        {
            int levelnum = levelScore[i];
            if (score > levelnum)
            {
                index = i + 1;
                break;
            }
        }
        float barValue;
        if (index == 0)
        {
            barValue = score;
        }
        else
        {
            barValue = score - levelScore[index - 1];
        }
        bars[index].SetValue(barValue);
        for (int i = 0; i < index; i++)
        {
            bars[i].SetValue(bars[i].valueMax);
        }
    }
}
