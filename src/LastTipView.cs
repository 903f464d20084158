/*
 * Shows a purchase prompt for an extra-steps, extra-time or revive item, and takes its price from
 * the mall list according to how many times the prompt has opened. The static buyNum counts
 * openings across instances, up to 5. Reset, a failed buy, or closing with a callback set clears
 * it. BuyClick sends the purchase request. IsBuy then shows a one-second result mask, reports the
 * result to buySuccess and destroys the panel.
 */
using System;
using System.Linq;
using UnityEngine;

public class LastTipView : BaseView
{
    public UILabel labMaxGem;
    public UILabel labTaskGem;
    public SkeletonAnimation ska;
    public Action<bool> buySuccess;
    public ShopMask mask;
    public LastTipType lastTipType;
    /// <summary>
    /// Shared by all instances. For example, the third opening since the last reset looks for the
    /// mall row whose num is 3.
    /// </summary>
    private static int buyNum = 0;
    public UIButton addBtn;
    private Mall mall = null;

    public void InitView()
    {
        labMaxGem.text = Global.USER_DATA.diamond.ToString();
        switch (lastTipType)
        {
            case LastTipType.AddStep: ChangeAnimation("5step", true); break;
            case LastTipType.AddTime: ChangeAnimation("20s", true); break;
            case LastTipType.Relive: ChangeAnimation("recover", true); break;
            default: break;
        }

        if (Global.mallSellInfo.Count > 0)
        {
            buyNum += 1;
            if (buyNum > 5)
                buyNum = 5;
            // The row must have buyType 5, a goodsId equal to the enum's integer value and a num
            // equal to buyNum. If no row matches, mall stays null, labTaskGem keeps its old text,
            // and BuyClick reports failure without sending a request.
            mall = Global.mallSellInfo.Where(a => a.buyType == 5 && a.goodsId == (int)lastTipType&&a.num==buyNum).FirstOrDefault();
            if (mall != null)
            {
                labTaskGem.text = mall.cost.ToString();
            }
        }
       
    }

    public static void Reset()
    {
        buyNum = 0;
    }

    public static LastTipView Create(LastTipType type)
    {
        GameObject uiRoot = GameObject.Find("UI Root");
        if (uiRoot == null)
        {
            Debug.Log("没有找到uiRoot!");
            return null;
        }

        // The cast depends on con.view having been set to a LastTipView by
        // LastTipController.DoInit.
        BaseController con = UIManager.instance.NextMoudleForNewWin(new LastTipController(type));
        BaseView win = con.view;
        return (LastTipView)win;
    }

    public void ChangeAnimation(string animationName, bool loop = false, float timeScale = 1)
    {
        ska.AnimationName = animationName;
        ska.timeScale = timeScale;
        ska.loop = loop;
        ska.Reset();
    }
    public void BuyClick()
    {
        addBtn.isEnabled = false;
        // Disables the button for one second so repeated taps can't send duplicate purchase
        // requests.
        TimeDelay timeDelay= addBtn.gameObject.AddComponent<TimeDelay>();
        timeDelay.delaySeconds = 1;
        timeDelay.OnTimeUpEvent+=g => { addBtn.isEnabled = true; };

        if (mall != null)
        {
            ReqMall rm = new ReqMall();
            rm.Buy(IsBuy, mall.mallId, 1);
        }
        else
        {
            IsBuy(false);
        }
    }
    void IsBuy(bool v)
    {
        if (!v)
        {
            // A failure resets the count, so the next prompt starts again at price tier 1.
            buyNum = 0;
        }
        mask.Info = v ? "购买成功！" : "购买失败！";
        ((IMask)mask).Show();
        TimerCountDown tc = mask.gameObject.AddComponent<TimerCountDown>();
        tc.totalSeconds = 1;
        tc.OnOver += () =>
        {
            if (buySuccess != null)
            {
                buySuccess(v);
            }
            ((IMask)mask).Hide();
            // The panel is destroyed only after the callback has run, inside the one-second timer.
            Destroy(gameObject);
        };
    }
    public void Close()
    {
        if (buySuccess != null)
        {
            buySuccess(false);
            // buyNum is cleared only when a callback is set, so closing without one keeps the
            // current price tier.
            buyNum = 0;
        }
        Destroy(gameObject);
    }
}
