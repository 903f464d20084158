/*
 * Drives the task panel. DoInit shows the view, then LoadData asks it to query missions. QueryBack
 * orders the returned missions, fills the bonus chest, rows and progress, and sets
 * Global.isNewMission. Row buttons come back here to jump to a PVE or PVP screen, and a claimable
 * chest opens WinTaskRewardController, whose close reloads the list through WinBack.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UITaskController : BaseController
{

    /// <summary>
    /// 时间
    /// </summary>
    public string resetTime;

    /// <summary>
    /// 数据
    /// </summary>
    public List<UITaskModel> models;

    private UIRoleModel roleModel;

    Mission curMission;
    public override void DoInit()
    {
        // InitView must come first because LoadData works through _view, which InitView assigns.
        InitView();
        InitData();
    }

    public void SetRoleModel(UIRoleModel model)
    {
        roleModel = model;
    }

    public void InitView()
    {
        GameObject panel = UIManager.instance.ShowPanel("Task/Prefab_UITask", "001");

        view = panel.GetComponent<UITaskView>();
        view.controller = this;
        view.InitView();
        UIManager.instance.CreateTopMoudle(panel);
    }

    public void InitData()
    {
        LoadData();
    }

    /// <summary>
    /// 排序
    /// </summary>
    /// <param name="missions"></param>
    /// <returns></returns>
    List<SingleMission> getMissByOrder(List<SingleMission> missions)
    {
        // Returns claimable missions first, then unfinished, then already rewarded, each group in
        // input order; missions with any other status are left out. For example, statuses
        // [notFinish, HaveRewards, Finish] come back as [Finish, notFinish, HaveRewards].
        List<SingleMission> mList = new List<SingleMission>();

        foreach (SingleMission singleMission in missions)
        {
            if (singleMission.status == (int)TaskState.Finish)
            {
                //可以领取
                mList.Add(singleMission);
            }
        }


        foreach (SingleMission singleMission in missions)
        {
            if (singleMission.status == (int)TaskState.notFinish)
            {
                mList.Add(singleMission);
            }
        }

        foreach (SingleMission singleMission in missions)
        {
            if (singleMission.status == (int)TaskState.HaveRewards)
            {
                mList.Add(singleMission);
            }
        }

        return mList;
    }

    private void QueryBack(Mission mission)
    {
        curMission = mission;
        List<SingleMission> listMissions = getMissByOrder(mission.missionList);

        //加载宝箱
        _view.LoadBonus(mission.bonus);

        //加载数据
        _view.LoadMissionList(listMissions);

        //求出当前 与 总共
        int cur = 0;
        int max = listMissions.Count;
        foreach (SingleMission singleMission in listMissions)
        {
            // Both finished and rewarded missions count as done; for three Finish, two notFinish
            // and one HaveRewards, cur is 4 and max is 6.
            if (singleMission.status == (int)TaskState.Finish || singleMission.status == (int)TaskState.HaveRewards)
            {
                cur++;
            }

            if (singleMission.status == (int)TaskState.Finish)
            {
                Global.isNewMission = true;
            }
        }

        //求出重置时间
        DateTime dt = DateTime.Now.AddDays(1);
        // Gives the time left until the next local midnight as hours and minutes. At 22:30 this is
        // "01:30"; at exactly 00:00 the span is a full day, whose Hours part is 0, giving "00:00".
        DateTime midnight = new DateTime(dt.Year, dt.Month, dt.Day, 0, 0, 0);
        TimeSpan ts = midnight - DateTime.Now;

        string nextTime = ts.Hours.ToString("00") + ":" + ts.Minutes.ToString("00");

        _view.LoadProgress(cur, max, nextTime);

        // This overwrites the flag set in the loop above, so its final value comes from
        // CheckNewMission.
        Global.isNewMission = CheckNewMission(mission);
    }

    private bool CheckNewMission(Mission mission)
    {
        bool isNew = false;

        // A bonus of 1 is the state in which EventClickGift opens the reward window, so it counts
        // as new, as does any mission in Finish.
        if (mission.bonus == 1)
        {
            isNew = true;
        }

        foreach (SingleMission singleMission in mission.missionList)
        {
            if (singleMission.status == (int)TaskState.Finish)
            {
                isNew = true;
            }
        }

        return isNew;
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    public void LoadData()
    {
        Debug.Log("-------------");

        _view.gameObject.SetActive(true);
        _view.StartQuery(QueryBack);
    }

    /// <summary>
    /// 领取完红包  刷新数据
    /// </summary>
    public void WinBack()
    {
        // Reloads missions so the chest and rows refresh, and turns off any Animation component on
        // the view.
        LoadData();

        Animation animation = _view.gameObject.GetComponent<Animation>();

        if (animation != null)
        {
            animation.enabled = false;
        }
    }
    /// <summary>
    /// 模拟数据
    /// </summary>
    /// <returns></returns>
    List<UITaskModel> getTestModels()
    {
        List<UITaskModel> models = new List<UITaskModel>();
        for (int i = 0; i < 6; i++)
        {
            UITaskModel model = new UITaskModel();
            model.name = "name" + i;
            model.cur = i;
            model.max = 6;
            model.content = " content " + i;
            model.reward = 500 + i;

            models.Add(model);
        }

        return models;
    }


    /// <summary>
    /// 前去完成
    /// </summary>
    /// <param name="info"></param>
    public void EventGoToFinsihTask(TaskInfo info)
    {
        // SetRoleModel must be called first, since roleModel is read here. Any link other than "1"
        // leads to the PVP list and so requires the player level to reach Global.PVP_LEVEL.
        if (roleModel.isLock)
        {
            GlobalManager.instance.messageController.Show("角色未解锁");
            return;
        }

        //竞技场必须大于10级
        if (info.taskLink != "1" && Global.USER_DATA.level < Global.PVP_LEVEL)
        {
            GlobalManager.instance.messageController.Show("角色当前等级未满10级,无法进入竞技场");
            return;
        }

        if (info.taskLink == "1")
        {
            Global.Stage_Type = Global.Stage_TypePVE;

            UIManager.instance.GoMoudle(new SectionController());
        }
        else
        {
            Global.Stage_Type = Global.Stage_TypePVP;

            UIManager.instance.GoMoudle(new ListController());
        }
    }

    /// <summary>
    /// 领取奖励
    /// </summary>
    public void EventClickGift()
    {
        if (curMission == null) return;

        // Only a bonus of 1 opens the reward window; 0 and any other value only log.
        if (curMission.bonus == 0)
        {
            Debug.Log("curMission.bonus == 0");
        }
        else if (curMission.bonus == 1)
        {
            new WinTaskRewardController(WinBack);
        }
        else
        {
            Debug.Log("curMission.bonus == 000");
            return;
        }
    }
     
    public UITaskView _view
    {
        get { return view as UITaskView; }
    }
}
