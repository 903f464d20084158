/*
 * Drives the real client against the loopback server to check the start flow. It covers the start
 * screen and version label, guest and password login, creating a new player, a stalled server with
 * timeout and retry, and how long a synchronous request waits. The helpers start the client and
 * then poll the engine until a view shows. They read server state only under the lock on
 * `TestGame.Server.State`, so reads never overlap the server's changes to it.
 */
using System.IO;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>The start, the account login, entering the game and connection trouble.</summary>
public class StartJobsTests
{
	internal static StartGameView LoggedInStartScreen()
	{
		TestGame.StartMainGame();
		var start = TestGame.FindObject<StartGameView>();
		// The server view only becomes active once the guest login has finished, so the returned
		// screen is already logged in.
		TestGame.Until(() => start.serverView.gameObject.activeSelf);
		return start;
	}

	internal static Account Guest()
	{
		// `Single` throws if the server holds no guest for this device, or more than one.
		lock (TestGame.Server.State) return TestGame.Server.State.Accounts.Single(a => a.Guest && a.DeviceId == Global.DeviceId);
	}

	/// <summary>The open message box (text, OK) as MessagerView shows it.</summary>
	internal static MessagerView Dialog(string text, float seconds = 10f)
	{
		// Waits until a box with exactly this text is open, not just any box; the default wait is
		// 10 seconds.
		TestGame.Until(() => TestGame.FindObject<MessagerView>() != null && TestGame.FindObject<MessagerView>().lbcontent.text == text, seconds);
		return TestGame.FindObject<MessagerView>();
	}

	[Fact]
	public void StartShowsTheStartScreenOrTheMainMenuWhenLoggedInWithTheVersion()
	{
		TestGame.StartMainGame();
		Assert.IsType<StartGameController>(TestGame.Current<BaseController>());
		// Before entering, the label shows this fixed text; after the reload it must show
		// `Global.version` instead.
		Assert.Equal("v1.0.0.a1", TestGame.FindObject<VersionView>().lbversion.text);
		var menu = TestGame.EnterGame();
		Application.LoadLevel("MainGame");
		EngineLoop.RunFrames(3);
		// Reloading the scene must create a new main-menu controller, not keep the one from
		// before.
		Assert.NotSame(menu, Assert.IsType<UIMainMenuController>(TestGame.Current<BaseController>()));
		Assert.Null(TestGame.FindObject<StartGameView>());
		Assert.Equal(Global.version, TestGame.FindObject<VersionView>().lbversion.text);
	}

	[Fact]
	public void GuestAndFullLoginReachTheLoginServerSaveTheAccountAndConnect()
	{
		TestGame.StartMainGame();
		// Port 1 is set on purpose, so the port check afterwards only passes if the login replaced
		// the route with the server's TCP port.
		Route.ReloadDefault("127.0.0.1", 1);
		var start = TestGame.FindObject<StartGameView>();
		TestGame.Until(() => start.serverView.gameObject.activeSelf);
		Assert.Equal(Guest().Token, PlayerPrefs.GetString("token"));
		Assert.Equal(TestGame.Server.TcpPort, Route.GetDefault().port);
		Assert.True(Route.GetDefault().receiver.IsAlive && ServerListenerView.enabled);
		Assert.Contains("PushSessionKill", NetWorkDictionary.serverPusherHandlerMap.Keys);

		Account hero;
		lock (TestGame.Server.State)
		{
			// The name takes the first six characters of the device id, and each `StartMainGame`
			// picks a new device, so runs do not reuse a name.
			hero = TestGame.Server.State.NewAccount("hero" + Global.DeviceId.Substring(0, 6), Jump.Md5("secret"), "", false);
			// Adding 2^40 (1,099,511,627,776) moves the id beyond int range, so the final check
			// fails unless the client keeps all 64 bits.
			hero.Id += 1L << 40;                                                      // a server with many accounts
		}
		GlobalUtil.ReturnToLoginUI();
		// One frame is needed before the start view for the new login screen can be found.
		EngineLoop.Step();
		start = TestGame.FindObject<StartGameView>();
		TestGame.Until(() => start.loginView.gameObject.activeSelf);
		start.loginView.inputName.value = hero.Name;
		start.loginView.inputPw.value = "secret";
		start.loginView.SendMessage("ClickLogin");
		TestGame.Until(() => start.serverView.gameObject.activeSelf);
		Assert.Equal(hero.Token, PlayerPrefs.GetString("token"));
		Assert.Equal(hero.Name, PlayerPrefs.GetString("AccountName"));
		Assert.Equal(Jump.Md5("secret"), PlayerPrefs.GetString("AccountPassword"));
		Assert.Equal(hero.Id, AccountModel.load().accountId);
	}

