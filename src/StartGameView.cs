/*
 * Runs the start-screen flow, from the intro animation through login, server selection and
 * character creation, to the first load of player data. `InitView` plays the animation, and its
 * completion calls `CheckAutoLogin`. That either waits for the login form or runs the
 * `WaitForRequestUserNameLogin` coroutine, which posts a form and, on success, saves the account,
 * shows the server view and creates the server object. `EventSelectServer` asks to enter the game;
 * `loginRet` then sends a player with no character to the create-name view and everyone else to
 * `AfterEnterGame`. That method queries player extras, and `OnPlayerExtra` stores them and raises
 * `OnLoginFinish`. The `req` field is shared across these steps, so each later call needs an
 * earlier one to have created it.
 */
using System.Collections;
using System;
using LitJson;
using UnityEngine;

public class StartGameView : BaseView
{
    
    /// <summary>
    /// 登录界面
    /// </summary>
    public StartGameLoginView loginView;
    /// <summary>
    /// 服务器选择界面
    /// </summary>
    public StartGameServerView serverView;
    /// <summary>
    /// 新建角色界面
    /// </summary>
    public StartGameCreateNameView nameView;
    /// <summary>
    /// 震动动画
    /// </summary>
    public StartGameAnimation animationView;

    /// <summary>
    /// 流程遮罩
    /// </summary>
    public GameObject GoMask;

    public Action OnLoginFinish;

    public GameStartLoadingController GSLCont;

    private WWW www;
    private WWWForm form;
    private ReqLogin req;
    private string log_username;
    private string log_password;
    private bool log_isAutoLogin;
    string SC_UID = string.Empty;
    /// <summary>
    /// A leftover server object is removed before anything else so that `LoadServerObject` cannot
    /// leave two instances alive.
    /// </summary>
    public override void InitView()
    {
        BeforeInitView();
        this.HideALLView();
        this.animationView.gameObject.SetActive(true);
        this.animationView.InitView(this.AnimationFinish);
        Debug.Log("-----" + AccountBaseModel.load().name);
    }

    void AnimationFinish()
    {
        this.CheckAutoLogin();
    }
    /// <summary>
    /// 检查  服务链接体是否存在
    /// </summary>
    public void BeforeInitView()
    {
        // `Instantiate` adds "(Clone)" to the prefab name, so this finds the object an earlier
        // `LoadServerObject` call created.
        GameObject serverObject = GameObject.Find("Prefab_ServerObject(Clone)");
        if (serverObject != null)
        {
            Debug.Log("检测到服务链接体存在 销毁掉");
            UnityEngine.Object.Destroy(serverObject);
        }
    }



    /// <summary>
    /// 检查自动登录
    /// </summary>
    private void CheckAutoLogin()
    {
        // The login view is shown first. After a logout it simply stays visible for manual login;
        // otherwise the mask blocks input until the coroutine clears it at its end.
        this.changeView(loginView);
        //如果是点击登出, 就显示登录界面
        if (!AccountManager.instance.isLogout)
        {
            // A stored account model is tried first; without one, a fast-login model from
            // `AccountManager` is used instead.
            var model = AccountManager.instance.isExitModel();
            GoMask.SetActive(true);
            if (model != null)
            {
                Debug.Log("---- is 111 null" + model.name);
                StartCoroutine(WaitForRequestUserNameLogin(model));

            }
            else
            {
                Debug.Log("---- is  null");
                EventFastLogin();
            }
        }


    }

    public void LoadServerObject()
    {
        GameObject serverObject = UnityEngine.Object.Instantiate(Resources.Load("PrefabLight/Moudle/Other/Prefab_ServerObject")) as GameObject;
        serverObject.GetComponent<ServerObjectView>().initView();
        ServerListenerView.enabled = true;
    }

