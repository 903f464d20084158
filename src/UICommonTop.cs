/*
 * Top bar that shows coins, diamonds, heart icons, experience, name, level and an energy
 * countdown. InitView subscribes to player-info events and plays the intro animation, and the
 * content stays hidden until the animation calls AfterShowAnimation. AfterShowAnimation fills in
 * the data and starts a MyInvokeRepeate that drives TimeChangeHeart. When the countdown reaches
 * zero, one energy is added locally, the view is refreshed, the countdown restarts from
 * engeryRecover and the server is notified. OnDestroy unsubscribes and clears the UIManager flag
 * for the top module.
 */
using UnityEngine;

public class UICommonTop : MonoBehaviour {

    #region 静态变量
    #endregion

    #region 序列化变量
    public UILabel lbCoin;//游戏币
    public UILabel lbDiamond;//钻石余额
    public UISprite[] spsHeard;//体力心
    public UIProgressBar proExp;  //经验条
    public UILabel lbName;     //个人姓名
    public UILabel lbTime;     //时间
    public UILabel lbLV;     //等级
    public UISprite spHead;     //头像
    #endregion

    #region 非序列化变量
    private float TotalTime = 10;//体力恢复倒记时
    public  GameObject content;//显示
    private bool isShowTime;
    public UICommonTopAnimation aniView;
    public UIGrid grid;
    MyInvokeRepeate repeater;
    #endregion

    #region 系统函数
    void Start()
    {
    }
    void Update()
    {
    }
    #endregion

    #region 非序列化公共函数
    public void InitView()
    {

        GlobalManager.instance.eventController.PushPlayerInfoEvent += UserDataChange;
        aniView.InitView(AfterShowAnimation);
        content.gameObject.SetActive(false);
    }
    void TimeChangeHeart()
    {
        // One call removes one second from the countdown.
        TotalTime --;
        if (TotalTime <= 0) {
            TotalTime = 0;
            Debug.Log("TimeChangeHeart --1-" + Global.USER_DATA.energy);
            // Energy restored by the countdown stops at 20.
            if (Global.USER_DATA.energy < 20) {
                Global.USER_DATA.energy = Global.USER_DATA.energy + 1;
            }
            Debug.Log("TimeChangeHeart -2--" + Global.USER_DATA.energy);
            // LoadGameData recomputes TotalTime from the server times, and the next line then
            // overrides it with the full recovery period.
            LoadGameData();
            TotalTime = Global.USER_DATA.engeryRecover;
            ReqLogin reqLogin = new ReqLogin();
            reqLogin.EnegryRecover(EnegryRocoverBack);
        }
        if (isShowTime)
        {
            lbTime.text = MyTime.instance.changeSeconds((int)TotalTime);
        }
    }

    void EnegryRocoverBack(bool back)
    {
       
    }
    #region 协助函数

    public void AfterShowAnimation()
    {
        content.gameObject.SetActive(true);
        LoadGameData();
    }
    void LoadGameData()
    {
        UserData data = Global.USER_DATA;
        spHead.spriteName = "picture_" + data.head;
        // Displays are capped at 999999, so a gold value of 1200000 shows as "999999".
        lbCoin.text = (data.gold > 999999) ? "999999" : data.gold.ToString();
        lbDiamond.text = (data.diamond) > 999999 ? "999999" : data.diamond.ToString();
        lbName.text = data.name;
        lbLV.text = "LV:" + data.level;
        // Multiplying by 1f makes this a float division: 30 exp of 120 gives 0.25.
        proExp.value = data.exp * 1f / data.levelMaxExp;

        // Energy 3 gives 2 black hearts followed by 3 normal ones; energy 5 or more gives no black
        // hearts.
        int blackHearts = 5 - data.energy;
        for (int i = 0; i < 5; i++) {
            if (i < blackHearts) {
                spsHeard[i].spriteName = "heart_2_black";
            } else {
                spsHeard[i].spriteName = "heart_2";
            }
        }
        // Both times are in milliseconds, and the result is truncated to whole seconds: a gap of
        // 90500 ms gives 90.
        int secondsLeft = (int)((Global.USER_DATA.nextRecoverEnegryTime - Global.USER_DATA.servertime) / 1000);
        if (secondsLeft < 0) {
            secondsLeft = 0;
        }
        TotalTime = secondsLeft;
        // Above 5 energy the label shows the surplus instead of the countdown, so energy 7 gives
        // "+2", and TimeChangeHeart stops updating it.
        if (Global.USER_DATA.energy > 5) {
            isShowTime = false;
            lbTime.text ="+"+(Global.USER_DATA.energy - 5);
        }else {
            isShowTime = true;
            lbTime.text = MyTime.instance.changeSeconds((int)TotalTime);
        }
        // The repeater is created once; if the object already has a MyInvokeRepeate, none is added
        // and repeater stays null.
        if (repeater == null)
        {
            if (this.gameObject == null)
            {
                Debug.LogError("MyInvokeRepeate  gameObject is  null ");
                
            }
            else {
                if (this.gameObject.GetComponent<MyInvokeRepeate>() == null)
                {
                    repeater = this.gameObject.AddComponent<MyInvokeRepeate>();
                    repeater.Begin(TimeChangeHeart, 0, 1f);
                }
            }
        }
    }
     #endregion

    #endregion
    private void UserDataChange(Player player) {
        LoadGameData();
    }

    public GameObject getLastHeart()
    {
        return null;
    }

    private void ClickCoin()
    {
        ShopController.show(ShopType.COIN);
    }
    private void ClickDiamond()
    {
        ShopController.show(ShopType.GEM);
    }

    private void ClickHeart()
    {
        ShopController.show(ShopType.HEART);

    }
    private void ClickHead()
    {
        UIManager.instance.NextMoudleForNewWin(new PersonalInfoController());
    }
    private void ClickMail()
    {

    }
    private void ClickSetting()
    {

    }

    #region 内部类
    #endregion

    private void OnDestroy() {
        UIManager.instance.topMoudleIsExit = false;

        // Unsubscribing stops the event from calling back into a destroyed view.
        GlobalManager.instance.eventController.PushPlayerInfoEvent -= UserDataChange;
    }
}
