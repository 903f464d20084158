/*
 * Opens the gift-pack activity panel and uses two PlayerPrefs keys to decide whether it should pop
 * up by itself once per day. DoInit shows the panel prefab, links the view back to this
 * controller, then initialises the view's layout and data. CheckAutoAppear and CheckAutoAppearOpen
 * share the stored date.
 */
using UnityEngine;
using System;

public class ExcitingActivitiesController : BaseController 
{
    /// <summary>
    /// 记录是否打开自动弹出的缓存
    /// </summary>
    static string strLocalFirstTime = "FirstTimeActivities";

    /// <summary>
    /// 缓存最后一次的打开界面时间
    /// </summary>
    static string strLocalLastTime = "LastTimeActivities";

    public override void DoInit()
    {
        GameObject goPrefab = UIManager.instance.ShowPanel("ExcitingActivities/Prefab_ExcitingActivities","001");
        ExcitingActivitiesView view = goPrefab.GetComponent<ExcitingActivitiesView>();
        this.view =view;
        view.controller = this;
        view.InitView();
        view.InitData();
    }

    /// <summary>
    /// On the first run the flag key has never been written, so it stores the flag and today's date
    /// and returns false. After that it returns true only when the stored date differs from today.
    /// </summary>
    public static bool CheckAutoAppear()
    {
        string firstTimeFlag=PlayerPrefs.GetString(strLocalFirstTime);
        string lastTime = PlayerPrefs.GetString(strLocalLastTime);
        DateTime dt = DateTime.Now;
        string day = dt.ToShortDateString();
        if (firstTimeFlag == string.Empty)
        {
            PlayerPrefs.SetString(strLocalFirstTime, "exit");
            PlayerPrefs.SetString(strLocalLastTime, day);
            return false;
        }
        else {
            if (day == lastTime)
            {
                return false;
            }
            else {
                return true;
            }
        }
    }
    /// <summary>
    /// Stores today's date so CheckAutoAppear returns false for the rest of the day. Dates are
    /// compared as culture-formatted short date strings.
    /// </summary>
    public static void CheckAutoAppearOpen()
    {
        DateTime dt = DateTime.Now;
        string day = dt.ToShortDateString();
        PlayerPrefs.SetString(strLocalLastTime, day);
    }
    
}
