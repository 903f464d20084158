/*
 * Lists purchasable gift packs and drives a purchase from order creation to closing the panel.
 * InitData asks the server for packs, and queryBack creates one item card per Mall, each wired to
 * BuyGiftEvent. A purchase creates an order, then either finishes it directly in the Windows
 * editor or hands the token to the Android activity, and waits for the order-success push.
 * Success, or the global pay-back event subscribed in InitView, hides the mask and closes the
 * panel; OnDestroy removes that subscription.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One parsed reward entry from a gift pack's content string.
/// </summary>
public class MaillContentModel
{
    //0
    public string type;
    //8049
    public string skillid;
    //1
    public int num;
}


public class ExcitingActivitiesView : BaseView 
{
    public UIGrid grid;
    public ShopMask shopMask;

    private PushDefault pushDefault;
    private OrderInfo orderInfo;

    public override void InitView() 
    {
        GlobalManager.instance.eventController.PushPayBackEvent += PayBackEvent;
    }

    public void InitData() 
    {
        ReqOrder r = new ReqOrder();
        r.QueryGift(queryBack);
    }

    public void queryBack(List<Mall> list) 
    {
        GameObject itemPrefab = Resources.Load("PrefabLight/Moudle/ExcitingActivities/Prefab_ExcitingActivitiesItem") as GameObject;
        foreach (Mall m in list )
        {   
            GameObject tempObj = NGUITools.AddChild(grid.gameObject, itemPrefab);
            ExcitingActivitiesItemView tempView = tempObj.GetComponent<ExcitingActivitiesItemView>();
            tempView.InitView(m,BuyGiftEvent);

        }

        grid.Reposition();
    }

    /// <summary>
    /// 购买礼包
    /// </summary>
    private void BuyGiftEvent(Mall mall) {
        // Shows a blocking mask with a waiting message before the order request goes out. GetOrder
        // later updates the message on that same mask.
        IMask mask = this.shopMask;
        shopMask.Info = "等待生成订单...";
        mask.Show();

        ReqOrder r = new ReqOrder();

        r.CreateOrder(GetOrder, 1, mall.mallId, "imei");
    }

    /// <summary>
    /// 订单
    /// </summary>
    /// <param name="orderInfo"></param>
    private void GetOrder(OrderInfo orderInfo)
    {

        if (orderInfo != null)
        {
            shopMask.Info = "生成订单成功，正在充值...";

            // In the Windows editor the order is finished through the server check call. On
            // Android the token and content go to the current activity's doPay method. Other
            // platforms do neither.
            if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                ReqOrder r = new ReqOrder();
                r.FinishOrderCheck(NoUse, orderInfo.token);
            }
            else if (Application.platform == RuntimePlatform.Android) 
            {
                AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                currentActivity.Call("doPay", orderInfo.token, orderInfo.content);
            }

            // A new PushDefault is created for each order and OrderSuccess is registered with
            // true. OrderSuccess calls it again with false before starting the countdown.
            pushDefault = new PushDefault(this);
            pushDefault.PushOrderSuccess(OrderSuccess, true);
        }
        else
        {
            shopMask.Info = "生成订单失败!";
            // On failure the mask is left up in its OK state instead of being hidden.
            shopMask.IsShowOk = true;
        }
    }

    /// <summary>
    /// 编辑器下直接完成订单领取钻石
    /// </summary>
    /// <param name="b"></param>
    /// <param name="num"></param>
    private void NoUse(bool b,int num) {
        ShopItemView.CloseMask();
        GlobalManager.instance.messageController.Show("恭喜您成功充值 " + num + " 钻石");
        // Calls sendPushPayBackEvent on the same event controller whose PushPayBackEvent this view
        // listens to.
        GlobalManager.instance.eventController.sendPushPayBackEvent();
    }
    private void OrderSuccess(int i) {
        shopMask.Info = "充值成功!";
        pushDefault.PushOrderSuccess(OrderSuccess, false);
        AddCountDownTime();
    }

    /// <summary>
    /// Adds a one-second TimerCountDown so the success message stays visible before OnOver hides
    /// the mask and closes the panel.
    /// </summary>
    public void AddCountDownTime()
    {
        TimerCountDown countDown = gameObject.AddComponent<TimerCountDown>();
        countDown.totalSeconds = 1;
        countDown.OnOver += OnOver;
    }

    /// <summary>
    /// Shared end point for the countdown and the global pay-back event. The mask is hidden only
    /// when it is present.
    /// </summary>
    public void OnOver()
    {
        IMask mask = this.shopMask;
        if (mask != null)
        {
            mask.Hide();
        }
        ClickClose();
    }

    /// <summary>
    /// 充值成功通知
    /// </summary>
    private void PayBackEvent()
    {
        OnOver();
    }

    private void ClickClose() {
        controller.DoMoveBack();
    }

    void OnDestroy()
    {
        GlobalManager.instance.eventController.PushPayBackEvent -= PayBackEvent;
    }
}