    /// <summary>
    /// 等待请求用户名登录
    /// </summary>
    /// <returns>The request user name login.</returns>
    /// <param name="user">User.</param>
    public IEnumerator WaitForRequestUserNameLogin(AccountBaseModel user)
    {
        Debug.Log("---WaitForRequestUserNameLogin---" + user.name);
        var publishChannel = "ios";
        var signKey = "CLIENT_SIGN_KEY_PLACEHOLDER";
        form = new WWWForm();
        form.AddField("method", user.method);
        form.AddField("username", user.name);
        form.AddField("password", user.password);
        form.AddField("publishChannel", publishChannel);
        form.AddField("imei", Global.DeviceId);
        form.AddField("terminal", Global.terminal);
        form.AddField("terminalDetail", "terminalDetail");
        // The signature hashes the fields in a fixed order with a literal "p" between name and
        // password, so changing any field or the order changes the hash.
        var clientSign = Jump.Md5(user.name + "p" + user.password + signKey + Global.DeviceId + Global.terminal + publishChannel);

        form.AddField("clientSign", clientSign);
        var login_url = "http://login.example:8980/account.do";
        www = new WWW(login_url, form);
        // Suspends the coroutine until the request finishes, and only then are `error` and `text`
        // read.
        yield return www;
        if (www.error != null)
            GlobalManager.instance.messageController.Show(www.error);
        else if (www.isDone)
        {
            JsonData root = JsonMapper.ToObject(www.text);
            // Only "1" and "0" are handled; any other status shows nothing, but the mask is still
            // cleared below.
            string status = root["status"].ToString();
            //将返回内容反序列化为json数据
            if (status == "1")//登录成功
            {
                string id = root["id"].ToString();
                string username = root["username"].ToString();
                string token = root["token"].ToString();
                string ip = root["ip"].ToString();
                string port = root["port"].ToString();
                string errorInfo = root["errorInfo"].ToString();
                // `Convert.ToInt32` throws if the returned port is not numeric, which ends the
                // coroutine before the mask is cleared.
                var serverPort = Convert.ToInt32(port);
                AccountModel.save("100", Convert.ToInt64(id), token, username, false, serverPort, ip);
                // Only accounts that used the full-login method are written to `AccountManager`,
                // which is where `CheckAutoLogin` looks them up next time.
                if (user.method == AccountLoginType.fullLogin.ToString())
                {
                    AccountManager.instance.save(user);
                }
                // The server view is shown, the route is pointed at the returned ip and port, and
                // then the server object is created.
                changeSelectServer();
                Route.ReloadDefault(ip, serverPort);
                this.LoadServerObject();
            }
            else if (status == "0")//登录失败
            {
                GlobalManager.instance.messageController.Show("登陆失败 ! " + root["errorInfo"].ToString());
            }
        }
        this.GoMask.SetActive(false);
    }









    /// <summary>
    /// change View
    /// </summary>
    /// <param name="view"></param>
    public void changeView(MonoBehaviour view)
    {
        HideALLView();
        view.gameObject.SetActive(true);
    }

    #region  登录界面
    public void EventFastLogin()
    {
        AccountBaseModel model = AccountManager.instance.getFastModel();
        StartCoroutine(WaitForRequestUserNameLogin(model));
    }


    /// <summary>
    /// The credentials are only kept in fields, and the account request sends the username alone.
    /// The new `req` is reused by later steps.
    /// </summary>
    public void EventLoginViewLogin(string username, string password, bool isAuto)
    {
        this.req = new ReqLogin();
        Log.b("请输入您的用户名, 以便点击X 退出重登录恢复数据");
        log_username = username;
        log_password = password;
        log_isAutoLogin = isAuto;
        this.req.AccountLogin(AccountLoginRet, username, "ios", "imei", Global.terminal, "terminalDetail");


    }

    void AccountLoginRet(TinyAccount account)
    {
        Log.b("帐号登录成功");
        Log.b("选择100服进入游戏");
        Log.b("token:" + account.token);
        this.changeSelectServer();

    }


