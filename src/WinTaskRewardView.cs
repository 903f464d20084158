/*
 * Reward window with several chest slots. A slot click reaches StartAward, which sends one bonus
 * claim, and the reply fills that slot. The slot's open animation ends in OpenItemBack, which
 * shows the back button. Closing destroys the panel and calls winBack, which the task controller
 * uses to reload.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class WinTaskRewardView : BaseView
{
    public RewardItemView[] items;
    public GameObject goBtnBack;

    private bool isAwarding = false;

    private bool alreadyAward;

    public Action winBack;
    void Start ()
	{
	}

	void Update () {
	
	}

    /// <summary>
    /// 初始化界面
    /// </summary>
    public override void InitView()
    {
        foreach (RewardItemView item in items)
        {
            item.winView = this;
            item.InitView();
        }
    }

    /// <summary>
    /// 点击领取
    /// </summary>
    /// <param name="item"></param>
    public void StartAward(RewardItemView item)
    {
        // isAwarding blocks clicks while a reply is pending and alreadyAward blocks them after it,
        // so only one slot per window is ever claimed.
        if (isAwarding) return;
        if (alreadyAward) return;
        isAwarding = true;
        this.item = item;
        ReqMission req = new ReqMission();
        req.ReceiveBonus(ReceiveBonusBack);
    }

    MailAward main;

    List<MailAward> list;
    public void ReceiveBonusBack(MailAward main, List<MailAward> list)
    {
        alreadyAward = true;
        isAwarding = false;
        Debug.Log("ReceiveBonusBack");
        // Passing true makes the slot run OpenItemBack when its animation ends.
        item.InitData(main, true, OpenItemBack);

        this.main = main;
        this.list = list;
    }

    private RewardItemView item;

    private int otherIndex;

    /// <summary>
    /// 开箱完成回调
    /// </summary>
    void OpenItemBack()
    {
        goBtnBack.SetActive(true);
    }

    public MailAward getMailAward(List<MailAward> list, int index)
    {
        // Returns null rather than indexing past the end, for example index 3 on a list of 3.
        if (index >= list.Count)
        {
            Debug.Log("index >= list.Count");
            return null;
        }

        MailAward award = list[index];
        return award;
    }


    List<RewardItemModel> getTestData()
    {
        List<RewardItemModel> models = new List<RewardItemModel>();
        for (int i = 0; i < 3; i++)
        {
            RewardItemModel model = new RewardItemModel();
            model.name = "model :"+i;

            models.Add(model);
        }

        return models;
    }

    /// <summary>
    /// 关闭窗口  回调通知
    /// </summary>
    public void winClose()
    {
        // Destroy takes effect at the end of the frame, so winBack still runs after it.
        Destroy(gameObject);
        winBack();
    }

    /// <summary>
    /// 确定按钮
    /// </summary>
    void ClickOK()
    {
        Debug.Log(2222222 + "ClickOK");
        Destroy(gameObject);
        // Skips winBack while a claim waits for its reply.
        if (!isAwarding)
        {
            winBack();
        }
    }

    /// <summary>
    /// 点击返回
    /// </summary>
    void ClickBack()
    {
        if (!isAwarding)
        {
            winClose();
        }
    }
}