	[Fact]
	public void NewAccountCreatesItsPlayerLoadsDataAndConfigAndOpensTheMainMenu()
	{
		// Cleared first, so the last assert proves that entering the game set it.
		Global.isNewMail = false;
		var start = LoggedInStartScreen();
		start.serverView.SendMessage("ClickEnterGame");
		TestGame.Until(() => start.nameView.gameObject.activeSelf);
		EngineLoop.Step();
		start.nameView.SendMessage("ClickRandomName");
		string name = start.nameView.inputName.value;
		// Child index 2 is the third head item; the server must record head 3 for it.
		start.nameView.GetComponentsInChildren<StartGameHeadItemView>()[2].SendMessage("ClickItem");
		start.nameView.SendMessage("ClickCreateName");
		TestGame.Until(() => TestGame.Current<UIMainMenuController>() != null, 20f);

		PlayerState p;
		lock (TestGame.Server.State) p = TestGame.Server.State.Players.Single(x => x.AccountId == Guest().Id);
		Assert.Equal(new object[] { name, 3 }, new object[] { p.P.name, p.P.head });
		Assert.Equal(p.P.playerId, Global.USER_DATA.id);
		Assert.Equal(p.Fighters.Count, Global.playerExtra.fighters.Count);
		Assert.Contains("Tips", Loading.dicXmlByte.Keys);
		Assert.Equal(State.SysVer, PlayerPrefs.GetString("sysVersion"));
		Assert.Equal(TestGame.Server.State.Config.maxChapter, Global.SYS_CONFIG.maxChapter);
		Assert.Equal(Global.SYS_CONFIG.maxChapter, XmlUtils.AESLoad<SysConfig>("SysConfig").maxChapter);
		// The saved file must not start with '<', so it is not stored as plain XML, yet `AESLoad`
		// reads it back.
		Assert.NotEqual((byte)'<', File.ReadAllBytes(Application.persistentDataPath + "/SysConfig.xml")[0]);
		Assert.True(Global.isNewMail);
	}

	[Fact]
	public void BusyServerShowsWaitingThenTimeoutAndTheRetrysReplyIsTaken()
	{
		var start = LoggedInStartScreen();
		// Holding the server state's lock while clicking stalls the reply. The test expects the
		// spinner and then the dialog within 40 seconds, and clicks OK before releasing the lock,
		// so the reply that comes afterwards answers the retry.
		lock (TestGame.Server.State)
		{
			start.serverView.SendMessage("ClickEnterGame");
			TestGame.Until(() => UILoading.go.GetComponent<UIloadingView>().spLoading.gameObject.activeSelf, 5f);
			Dialog("连接服务器超时，是否重试", 40f).SendMessage("ClickOK");
		}
		TestGame.Until(() => start.nameView.gameObject.activeSelf);
		Assert.False(UILoading.go.activeSelf);
	}

	[Fact]
	public void ARequestWaitsNoLongerThanItsReply()
	{
		TestGame.EnterGame();
		var watch = System.Diagnostics.Stopwatch.StartNew();
		// The test passes only if this call returns within 10 seconds.
		new ReqLogin().SendSync((System.Action<bool>)(b => { }), "ReqLogin.QueryOtherInfo");
		Assert.True(watch.Elapsed.TotalSeconds < 10, watch.Elapsed.ToString());
	}
}
