/*
 * Shows the opponent list. InitView requests the PvP config if it is missing. It then asks the
 * server for opponents on first use or when Global.isRefreshOpponentList is set; otherwise it
 * redraws from the cached Global.CURR_RANKING. The server reply goes through
 * ListController.GetList, which sets isGet, and Update then calls FillData with isRefresh true.
 * FillData rebuilds the grid with staggered flip and fade tweens and hooks onto a TimerCountDown
 * kept on the UIManager object. Fresh data gets a new countdown; cached data reuses the running
 * one. While the countdown runs, the change button is greyed out, and OnOver restores it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ListView : MonoBehaviour 
{
    public GameObject grid;
    public GameObject listItem;
    public ListController listController = null;
    public UIButton change;
    public UILabel time;
    public bool isGet = false;
    public ListMask mask;
    public UILabel labRank;
    public UISprite spriteChangeBtnBg;

    private string lightName = "btn_04";
    private string darkName = "btn_05_grey";
    public int totalTime = 120;
    /// <summary>
    /// Length of each item's flip. Half of it is the delay step between items.
    /// </summary>
    public float coinTime = 0.5f;
    ReqPVP reqPvP=new ReqPVP();
    TimerCountDown timer;

    public void InitView()
    {
        UIManager.instance.CreateTopMoudle(this.gameObject);

        if (Global.pvpConfig == null)
        {            
            reqPvP.QueryPvpConfig(GetPvpConfig);
        }
        if (Global.CURR_RANKING == null||Global.isRefreshOpponentList)
        {
            // The flag is cleared before requesting, so the next open uses the cache unless
            // something sets it again.
            Global.isRefreshOpponentList = false;
            reqPvP.ShowPlayer(listController.GetList);
        }
        else
        {
            // false keeps the running countdown instead of restarting it from the server time.
            FillData(Global.CURR_RANKING.rankList,false);
        }
        listController.GetDate();
    }
    public void GetPvpConfig(PvpConfig pvpConfig)
    {
        Global.pvpConfig = pvpConfig;

    }
    public void Change()
    {
        reqPvP.ShowPlayer(listController.GetList);
    }
    public void OnChange(TimeSpan tsp, int totalTimeSec)
    {
        // TimeSpan.ToString gives "hh:mm:ss", and Substring(3) drops the hours: 00:01:45 shows as
        // "01:45".
        time.text = tsp.ToString().Substring(3);
        // Saves the remaining seconds so a reopened view starts its label from the current value.
        Global.CURR_RANKING.currTime = (int)tsp.TotalSeconds;
    }

    public void OnOver()
    {
        // The countdown lives on the UIManager object so it outlives this view; the handlers are
        // removed here or in OnDestroy so a destroyed view is not called.
        TimerCountDown timer = UIManager.instance.gameObject.GetComponent<TimerCountDown>();
        timer.OnChange -= OnChange;
        timer.OnOver -= OnOver;
        Destroy(timer);
        // The label and button are only touched while the time label still exists.
        if (time != null)
        {
            time.gameObject.SetActive(false);
            change.isEnabled = true;
            spriteChangeBtnBg.spriteName = lightName;
        }
    }

    void Update()
    {
        if (isGet)
        {
            // Reached after GetList; true restarts the countdown from the new ranking's time.
            FillData(Global.CURR_RANKING.rankList,true);
            isGet = false;
        }
    }
    public void FillData(List<OppPlayer> list,bool isRefresh)
    {
        labRank.text= Global.CURR_RANKING.currRank.ToString();
        // Destroy only takes effect at the end of the frame. DetachChildren removes the old items
        // from the grid now, so Reposition below lays out only the new ones.
        foreach (Transform tr in grid.transform)
        {
            Destroy(tr.gameObject);
        }
        Debug.Log(grid.transform.childCount);
        grid.transform.DetachChildren();
        int num = 0;
        foreach (OppPlayer opp in list)
        {
            // Stops once five items are made if the list has more than four entries. An 8-entry
            // list shows entries 0..4, and a 4-entry list shows all four.
            if (list.Count > 4 && num > 4)
            {
                break;
            }
            GameObject tmp = NGUITools.AddChild(grid, listItem);
            tmp.transform.localPosition = Vector3.zero;
            ListItemView view = tmp.GetComponent<ListItemView>();
            view.InitView(opp);
            view.mask = mask;
            view.listController = listController;
            view.coin.gameObject.SetActive(false);
            // Items start invisible; the alpha tween below fades each one in.
            tmp.GetComponent<UISprite>().alpha = 0f;

            TweenRotation rotate = tmp.AddComponent<TweenRotation>();
            rotate.from = new Vector3(720f, 0, 0);
            rotate.to = Vector3.zero;
            // Item n waits n * coinTime / 2: with coinTime 0.5 the delays are 0, 0.25, 0.5 and so
            // on.
            rotate.delay = num * (coinTime / 2);
            rotate.duration = coinTime;
            rotate.onFinished.Add(new EventDelegate(
                delegate()
                {
                    // The coin icon appears only after that item's flip ends.
                    view.coin.gameObject.SetActive(true);
                }
                ));
            TweenAlpha alpha = tmp.AddComponent<TweenAlpha>();
            alpha.from = 0f;
            alpha.to = 1f;
            alpha.delay = num * (coinTime / 2);
            alpha.duration = 0.2f;
            num++;
        }
        grid.GetComponent<UIGrid>().Reposition();
        if (isRefresh)
        {
            // Any previous countdown is removed and a new one starts from CURR_RANKING.time.
            timer = UIManager.instance.gameObject.GetComponent<TimerCountDown>();
            Destroy(timer);
            timer = UIManager.instance.gameObject.AddComponent<TimerCountDown>();
            timer.totalSeconds = Global.CURR_RANKING.time;
        }
        else
        {
            // Null when no countdown is running, for example after OnOver destroyed it; the block
            // below is then skipped.
            timer = UIManager.instance.gameObject.GetComponent<TimerCountDown>();
        }
        if (timer != null)
        {
            timer.OnChange += OnChange;
            timer.OnOver += OnOver;
            // Shows the last recorded remaining time until the countdown's first OnChange.
            time.text = new TimeSpan(0, 0, Global.CURR_RANKING.currTime).ToString().Substring(3);
            time.gameObject.SetActive(true);
            // The change button stays disabled until OnOver runs.
            change.isEnabled = false;
            spriteChangeBtnBg.spriteName = darkName;
        }
    }
    void OnDestroy()
    {
        if (timer != null)
        {
            // Needed because the timer lives on the UIManager object and can outlive this view.
            timer.OnChange -= OnChange;
            timer.OnOver -= OnOver;
        }
    }
    public void Back()
    {
        listController.DoMoveBack();
        Destroy(this.gameObject);
    }
    public void Record()
    {
        FightingRecordController movie = new FightingRecordController();
    }
}