    /// <summary>
    /// A null player means the account has no character, so the create-name view opens instead of
    /// entering the game.
    /// </summary>
    void loginRet(int flag, long playerId, Player player)
    {

        //----------------- 判断角色数量     发送登录模块

        if (player == null)
        {
            Log.d("未发现角色，尝试建立角色,请输入角色名：");
            this.ChangeCreateName();
            return;
        }
        this.AfterEnterGame(flag, playerId, player);
    }

    /// <summary>
    /// 改变登录验证 -》 选择服务器
    /// </summary>
    public void changeSelectServer()
    {
        changeView(serverView);
    }


    private void ChangeCreateName()
    {
        changeView(nameView);
    }




    /// <summary>
    /// Uses the `req` created earlier by `EventSelectServer` or `EventLoginViewLogin`, and passes
    /// `AfterEnterGame` as the callback so a newly created player follows the normal entry path.
    /// </summary>
    public void EventCreateNameViewCreate(string name, int sex)
    {
        var model = AccountModel.getModel();
        this.req.CreatePlayer(AfterEnterGame, name, model.username, sex, "ios", "imei", Global.terminal, "terminalDetail");


    }





    public void EventSelectServer()
    {
        var model = AccountModel.getModel();
        this.req = new ReqLogin();
        Debug.Log("-------------- " + model.token);

        // The server id, account id, token and username come from the `AccountModel` saved after a
        // successful login.
        this.req.FastEnterGame(loginRet, model.serverId, model.accountId, model.token, model.username, "ios", "imei", Global.terminal, "terminalDetail");
   
                
    }



    /// <summary>
    /// 进入游戏之后
    /// </summary>
    /// <param name="flag">Flag.</param>
    /// <param name="playerId">Player identifier.</param>
    /// <param name="player">Player.</param>
    void AfterEnterGame(int flag, long playerId, Player player)
    {
        DataHelper.instance.InjectionPlayerToUser(Global.USER_DATA, player);
        GlobalManager.instance.eventController.sendPushPlayerInfoEvent(player);



        this.GSLCont = new GameStartLoadingController();
        // Each call builds a new loading controller and adds its handler to `OnLoginFinish`, so
        // that handler runs once `OnPlayerExtra` finishes.
        this.OnLoginFinish += this.GSLCont.view.OnLoginFinish;
        this.GSLCont.view.OnLoadingFinish = this.OnLoadingFinish;
        Log.b("欢迎您：" + player.name + "，您的角色ID为" + player.playerId);
        
        //-------------- 开始请求背包数据
        Log.b("开始请求背包数据");

        // The player-extra request is the last step; its callback raises `OnLoginFinish`.
        this.req.QueryPlayerExtra(OnPlayerExtra);


    }

    /// <summary>
    /// 获取到背包数据 ---- 第二步请求   其余数据
    /// </summary>
    /// <param name="extra">Extra.</param>
    void OnPlayerExtra(PlayerExtra extra)
    {
        Global.playerExtra = extra;
        Global.mallSellInfo = extra.mallSellInfo;

        // The furthest chapter and section reached are copied into the island menu singleton
        // before the login-finish handlers run.
        IsLandMenu.GetInstance().maxChapter = extra.playerExtend.maxChapter;
        IsLandMenu.GetInstance().maxSection = extra.playerExtend.maxSection;

        Global.playerExtra = extra;

        //-------------- 开始 菜单的验证
        if (this.OnLoginFinish != null)
            this.OnLoginFinish();
    }


    void OnLoadingFinish()
    {
        // Called by the loading view through `OnLoadingFinish`. It moves the bar to 0.6 and then
        // hides the view.
        GSLCont.view.BarTween(0.6f);
        GSLCont.view.Hide();
    }


    #endregion





    /// <summary>
    /// 隐藏全部界面
    /// </summary>
    void HideALLView()
    {
        // Only the three form views are hidden; the animation view and the mask are left as they
        // are.
        this.serverView.gameObject.SetActive(false);
        this.loginView.gameObject.SetActive(false);
        this.nameView.gameObject.SetActive(false);
    }









}
