/*
 * Drives the client's login, session and error handling against TestGame's in-process server. Each
 * test reaches a screen, changes account or player records in TestGame.Server.State, presses
 * buttons through SendMessage, and waits for the dialog text or the controller that follows.
 * Writes to the server state are made under a lock on State, because the server handles requests
 * while the test runs.
 */
using System.Linq;
using System.Net.Sockets;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>Rules of the account login and of RemoteContext's error codes.</summary>
public class AccountTests
{
	static MessagerView Dialog(string text) { return StartJobsTests.Dialog(text); }

	static StartGameView LoginForm(StartGameView old)
	{
		StartGameView v = null;
		// The view must differ from old and show its login panel. Passing the previous form
		// therefore waits for a rebuilt one instead of returning the same one, and null accepts
		// the first form found.
		TestGame.Until(() => (v = TestGame.FindObject<StartGameView>()) != null && !ReferenceEquals(v, old) && v.loginView.gameObject.activeSelf);
		return v;
	}

	static PlayerState Me()
	{
		// Single throws unless exactly one server player has the logged-in user's id.
		lock (TestGame.Server.State) return TestGame.Server.State.Players.Single(p => p.P.playerId == Global.USER_DATA.id);
	}

	[Fact]
	public void EmptyNameOrRefusedLoginShowsItsMessageAndLogsNobodyIn()
	{
		TestGame.StartMainGame();
		AccountManager.instance.isLogout = true;
		var login = LoginForm(null).loginView;
		login.SendMessage("ClickLogin");
		// This first click is made with both inputs empty.
		Dialog("账号不能为空");
		login.inputName.value = "nobody";
		login.inputPw.value = "wrong";
		login.SendMessage("ClickLogin");
		Dialog("登陆失败 ! 账号或密码错误");
		Assert.True(login.gameObject.activeSelf);
		// Both prefs are joined into one string, so the check fails if either a token or an
		// account name was stored.
		Assert.Equal("", PlayerPrefs.GetString("token") + PlayerPrefs.GetString("AccountName"));
	}

	[Fact]
	public void ExpiredTokenAndBanShowTheirMessageAndReturnToTheLoginForm()
	{
		var start = StartJobsTests.LoggedInStartScreen();
		// The client's stored token no longer matches the server's, so entering the game is
		// refused.
		lock (TestGame.Server.State) StartJobsTests.Guest().Token = "expired";
		start.serverView.SendMessage("ClickEnterGame");
		Dialog("登录状态已过期").SendMessage("ClickNot");
		start = LoginForm(start);
		Assert.Equal("", PlayerPrefs.GetString("token"));

		start.loginView.SendMessage("ClickFreePlay");
		TestGame.Until(() => start.serverView.gameObject.activeSelf);
		// The ban is set only after the guest login succeeded, so the next enter is the attempt it
		// refuses.
		lock (TestGame.Server.State) StartJobsTests.Guest().Ban = "-1";
		start.serverView.SendMessage("ClickEnterGame");
		Dialog("你的账号已经永久封停").SendMessage("ClickNot");
		LoginForm(start);
	}

	[Fact]
	public void SessionKilledByAnotherDeviceReturnsToTheLoginAndTheNextLoginsRetryKeepsItsPushes()
	{
		TestGame.EnterGame();
		Account a = StartJobsTests.Guest();
		using (var other = new TcpClient("127.0.0.1", TestGame.Server.TcpPort))
		{
			var m = new Message();
			m.Send(196608); m.Send(1); m.Send("ReqLogin.FastEnterGame"); m.Send("100"); m.Send(a.Id);
			// The token is read under the lock, since the server may replace it.
			lock (TestGame.Server.State) m.Send(a.Token);
			other.GetStream().Write(m.Format());
			// The dialog shows on the first client while the second connection is still open
			// inside the using block.
			Dialog("登录状态已过期").SendMessage("ClickNot");
		}
		Assert.IsType<StartGameController>(TestGame.Current<BaseController>());
		Assert.Null(Global.USER_DATA);

		var start = LoginForm(null);
		start.loginView.SendMessage("ClickFreePlay");
		TestGame.Until(() => start.serverView.gameObject.activeSelf);
		lock (TestGame.Server.State)
		{
			// Holding the lock while entering keeps the server from answering, so the client's
			// retry dialog appears (up to 40 s are allowed). OK is clicked before the lock is
			// released, so the retry is then answered.
			start.serverView.SendMessage("ClickEnterGame");
			StartJobsTests.Dialog("连接服务器超时，是否重试", 40f).SendMessage("ClickOK");
		}
		TestGame.Until(() => TestGame.Current<UIMainMenuController>() != null, 20f);
		TestGame.FindObject<UICommonTop>().SendMessage("ClickCoin");
		((ShopView)TestGame.Current<ShopController>().view).grid.GetComponentInChildren<ShopItemView>().Buy();
		// Buying coins after the retried login shows that its pushes still reach the top bar.
		TestGame.Until(() => TestGame.FindObject<UICommonTop>().lbCoin.text == "6000");
		Assert.Equal(6000, Me().P.gold);
	}

	[Fact]
	public void ServerErrorReturnsToTheMainMenu()
	{
		TestGame.EnterGame();
		ShopController.show(ShopType.COIN);
		Assert.IsType<ShopController>(TestGame.Current<BaseController>());
		// With these arguments the server answers with an error rather than a battle, and the
		// client leaves the shop for the main menu.
		new ReqBattle().Start(_ => { }, 99, 99, 0, 0, 0, "");
		Dialog("服务器错误").SendMessage("ClickNot");
		Assert.IsType<UIMainMenuController>(TestGame.Current<BaseController>());
	}

	[Fact]
	public void LockedLevelTellsTheStarsItNeeds()
	{
		TestGame.EnterGame();
		// Setting the highest floor to 3 makes the battle requested next locked for this player.
		lock (TestGame.Server.State) Me().MaxFloor = 3;
		new ReqBattle().Start(_ => { }, 1, 5, 0, 0, 0, "");
		Dialog("解锁此关卡需要收集2颗星").SendMessage("ClickNot");
		Assert.IsType<UIMainMenuController>(TestGame.Current<BaseController>());
	}
}
