/*
 * Shows the task panel for UITaskController. StartQuery sends a mission query, and the reply is
 * stored and handed to the controller's callback on the next Update. The controller then calls
 * LoadBonus, LoadMissionList and LoadProgress, while row clicks and the gift and back buttons
 * forward to the controller.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UITaskView : BaseView
{
    /// <summary>
    /// 重置时间
    /// </summary>
    public UILabel lbResetTime;

    /// <summary>
    /// 任务完成进度
    /// </summary>
    public UILabel lbProgress;

    /// <summary>
    /// 网格
    /// </summary>
    public UIGrid grid;

    bool isQueryBack;
    Mission mission;
    Action<Mission> back;
    /// <summary>
    /// 队列数据项
    /// </summary>
    public List<UITaskItemView> itemViews;

    /// <summary>
    /// 礼物 图片
    /// </summary>
    public UISprite spGift;

    /// <summary>
    /// 礼物准备 点击领取
    /// </summary>
    public GameObject goGiftReady;

    public UIProgressBar progress;

	void Start ()
	{
	
	}

	void Update ()
	{

        // Delivery runs from Update, so the controller callback fires once on a later frame, and
        // then the flag clears.
        if (isQueryBack)
        {
            back(mission);
            isQueryBack = false;
        }
	}

    /// <summary>
    /// 开始查询
    /// </summary>
    /// <param name="back"></param>
    public void StartQuery(Action<Mission> back)
    {
        this.back = back;
        ReqMission req = new ReqMission();
        req.Query(QueryBack);
    }

    void QueryBack(Mission mission)
    {
        this.mission = mission;
        isQueryBack = true;
    }

    /// <summary>
    /// 初始化界面
    /// </summary>
    public override void InitView()
    {
    }

    /// <summary>
    /// 加载宝箱
    /// </summary>
    /// <param name="bonus"></param>
    public void LoadBonus(int bonus)
    {
        // A bonus of 0 gives gift_big_2 with no collider and the ready marker hidden. A bonus of 1
        // gives gift_big with the collider on so it can be clicked, and 2 gives gift_big with
        // goGiftReady shown. Any other value gives gift_big, collider off, marker hidden.
        if (bonus == 0)
        {
            spGift.spriteName = "gift_big_2";
        }
        else
        {
            spGift.spriteName = "gift_big";
        }

        if (bonus == 1)
        {
            spGift.transform.parent.GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            spGift.transform.parent.GetComponent<BoxCollider>().enabled = false;
        }


        if (bonus == 2)
        {
            goGiftReady.SetActive(true);
        }
        else
        {
            goGiftReady.SetActive(false);
        }
    }

    public void LoadProgress(int cur, int max, string nextTime)
    {
        lbResetTime.text = nextTime;
        lbProgress.text = cur + " / " + max;
        // For example, cur 3 and max 6 give "3 / 6" and a bar value of 0.5.
        progress.value = (float)cur / (float)max;
    }

    /// <summary>
    /// Rows are built once; later loads fill itemViews in order with the missions that have a
    /// TaskInfo, as many as the rows built.
    /// </summary>
    public void LoadMissionList(List<SingleMission> list)
    {
        //之前没创建 先创建
        if (itemViews == null)
        {
            // A null list, and equally an empty one, falls through to build rows; a non-empty one
            // is refreshed in place.
            itemViews = new List<UITaskItemView>();
        }
        else if (itemViews.Count > 0)
        {
            //刷新数据
            int row = 0;
            for (int i = 0; i < list.Count && row < itemViews.Count; i++)
            {
                // When a row's InitView returns false, row stays unchanged, so the next mission
                // reuses that row. With missions A, B, C and B lacking a TaskInfo, the rows get A
                // and C.
                if (itemViews[row].InitView(list[i], ItemClickBack, EventGoToFinsihTask)) row++;
            }
            return;
        }

        foreach (SingleMission mission in list)
        {
            GameObject itemObj =
                NGUITools.AddChild(grid.gameObject, Resources.Load("PrefabLight/Moudle/Task/Prefab_UITaskItemHD") as GameObject);
            UITaskItemView item = itemObj.GetComponent<UITaskItemView>();
            bool isShow = item.InitView(mission, ItemClickBack, EventGoToFinsihTask);

            Debug.Log("---" + mission.defineId);
            Debug.Log("---" + mission.status);
            // A mission without a TaskInfo is still instantiated under the grid but is not tracked
            // in itemViews.
            if (!isShow) continue;
            itemViews.Add(item);
            itemObj.transform.parent = grid.transform;
        }

        grid.Reposition();
    }

    private void ItemClickBack(SingleMission mission)
    {
        // Any claim result re-runs the whole query through the controller.
        _controller.LoadData();
    }

    /// <summary>
    /// 点击进入 去完成
    /// </summary>
    /// <param name="info"></param>
    void EventGoToFinsihTask(TaskInfo info)
    {
        _controller.EventGoToFinsihTask(info);
    }

    void ClickGift()
    {
        _controller.EventClickGift();
    }

    /// <summary>
    /// 点击返回
    /// </summary>
    void ClickBack()
    {
        controller.DoMoveBack();
    }

    public UITaskController _controller
    {
        get { return controller as UITaskController; }
    }
}
