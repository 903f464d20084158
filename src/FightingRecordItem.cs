/*
 * Shows one entry of a fight log: the opponent's name, head picture and rank, a win or lose icon
 * with an up or down arrow, and the record's age as a relative-time label. Assigning tinyPvpLog
 * fills everything, and SwitchTime turns the millisecond timestamp into that label.
 */
using UnityEngine;
using System;

public class FightingRecordItem : MonoBehaviour 
{
	public UISprite icoHead;
    public UILabel name;
    public UILabel time;
    public UISprite head;
    public UILabel ranking;
    public UISprite up;
    public UISprite down;
    private string winName = "look_win";
    private string loseName = "look_lose";
    public TinyPvpLog tinyPvpLog
    {
        // Shows a win when upon is true with a positive rank, or when upon is false with rank 0,
        // and a loss in the two opposite cases. A negative rank matches no branch, so no arrow is
        // turned on.
        set 
        {
            if (value.upon == true && value.rank > 0)
            {
                up.gameObject.SetActive(true);
                icoHead.spriteName = winName;
            }
            else if (value.upon == true && value.rank == 0)
            {
                down.gameObject.SetActive(true);
                icoHead.spriteName = loseName;
            }
            else if (value.upon == false && value.rank == 0)
            {
                up.gameObject.SetActive(true);
                icoHead.spriteName = winName;
            }
            else if (value.upon == false && value.rank > 0)
            {
                down.gameObject.SetActive(true);
                icoHead.spriteName = loseName;
            }
            ranking.text = value.rank.ToString();
            name.text = value.oppName;
            head.spriteName = "picture_" + value.oppHead.ToString();
            time.text = SwitchTime(value.createTime);
        }
    }

    /// <summary>
    /// 转换时间
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public string SwitchTime(long time)
    {
        // createTime is in milliseconds since 1970, and multiplying by 10000 converts it to ticks
        // added to the local-time epoch. Under a minute gets a fixed label, floor minutes are
        // shown up to 30, and a fixed half-hour label up to one hour. Floor hours are shown under
        // a day, floor days under four days, and a fixed three-day label after that. For example,
        // 90 minutes gives 1 hour and 2.5 days gives 2 days.
        TimeSpan ts = DateTime.Now - new DateTime(TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1)).Ticks + time * 10000);
        string times = string.Empty;
        if (ts.TotalDays < 1 && ts.TotalHours < 1)
        {
            if (ts.TotalMinutes < 1)
            {
                times = "刚刚";
            }
            else if (ts.TotalMinutes > 0 && ts.TotalMinutes <= 30)
            {
                times = Math.Floor(ts.TotalMinutes) + "分钟之前";
            }
            else if (ts.TotalMinutes > 30)
            {
                times = "半小时之前";
            }
        }
        else if (ts.TotalDays < 1 && ts.TotalHours > 0)
        {
            times = Math.Floor(ts.TotalHours) + "小时之前";
        }
        else if (ts.TotalDays > 0 && ts.TotalDays < 4)
        {
            times = Math.Floor(ts.TotalDays) + "天之前";
        }
        else
        {
            times = "3天之前";
        }
        return times;
    }
}
