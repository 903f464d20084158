/*
 * Drives a login chain through one shared ReqLogin. ClickLogin logs in with the typed name, and
 * the reply's token is used to enter server 100. A missing player is created with the same name,
 * and after entering, the player's extra data is fetched and stored in Global.playerExtra. Each
 * step is a callback of the one before, so EventLogin must set req before any of them run.
 * Incoming notice lists are shown in the result label.
 */
#region using...

using UnityEngine;
using System.Collections.Generic;

#endregion

public class LoginView : MonoBehaviour
{

    public UIInput inputName;

    public UIInput InputPassWord;

    //日志显示
    public UILabel lbResult;

    ReqLogin req;

    string username;

    string playername;

    string token = string.Empty;
    // Use this for initialization
    void Start()
    {
        Debug.Log("-------------");
        GlobalManager.instance.eventController.PushNoticeEvent += this.ShowNotice;
    }

    // Update is called once per frame
    void Update()
    {

    }


    void ShowNotice(List<Notice> list)
    {
        
        Debug.Log(list.Count + "--xx");
        // Only the first notice is shown, and an empty list makes list[0] throw.
        lbResult.text = list.Count + "__noticeId_" + list[0].noticeId + "__title_" + list[0].title + "__body_" + list[0].body;
       
    }

    void EventLogin()
    {
        req = new ReqLogin();
        Log.b("请输入您的用户名, 以便点击X 退出重登录恢复数据");
		username = inputName.value;
		// The typed name is also used as the player name if a player has to be created.
		playername = inputName.value;

        req.AccountLogin(AccountLoginRet, username, "ios", "imei", Global.terminal, "terminalDetail");
    }

    void AccountLoginRet(TinyAccount account)
    {
        Log.b("帐号登录成功");
        Log.b("选择100服进入游戏");
        Log.b("token:" + account.token);
        // The received token is written into the password field so it can be seen.
        InputPassWord.value = account.token;
       
        req.FastEnterGame(loginRet, "100", account.id, account.token, username, "ios", "imei", Global.terminal, "terminalDetail");

    }

    void loginRet(int flag, long playerId, Player player)
    {
        if (player == null)
        {
            Log.d("未发现角色，尝试建立角色,请输入角色名：");

            req.CreatePlayer(AfterEnterGame, playername, username, 1
                , "ios", "imei", Global.terminal, "terminalDetail");
        }
        else
        {
            // An existing player skips creation and joins the same path that CreatePlayer's
            // callback takes.
            AfterEnterGame(flag, playerId, player);
        }
    }

    void AfterEnterGame(int flag, long playerId, Player player)
    {
        Log.b("欢迎您：" + player.name + "，您的角色ID为" + player.playerId);
        Log.b("开始请求背包数据");
        req.QueryPlayerExtra(OnPlayerExtra);
    }

    void OnPlayerExtra(PlayerExtra extra)
    {
        Log.b("背包数据收到");
        Log.b("背包数据收到");
        Log.b("背包数据收到");
        Log.b("背包数据收到");
        Log.b("背包数据收到");
        Log.b("背包数据收到");
        Log.b("背包数据收到");
        Log.b("背包数据收到");
        Log.b("背包数据收到");
        Log.b("背包数据收到");
        Log.b("背包数据收到");
        Log.b("背包数据收到");
        Log.b("背包数据收到");
        Log.b("背包数据收到");
        Log.b("背包数据收到");
        Log.b("背包数据收到");
        Log.b("背包数据收到");
        Log.b("背包数据收到");
        Log.b("背包数据收到");

        Log.b("MaxChapter:" + extra.playerExtend.maxChapter);
        Log.b("MaxSection:" + extra.playerExtend.maxSection);
        // Assumes the skill list has at least one entry.
        Log.b("MySkill:" + extra.playerExtend.skillList[0].skillId + extra.playerExtend.skillList[0].level);
        Log.b("Fighters: size " + extra.fighters.Count);

		    Global.playerExtra = extra;
    }

    void ClickLogin()
    {
        EventLogin();
    }
}
