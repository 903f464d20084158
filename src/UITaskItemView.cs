/*
 * One row of the task list. InitView fills labels and button sprites from a mission and its
 * TaskInfo. A click either sends a reward claim or hands the TaskInfo to the go-to callback,
 * depending on status. A two-second lock, released in Update, drops repeat clicks, and the claim
 * reply calls the row callback, which the list uses to reload.
 */
using UnityEngine;
using System;

public class UITaskItemView : MonoBehaviour
{
    /// <summary>
    /// 防止短时间内连续点击
    /// </summary>
    private bool isClickLocked = false;

    /// <summary>
    /// 短时间内连续点击 冷却时间
    /// </summary>
    private float btnCoolDownTime = 2.0f;

    /// <summary>
    /// 短时间内连续点击 当前时间
    /// </summary>
    private float btnCurTime = 0.0f;

    /// <summary>
    /// 数据
    /// </summary>
    private UITaskModel model;

    /// <summary>
    /// 消息返回
    /// </summary>
    private Action<SingleMission> back;
    /// <summary>
    /// Receives the row's TaskInfo when an unfinished task is clicked; the list passes its go-to
    /// handler here.
    /// </summary>
    private Action<TaskInfo> taskInfoBack;

    SingleMission mission;
    TaskInfo info;

    /// <summary>
    /// 显示图标
    /// </summary>
    public UISprite spIcon;
    public UISprite spFrame;
    public UISprite spTitleFrame;


    /// <summary>
    /// 标题
    /// </summary>
    public UILabel lbTitle;

    /// <summary>
    /// 内容
    /// </summary>
    public UILabel lbContent;

    /// <summary>
    /// 奖励
    /// </summary>
    public UILabel lbReward;

    /// <summary>
    /// 当前
    /// </summary>
    public UILabel lbCur;

    /// <summary>
    /// 最大
    /// </summary>
    public UILabel lbMax;

    /// <summary>
    /// 按钮状态
    /// </summary>
    public UISprite spBtnState;

    /// <summary>
    /// 按钮背景
    /// </summary>
    public UISprite spBtnBg;

    /// <summary>
    /// 按钮内容
    /// </summary>
    public UISprite spBtnContent;

	void Start ()
	{
	
	}

	void Update () 
    {
        // The timer runs only while locked and resets to 0 on release; at 60 frames per second
        // that is about 120 frames.
        if (isClickLocked)
        {
            if (btnCurTime < btnCoolDownTime)
            {
                btnCurTime += Time.deltaTime;
                if (btnCurTime >= btnCoolDownTime)
                {
                    btnCurTime = 0.0f;
                    isClickLocked = false;
                }
            }
        }
	}

    /// <summary>
    /// 初始化
    /// </summary>
    public bool InitView(SingleMission mission, Action<SingleMission> back, Action<TaskInfo> taskInfoBack)
    {
        this.mission = mission;

        this.back = back;

        this.taskInfoBack = taskInfoBack;

        // The fields are stored before this lookup, so a row that returns false still keeps the
        // new mission and callbacks.
        info = TaskInfo.getTaskInfoByID(mission.defineId.ToString());

        if (info == null)
        {
            Debug.Log("TaskInfo is  null   break");

            return false;
        }
        lbCur.text = mission.now.ToString();
        // For example, now 3 and goal 10 read "3" and "/10".
        lbMax.text = "/" + mission.goal;

        lbReward.text = " 金币 : " + mission.gold;

        lbTitle.text = info.taskName;

        lbContent.text = info.taskInfo;

        if (mission.status == (int)TaskState.notFinish)
        {
            spBtnState.spriteName = "btn_go";
            //完成任务
        }
        else if (mission.status == (int)TaskState.Finish)
        {
            spBtnState.spriteName = "btn_get";
            //领取
        }
        else
        {
            spBtnState.spriteName = "btn_received";
            //已领取
        }

        // Finish shows the frame with a red get button, and HaveRewards a grey received button.
        // Anything else, including notFinish, gets a warn icon and a go button.
        if (mission.status == (int)TaskState.Finish)
        {
            spFrame.gameObject.SetActive(true);
            spIcon.spriteName = "achieve";
            spBtnBg.spriteName = "btn_red58x67";
            spBtnContent.spriteName = "btn_get";
        }
        else if (mission.status == (int)TaskState.HaveRewards)
        {
            spFrame.gameObject.SetActive(false);
            spFrame.spriteName = "frame_1";
            spIcon.spriteName = "achieve";
            spBtnBg.spriteName = "btn_grey58x67";
            spBtnContent.spriteName = "btn_geted";
        }
        else
        {
            spFrame.gameObject.SetActive(false);
            spIcon.spriteName = "warn";
            spBtnBg.spriteName = "btn_04";
            spBtnContent.spriteName = "btn_go";
        }
        return true;
    }

    /// <summary>
    /// 前去完成
    /// </summary>
    void EventGoToFinsihTask()
    {
        taskInfoBack(info);
    }

    /// <summary>
    /// 领取奖励
    /// </summary>
    void EventGetReward()
    {
        ReqMission req = new ReqMission();
        // Claims the gold for this mission by its defineId; the reply arrives in ReceiveAwardBack.
        req.ReceiveAward(ReceiveAwardBack, mission.defineId);
    }

    private void ReceiveAwardBack(bool isSussce, int gold)
    {
        Debug.Log("isSussce--" + isSussce + "=====" + gold);

        if (isSussce)
        {
            // On success back runs here, and ShowBack, handed to the message, calls it again; on
            // failure nothing changes.
            back(mission);
            GlobalManager.instance.messageController.Show("领取奖励成功：" + gold + "金币", ShowBack);
        }
        else
        {
            return;
        }
    }

    /// <summary>
    /// 领取回调
    /// </summary>
    private void ShowBack()
    {
        back(mission);
    }

    /// <summary>
    /// 点击
    /// </summary>
    void ClickGift()
    {
        // The lock is taken before the status check, so a click on a rewarded row also starts the
        // cooldown even though nothing else happens.
        if (isClickLocked) return;
        isClickLocked = true;

        if (mission.status == (int)TaskState.Finish)
        {
            EventGetReward();
        }
        else if (mission.status == (int)TaskState.notFinish)
        {
            EventGoToFinsihTask();
        }

    }

}
