/*
 * Tests the main menu, profile, settings, help, hearts, reminders and music against TestGame's
 * in-process server. Each test enters the game, opens a screen through the same button messages
 * the UI sends, and compares labels with both the client's Global.USER_DATA and the server's
 * PlayerState. When a test changes the server record it does so under a lock on State. Focus then
 * makes the client fetch fresh data, so server-side changes can be seen without a restart.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The main menu, profile, settings, skill and role info, hearts and sound.</summary>
public class MenuTests
{
	/// <summary>
	/// Looks up the server record of the logged-in user. The lookup itself takes no lock, so
	/// callers that write through it lock State themselves.
	/// </summary>
	static GameServer.PlayerState Me { get { return TestGame.Server.State.FindPlayer(Global.USER_DATA.id); } }
	static UIMainMenuView MenuView(UIMainMenuController menu) { return (UIMainMenuView)menu.view; }
	static MessagerView Dialog(string text) { return StartJobsTests.Dialog(text); }

	/// <summary>The top bar, once the "show" event of its appear animation has revealed it.</summary>
	static UICommonTop TopBar()
	{
		UICommonTop top = TestGame.FindObject<UICommonTop>();
		// The bar's content is revealed by its appear animation, so its labels are read only once
		// the content is active.
		TestGame.Until(() => top.content.activeSelf);
		return top;
	}

	/// <summary>The player's hearts on the server, then the app back in focus (HeartCountdown asks for them).</summary>
	static void Focus(int energy, long recoveredSecondsAgo)
	{
		// lastEnergyRecoverTime uses the same milliseconds as State.Now(), so seconds are scaled
		// by 1000; for example, 597 s ago is Now() - 597000.
		lock (TestGame.Server.State) { Me.P.energy = energy; Me.P.lastEnergyRecoverTime = GameServer.State.Now() - recoveredSecondsAgo * 1000; }
		EngineLoop.RunFrames(1);
		// servertime is taken just before focusing, so a different value later proves the focus
		// answer has arrived.
		long pushed = Global.USER_DATA.servertime;
		EngineLoop.Focus(true);
		TestGame.Until(() => Global.USER_DATA.servertime != pushed);
	}

	static UISystemSettingView Settings(UIMainMenuController menu)
	{
		// The menu's music button opens the settings screen.
		MenuView(menu).SendMessage("ClickMusic");
		return TestGame.FindObject<UISystemSettingView>();
	}

	static PersonalInfoView Profile()
	{
		// The head on the top bar opens the profile.
		TopBar().SendMessage("ClickHead");
		return TestGame.FindObject<PersonalInfoView>();
	}

	[Fact]
	public void MainMenuShowsRolesAndTheTopBarAndBuysALockedRole()
	{
		var menu = TestGame.EnterGame();
		var view = MenuView(menu);
		Assert.Equal(8, menu.models.Count);
		Assert.Equal("小丽", view.lbRoleName.text);
		Assert.Equal("身手敏捷的格斗家。\n擅长连续踢击。", view.lbRoleDesc.text);
		// The attack bar animates toward 150 of 300, so the test waits rather than reading it at
		// once.
		TestGame.Until(() => view.progressATK.value == 150 / 300f);
		Assert.Equal("棒球", view.mgrSkillItem.items[0].lbName.text);
		Assert.Equal("已经购买", view.lbRolePriceAready.text);
		var top = TopBar();
		Assert.Equal(Me.P.gold + "", top.lbCoin.text);
		Assert.Equal(Me.P.diamond + "", top.lbDiamond.text);
		Assert.Equal(Me.P.name, top.lbName.text);
		// The fifth heart icon is checked for the filled sprite.
		Assert.Equal("heart_2", top.spsHeard[4].spriteName);

		// 500 diamonds are enough for the next role's price of 100, which leaves 400.
		lock (TestGame.Server.State) Me.P.diamond = 500;
		view.selectHelper.SendMessage("ClickRight");
		Assert.Equal("阿龙", view.lbRoleName.text);
		Assert.Equal("100", view.lbRolePrice.text);
		view.SendMessage("ClickBuyRole");
		TestGame.Until(() => !menu.models[1].isLock);
		Dialog("购买成功");
		Assert.Equal(400, Me.P.diamond);
		Assert.Contains(Me.Fighters, f => f.fighterId == 2);
		// The buy also stores 1 under a pref key that is the user's id.
		Assert.Equal(1, PlayerPrefs.GetInt(Global.USER_DATA.id.ToString()));
		TestGame.Until(() => top.lbDiamond.text == "400");
	}

	[Fact]
	public void ATapInTheMainMenuPlaysTheRippleThere()
	{
		TestGame.EnterGame();
		var ripple = UnityEngine.Object.FindObjectsOfType<WaterLines>().Single();
		var skeleton = ripple.GetComponents<SkeletonAnimation>().Single();
		// The test waits until the ripple's current animation has played to its end, so the tap's
		// restart can be seen.
		TestGame.Until(() => skeleton.state.GetCurrent(0).time >= skeleton.state.GetCurrent(0).endTime);
		TestGame.ClickAt(new Vector3(120, -80, 0));
		// The ripple moved to the tapped point, rounded to whole units.
		Assert.Equal((120.0, -80.0), (Math.Round(ripple.transform.position.x), Math.Round(ripple.transform.position.y)));
		Assert.Equal(("click", 1f), (skeleton.AnimationName, skeleton.timeScale));
		Assert.True(skeleton.state.GetCurrent(0).time < skeleton.state.GetCurrent(0).endTime);
	}

	[Fact]
	public void TheDailyGiftScreenOpensOnceADay()
	{
		TestGame.EnterGame();
		Assert.Null(TestGame.FindObject<ExcitingActivitiesView>());
		// Marking the last gift screen as shown yesterday, in the same short date format the check
		// reads, makes the next load open it and store today.
		PlayerPrefs.SetString("LastTimeActivities", DateTime.Now.AddDays(-1).ToShortDateString());
		Application.LoadLevel("MainGame");
		TestGame.Until(() => TestGame.Current<ExcitingActivitiesController>() != null);
		Assert.Equal(DateTime.Now.ToShortDateString(), PlayerPrefs.GetString("LastTimeActivities"));
		Application.LoadLevel("MainGame");
		TestGame.Until(() => TestGame.Current<UIMainMenuController>() != null);
		// After the second load the test runs three more frames, so any screen that would open has
		// the chance to do so.
		EngineLoop.RunFrames(3);
		Assert.IsType<UIMainMenuController>(TestGame.Current<BaseController>());
	}

	[Fact]
	public void ProfileShowsThePlayerAndSavesANewNameAndHead()
	{
		TestGame.EnterGame();
		var info = Profile();
		Assert.Equal(Global.USER_DATA.name, info.labName.text);
		// The rank is looked for inside its colour markup, as the label shows it.
		TestGame.Until(() => info.labRanking.text.Contains("[008cd6]" + Me.PvpRank + "[-]"));

		info.ChangeName();
		var rename = info.choosName.GetComponents<ChangeName>().Single();
		// Adding the user's id makes the name different from any other player's on the shared
		// server.
		string name = "新名" + Global.USER_DATA.id;
		rename.inputName.value = name;
		rename.ButtonOk();
		TestGame.Until(() => rename.labName.text == name);
		Assert.Equal(name, Me.P.name);
		TestGame.Until(() => TestGame.FindObject<UICommonTop>().lbName.text == name);

		info.ChangeHead();
		var heads = info.chooseHead.GetComponent<ChangeHead>();
		// One frame lets the head grid fill before a head is picked.
		EngineLoop.RunFrames(1);
		// A head other than the current one is picked, so the change can be seen.
		var pick = heads.freeGrid.GetComponentsInChildren<PreInfoHeadItem>().First(h => h.headId != Global.USER_DATA.head);
		pick.SendMessage("OnClick");
		heads.ButtonOK();
		// The confirmation mask must also be accepted before the new head is sent.
		heads.mask.OnOk();
		TestGame.Until(() => heads.head.spriteName == "picture_" + pick.headId);
		Assert.Equal(pick.headId, Me.P.head);
		TestGame.Until(() => Global.USER_DATA.head == pick.headId);
	}

	[Fact]
	public void AnEmptyNameIsRefusedWithoutARequestAndATakenOneByTheServer()
	{
		TestGame.EnterGame();
		string name = Me.P.name;
		var info = Profile();
		info.ChangeName();
		var rename = info.choosName.GetComponents<ChangeName>().Single();
		rename.inputName.value = "";
		rename.ButtonOk();
		// An empty name is refused on the client, and the server record stays unchanged.
		Assert.Equal("名字不能为空", rename.mask.labInfo.text);
		// The message mask hides itself within 3 s.
		TestGame.Until(() => !rename.mask.gameObject.activeSelf, 3f);

		rename.inputName.value = "阿强";
		// The server refuses this name as taken, and both the server and the client keep the old
		// name.
		rename.ButtonOk();
		TestGame.Until(() => rename.mask.labInfo.text == "更改失败！");
		Assert.Equal(name, Me.P.name);
		Assert.Equal(name, Global.USER_DATA.name);
	}

	[Fact]
	public void SettingsToggleSoundPostFeedbackRedeemACodeBindAnEmailAndLogOut()
	{
		var menu = TestGame.EnterGame();
		var set = Settings(menu);
		Assert.Equal(Global.USER_DATA.id.ToString(), set.contentView.lbRoleID.text);
		Assert.Equal("游戏音乐:开", set.contentView.lbSoundState.text);
		set.contentView.SendMessage("ClickSound");
		// Turning sound off stores 0 under sysSound and switches the label.
		Assert.Equal(0, PlayerPrefs.GetInt("sysSound"));
		Assert.Equal("游戏音乐:关", set.contentView.lbSoundState.text);

		set.contentView.SendMessage("ClickCustom");
		set.customView.input.value = "按钮太小";
		set.customView.SendMessage("ClickSend");
		Dialog("提交成功，请耐心等待GM回复");
		// The feedback is stored on the server with its text and the sender's player id.
		Assert.Contains(TestGame.Server.Feedback, f => f["info"] == "按钮太小" && f["playerId"] == Global.USER_DATA.id.ToString());

		int diamond = Global.USER_DATA.diamond;
		set.giftView.inputCode.value = "GIFT100";
		set.giftView.SendMessage("ClickOK");
		// This code adds 100 diamonds, which reach the client through a push.
		TestGame.Until(() => Global.USER_DATA.diamond == diamond + 100);

		// The address includes the user's id, so it cannot clash with another account.
		string email = "p" + Global.USER_DATA.id + "@mail.test";
		set.emailView.inputName.value = email;
		set.emailView.inputPw.value = set.emailView.inputConfirm.value = "secret";
		set.emailView.SendMessage("ClickOK");
		TestGame.Until(() => PlayerPrefs.GetString("AccountName") == email);
		// Only the Md5 hash of the password is stored on the device.
		Assert.Equal(Jump.Md5("secret"), PlayerPrefs.GetString("AccountPassword"));
		Assert.Equal(email, TestGame.Server.State.Accounts.Single(a => a.Id == Me.AccountId).Name);

		set.contentView.SendMessage("ClickLoginOut");
		// Logging out clears the user data and goes back to the start screen.
		Assert.Null(Global.USER_DATA);
		Assert.IsType<StartGameController>(TestGame.Current<BaseController>());
	}

	[Fact]
	public void SettingsPagesRefuseAnEmptyCodeMismatchedPasswordsAndATakenEmail()
	{
		var set = Settings(TestGame.EnterGame());
		// The gift page is sent OK with its code still empty.
		set.giftView.SendMessage("ClickOK");
		Dialog("内容不能为空").SendMessage("ClickNot");
		set.contentView.SendMessage("ClickGift");
		set.giftView.inputCode.value = "NOSUCHCODE";
		set.giftView.SendMessage("ClickOK");
		Dialog("礼包领取失败！").SendMessage("ClickNot");
		EngineLoop.RunFrames(30);
		// After a refused code the page stays in place for another try.
		Assert.Equal(Vector3.zero, set.giftView.transform.localPosition);        // the page stays for another code
		// An account with this address is created first, so the binding below is refused as taken.
		lock (TestGame.Server.State) set.emailView.inputName.value = TestGame.Server.State.NewAccount("t" + Me.AccountId + "@mail.test", "", "", false).Name;
		set.emailView.inputPw.value = "one";
		set.emailView.inputConfirm.value = "two";
		set.emailView.SendMessage("ClickOK");
		// Mismatched passwords are refused on the client before any request is made.
		Dialog("密码不一致").SendMessage("ClickNot");
		set.emailView.inputConfirm.value = "one";
		set.emailView.SendMessage("ClickOK");
		Dialog("绑定邮箱失败！");
		// The refused binding stores no account name.
		Assert.Equal("", PlayerPrefs.GetString("AccountName"));
	}

	[Fact]
	public void HelpListsEverySkillAndARoleSkillShowsItsTip()
	{
		var view = MenuView(TestGame.EnterGame());
		view.SendMessage("ClickHelp");
		var items = TestGame.FindObject<SkillInfoView>().grid.GetComponentsInChildren<SkillItem>();
		// Counts "<SkillExplain>" entries in the config: Split returns one piece more than the
		// number of tags, so three entries make four pieces, hence the - 1.
		int inConfig = File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "SkillExplain.xml")).Split("<SkillExplain>").Length - 1;
		Assert.Equal(inConfig, items.Length);
		Assert.Equal("棒球", items[0].labName.text);
		Assert.Equal("skill_baseball", items[0].ico.spriteName);
		Assert.Equal("直接攻击对手", items[0].labInfo.text);

		var skills = view.mgrSkillItem;
		// The third role skill's tip shows its icon and text.
		skills.items[2].SendMessage("ClickItem");
		Assert.True(skills.goTip.activeSelf);
		Assert.Equal("skill_pizza", skills.spSkillIcon.spriteName);
		Assert.Equal("恢复生命", skills.lbSkillDec.text);
		// The tip hides itself within 110 frames.
		EngineLoop.RunFrames(110);
		Assert.False(skills.goTip.activeSelf);
	}

	[Fact]
	public void AboveFiveHeartsShowTheSurplusAndTheTimerCountsDownTillAHeartComesBack()
	{
		TestGame.EnterGame();
		var top = TopBar();
		Focus(7, 0);
		// Seven hearts are two above the five icons, so the timer label shows the surplus instead
		// of a countdown.
		Assert.Equal("+2", top.lbTime.text);
		// Three hearts, the last recovered 597 s ago: with the full wait of 10:00 (600 s), only
		// 600 - 597 = 3 s are left, so the label reads 00:00 to 00:03.
		Focus(3, 597);
		Assert.Equal("heart_2_black", top.spsHeard[1].spriteName);
		Assert.Equal("heart_2", top.spsHeard[2].spriteName);
		string shown = top.lbTime.text;
		Assert.Matches("^00:0[0-3]$", shown);
		TestGame.Until(() => top.lbTime.text != shown);
		TestGame.Until(() => Global.USER_DATA.energy == 4);
		// The client's count and timer move first, and the test then waits for the server to reach
		// 4 as well.
		Assert.Equal("10:00", top.lbTime.text);                                 // a heart back starts the next one's full wait
		TestGame.Until(() => Global.USER_DATA.energy == 4 && Me.P.energy == 4);
		Assert.Equal("heart_2", top.spsHeard[1].spriteName);
	}

	[Fact]
	public void RemindersAreScheduledOnEachPlayerPush()
	{
		TestGame.EnterGame();
		var log = new StringWriter();
		TextWriter console = Console.Out;
		// Console output goes to a synchronized writer so that writes from more than one thread
		// share one lock; finally restores the original writer.
		Console.SetOut(TextWriter.Synchronized(log));
		try
		{
			// Changing the hearts and refocusing makes the client receive a new player push.
			Focus(3, 0);
			EngineLoop.RunFrames(5);
		}
		finally { Console.SetOut(console); }
		// Off Android a local notification is only logged: the hourly one and, as the hearts changed, the "hearts full" one.
		Assert.Equal(2, log.ToString().Split(Application.platform + " : was  not  fix ").Length - 1);
	}

	[Fact]
	public void MusicFollowsTheSoundSettingAtStartAndOnChange()
	{
		TestGame.StartMainGame();
		Assert.True(Music().isPlaying);
		// The sound setting stops and starts the music as soon as it is changed.
		Global.sound = false;
		Assert.False(Music().isPlaying);
		Application.LoadLevel("MainGame");
		EngineLoop.RunFrames(3);
		// The off setting still holds after the scene reloads.
		Assert.False(Music().isPlaying);
		Global.sound = true;
		Assert.True(Music().isPlaying);
	}

	/// <summary>The scene's music source (its clip is blank: the sound assets are missing).</summary>
	static AudioSource Music()
	{
		// Returns the first source in SoundManager's list, the one the music checks read.
		return SoundManager.instance.sourceList[0];
	}
}
