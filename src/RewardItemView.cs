/*
 * Shows one reward chest slot. A click asks the owning WinTaskRewardView to claim, and the reply
 * fills the slot through InitData. InitData plays the "open" Spine animation, and that animation's
 * end event runs the callback.
 */
using UnityEngine;
using System;
using Spine;

public class RewardItemView : MonoBehaviour
{
    public WinTaskRewardView winView;

    /// <summary>
    /// 数据
    /// </summary>
    private RewardItemModel model;

    /// <summary>
    /// 显示文本
    /// </summary>
    public UILabel lbText;

    /// <summary>
    /// 显示内容
    /// </summary>
    public UILabel lbcontent;

    /// <summary>
    /// 钻石金币精力
    /// </summary>
    public UISprite spMoney;

    /// <summary>
    /// 技能 和具
    /// </summary>
    public UISprite spSkill;

    /// <summary>
    /// 按钮师傅确定
    /// </summary>
    public GameObject goBtnGift;
    /// <summary>
    /// 奖励完回调
    /// </summary>
    private Action back;

    /// <summary>
    /// 物品类型
    /// </summary>
    private int type;

    /// <summary>
    /// 开箱的类型
    /// </summary>
    private bool isSelect;

    private bool isShowContent;

    /// <summary>
    /// 动画播放的类
    /// </summary>
    public SkeletonAnimation skAnima;

    public GameObject goContent;

	void Start ()
	{
	
	}

	void Update ()
	{
	
	}

    public void InitData(MailAward award, bool isSelect, Action back)
    {
        this.isSelect = isSelect;
        this.back = back;

        goContent.SetActive(true);
        lbText.gameObject.SetActive(false);
        lbcontent.gameObject.SetActive(true);

        // Gem, coin and heart share spMoney with a fixed sprite name. Any other type is treated as
        // an item and gets its icon from NewUIEmailItem.Show by itemId.
        if (award.type == (int)moneyType.Gem)
        {
            spMoney.gameObject.SetActive(true);
            spSkill.gameObject.SetActive(false);
            spMoney.spriteName = "gem";
        }
        else if (award.type == (int)moneyType.Coin)
        {
            spMoney.gameObject.SetActive(true);
            spSkill.gameObject.SetActive(false);
            spMoney.spriteName = "coin";
        }
        else if (award.type == (int)moneyType.Heart)
        {
            spMoney.gameObject.SetActive(true);
            spSkill.gameObject.SetActive(false);
            spMoney.spriteName = "heart";
        }
        else
        {
            spMoney.gameObject.SetActive(false);
            spSkill.gameObject.SetActive(true);
            spSkill.spriteName = NewUIEmailItem.Show(award.itemId);
        }
        type = award.type;
        // For example, a num of 50 shows as "x50".
        lbcontent.text = "x" + award.num.ToString();

        ChangeAnimation("open", false, 1.0f);
    }

    public void InitView()
    {
        skAnima.state.Event += OnAnimationEvent;
    }

    private void ClickRewardItem()
    {
        Debug.Log(2222222);
        // The gift button is hidden right after the claim request, whether or not StartAward goes
        // on to send it.
        winView.StartAward(this);
        goBtnGift.SetActive(false);
    }
    
    /// <summary>
    /// 开箱动画完成 这时候开始给奖励吧
    /// </summary>
    void animationFinish()
    {
        skAnima.gameObject.SetActive(false);
        Debug.Log("开箱动画完成  开始执行物品脚本");
        // Only a slot initialised with isSelect true invokes its callback; the skeleton is hidden
        // either way.
        if (!isSelect) return;
        back();
    }

    private void EffectBack()
    {
        Debug.Log(" 执行物品脚本 结束");
        winView.winClose();
    }
    
    public virtual void OnAnimationEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        // Matching relies on the ToString text of the Spine state and event being exactly "open"
        // and "end".
        if (state.ToString() == "open" && e.ToString() == "end")
        {
            animationFinish();
        }
    }

    public void ChangeAnimation(string animationName, bool loop = false, float timeScale = 1)
    {
        // Removing the handler before Reset and adding it after keeps it from being attached
        // twice, and ties it to the state in place after Reset.
        skAnima.state.Event -= OnAnimationEvent;
        skAnima.AnimationName = animationName;
        skAnima.timeScale = timeScale;
        skAnima.loop = loop;
        skAnima.Reset();
        skAnima.state.Event += OnAnimationEvent;
    }
}
