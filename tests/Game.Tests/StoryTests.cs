using System.Linq;
using System.Reflection;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>The story map to the battle, and the story results.</summary>
public class StoryTests
{
	static PlayerState Me() { lock (TestGame.Server.State) return TestGame.Server.State.Players.Single(p => p.P.playerId == Global.USER_DATA.id); }

	/// <summary>A button click as NGUI sends it: the handler gets the button's object.</summary>
	static void Click(Component view, string handler, string button)
	{
		var go = new GameObject(button);
		go.AddComponent<BoxCollider>();
		view.SendMessage(handler, go);
	}

	static MessagerView Dialog(string text) { return StartJobsTests.Dialog(text); }

	/// <summary>The marker walks to the door of the story map (opened from the main menu) and the door opens the level intro.</summary>
	static UILevelIntroView OpenIntro(int section)
	{
		if (TestGame.Current<UIMainMenuController>() != null) TestGame.Current<UIMainMenuController>().view.SendMessage("ClickIsland");
		TestGame.Until(() => TestGame.Current<SectionController>()?.view != null);
		EngineLoop.RunFrames(20);
		var door = Object.FindObjectsOfType<SctionItemView>().First(d => d.TinySD != null && d.TinySD.sectionId == section);
		EventDelegate.Execute(door.button.onClick);
		return Intro();
	}

	static UILevelIntroView Intro()
	{
		TestGame.Until(() => TestGame.Current<UILevelIntroControl>()?.view != null, 20f);
		return (UILevelIntroView)TestGame.Current<UILevelIntroControl>().view;
	}

	/// <summary>The goal line the intro adds under its parentObj.</summary>
	static LevelInfoItemView Goal(UILevelIntroView intro) { return intro.parentObj.transform.GetChild(0).GetComponents<LevelInfoItemView>().Single(); }

	/// <summary>Intro (if given), skill select, start: the sPVE scene runs the stage.</summary>
	static Stage StartStage(UILevelIntroView intro = null)
	{
		if (intro != null) Click(intro, "BtnClickEventHandler", "BeginAdvance");
		TestGame.Current<UISkillSelectController>().view.SendMessage("ClickStartFight");
		TestGame.Until(() => TestGame.FindObject<Stage>() != null, 20f);
		var stage = TestGame.FindObject<Stage>();
		TestGame.Until(() => stage.currPhase == GamePhase.Gaming, 20f);
		return stage;
	}

	/// <summary>Plays the stage as a player: a matching swap whenever the board takes one (no steps bought at the last tip),
	/// until a result screen opens; with T, that must be the screen, with the server's award.</summary>
	static T Play<T>(Stage stage) where T : BaseView
	{
		TestGame.Until(() =>
		{
			if (stage != null && stage.currPhase == GamePhase.Gaming && stage.situ == GameSitu.control && stage.starSrc == null) StageTests.SwapAMatch(stage);
			TestGame.FindObject<LastTipView>()?.Close();
			return TestGame.Current<BaseController>()?.view is UIVitoryView || TestGame.Current<BaseController>()?.view is UIDefeatView;
		}, 90f);
		var view = TestGame.Current<BaseController>().view;
		var level = (UILabel)view.GetType().GetField("lblCurLevel").GetValue(view);
		TestGame.Until(() => level.text != "");
		return Assert.IsAssignableFrom<T>(view);
	}

	/// <summary>The player's server progress: the sections up to last won with one star each, and their floors open.</summary>
	static void Won(int last)
	{
		lock (TestGame.Server.State)
		{
			Me().MaxFloor = last / 2 + 1;
			for (int s = 1; s <= last; s++) Me().Career.Add(new GameServer.SectionInfo { sectionId = s, star = 1 });
		}
		TestGame.EnterGameAgain();
	}

	[Fact]
	public void MapDoorIntroSkillsAndStartLoadTheStage()
	{
		TestGame.EnterGame();
		Click(OpenIntro(1), "BtnClickEventHandler", "allBtnClose");
		var intro = OpenIntro(1);                                               // the door chosen again opens one intro
		Assert.Single(Object.FindObjectsOfType<UILevelIntroView>());
		Assert.Equal("1", intro.lblSectionId.text);
		var goal = Goal(intro);
		TestGame.Until(() => goal.lblDis.text != "");
		Assert.Equal("在 25 步内获得 1星[1000]积分", System.Text.RegularExpressions.Regex.Replace(goal.lblDis.text, @"\[([0-9a-f]{6}|-)\]", "").Trim());
		Assert.True(intro.advanceObj.activeSelf);
		Click(intro, "BtnClickEventHandler", "BeginAdvance");
		var skills = TestGame.Current<UISkillSelectController>();
		var item = Object.FindObjectsOfType<ViewSKillItemV1>().First(i => i.item != null && i.item.gold > 0);
		item.SendMessage("ClickSkill");
		skills.view.SendMessage("ClickStartFight");
		TestGame.Until(() => TestGame.FindObject<PVEScenceInit>() != null, 20f);
		var me = Me();
		Assert.Equal(1, me.Battles[Global.BattleId].SectionId);
		Assert.Equal(1000 - item.item.gold, me.P.gold);
		Assert.Equal(4, Global.USER_DATA.energy);
		Assert.Equal(item.item.skill.id, (int)Global.CURR_STAGEUSERFIGHTERNFO.userBuySkill.Single().type);
	}

	/// <summary>The story map closed to the main menu and opened again; its view once it has placed its floors.</summary>
	static SectionView ReopenTheMap()
	{
		((SectionView)TestGame.Current<SectionController>().view).Close();
		TestGame.Current<UIMainMenuController>().view.SendMessage("ClickIsland");
		TestGame.Until(() => TestGame.Current<SectionController>()?.view != null);
		var map = (SectionView)TestGame.Current<SectionController>().view;
		TestGame.Until(() => map.loaded);
		return map;
	}

	[Fact]
	public void TheChapterDoorsSectionShowsTheChapterUnlockNoticeOnceAtTheMapsLoad()
	{
		TestGame.EnterGame();
		Won(5);
		Click(OpenIntro(6), "BtnClickEventHandler", "allBtnClose");            // section 6, behind the chapter door, is current
		ReopenTheMap();
		TestGame.Until(() => TestGame.FindObject<UnLockChap>() != null);
		TestGame.Until(() => TestGame.FindObject<UnLockChap>() == null);        // gone at its animation's end
		var map = ReopenTheMap();
		TestGame.Until(() => !map.loaded);
		Assert.Null(TestGame.FindObject<UnLockChap>());
	}

	[Fact]
	public void WinIsFinishedWithStarsAndGoldShownAndNextLevelOpensTheNextDoor()
	{
		TestGame.EnterGame();
		var stage = StartStage(OpenIntro(1));
		long battle = Global.BattleId;
		var win = Play<UIVitoryView>(stage);
		var me = Me();
		Assert.True(me.Battles[battle].Finished);
		int stars = me.Career.Single(c => c.sectionId == 1).star;
		Assert.InRange(stars, 1, 3);
		Assert.Equal(10 + 10 * stars, me.P.exp);
		Assert.Equal(50 * stars, Global.CURR_VITORYDATA.addGold);
		Assert.Equal(stars, Global.playerExtra.playerExtend.careerInfo.Single(c => c.sectionId == 1).star);
		Assert.Equal("01", win.lblCurLevel.text);
		Assert.Equal(stars == 3, win.spriteRecStar2.activeSelf);
		TestGame.Until(() => win.lblSliderValue.text == 10 + 10 * stars + "%");
		// The first win reaches an achievement: the server's push shows its animation.
		TestGame.Until(() => TestGame.FindObject<AchievementAnimation>()?.lbName.text == "初战告捷");
		int bombs = Me().Stat("bombs");
		Click(win, "BtnClickEvent", "NextLevel");
		var stage2 = StartStage(Intro());
		Assert.Equal(2, Global.CURR_SECTIONDATA.sectionId);
		TestGame.ClickAt(Pause(stage2).btnQuit.transform.position);             // quit before a move: no bombs of its own
		TestGame.Until(() => Me().Battles[Global.BattleId].Finished, 20f);
		Assert.Equal(bombs, Me().Stat("bombs"));
	}

	[Fact]
	public void LockedLevelShowsTheStarsItNeedsAndOpensForDiamonds()
	{
		TestGame.EnterGame();
		lock (TestGame.Server.State)
		{
			Me().MaxFloor = 4;
			for (int s = 1; s <= 6; s++) Me().Career.Add(new GameServer.SectionInfo { sectionId = s, star = s <= 4 ? 1 : 0 });
		}
		TestGame.EnterGameAgain();
		var intro = OpenIntro(7);
		Assert.True(intro.unLockObj.activeSelf && !intro.advanceObj.activeSelf);
		var info = Goal(intro);
		TestGame.Until(() => info.lblCondition.text != "");
		Assert.Contains("[f98633]6[-]", info.lblCondition.text);
		Assert.Contains("[f98633]4[-]", info.lblTotalStar.text);
		Click(intro, "BtnClickEventHandler", "UnLock");
		TestGame.Until(() => TestGame.Current<UISkillSelectController>() != null);
		Assert.Equal(0, Me().P.diamond);
		Assert.Contains(Me().Career, c => c.sectionId == 7);
		Assert.Contains(Global.playerExtra.playerExtend.careerInfo, c => c.sectionId == 7);
		StartStage();
	}

	[Fact]
	public void RefreshChargesGoldAndPutsNewSkillsInTheRerollableSlots()
	{
		TestGame.EnterGame();
		Click(OpenIntro(1), "BtnClickEventHandler", "BeginAdvance");
		var slots = Object.FindObjectsOfType<ViewSKillItemV1>().Where(i => i.item != null && i.item.state != SkillItemState.locked).Skip(2).ToList();
		var before = slots.Select(i => i.item.skill.id).ToList();
		slots[0].SendMessage("ClickSkill");                                     // a picked skill that the refresh replaces
		var view = TestGame.Current<UISkillSelectController>().view;
		view.SendMessage("ClickRefresh");
		TestGame.Until(() => Global.USER_DATA.gold == 700 && slots.All(i => !before.Contains(i.item.skill.id)));
		Assert.Equal(700, Me().P.gold);
		Assert.Equal("", view.GetType().GetField("strSkillNames", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view));  // the start names it no more
	}

	[Fact]
	public void LuckyDrawShowsADrawnSkillAndHandsItBack()
	{
		TestGame.EnterGame();
		Click(OpenIntro(1), "BtnClickEventHandler", "BeginAdvance");
		TestGame.Current<UISkillSelectController>().EventLottery();
		var draw = (LuckDrawController)TestGame.Current<BaseController>();
		draw.view.LuckDraw();
		TestGame.Until(() => draw.view.labInstructions.text.StartsWith("当前技能是"));
		string skill = draw.view.spDic.spriteName;
		Assert.Contains(skill, SkillData.getSkillName());
		draw.view.CancelOrOk();
		Assert.Equal(skill, draw.skillData.skillName);
		Assert.IsType<UISkillSelectController>(TestGame.Current<BaseController>());
	}

	[Fact]
	public void StartWithSkillsCostingMoreGoldThanHeldOffersTheCoinShopAndStartsNothing()
	{
		TestGame.EnterGame();
		Click(OpenIntro(1), "BtnClickEventHandler", "BeginAdvance");
		foreach (var i in Object.FindObjectsOfType<ViewSKillItemV1>().Where(i => i.item != null && i.item.gold > 0)) i.SendMessage("ClickSkill");
		TestGame.Current<UISkillSelectController>().view.SendMessage("ClickStartFight");
		Dialog("您的金币不足，是否立即前往购买金币？");
		Assert.Empty(Me().Battles);
	}

	[Fact]
	public void RunningOutOfTimeIsALossFinishedWithoutStarsOrGoldAndTryAgainStartsTheLevelAgain()
	{
		TestGame.EnterGame();
		Won(2);
		StartStage(OpenIntro(3));
		long battle = Global.BattleId;
		TestGame.Until(() => TestGame.Current<BaseController>()?.view is UIDefeatView, 60f);   // the player makes no move
		var lose = (UIDefeatView)TestGame.Current<BaseController>().view;
		TestGame.Until(() => lose.lblCurLevel.text != "");
		var me = Me();
		Assert.True(me.Battles[battle].Finished);
		Assert.DoesNotContain(me.Career, c => c.sectionId == 3);
		Assert.Equal(1000, me.P.gold);
		Assert.Equal("03", lose.lblCurLevel.text);
		Assert.False(lose.spriteRecStar0.gameObject.activeSelf);
		Click(lose, "BtnClickEvent", "TryAgain");
		TestGame.Until(() => TestGame.FindObject<PVEScenceInit>() != null, 20f);
		Assert.NotEqual(battle, Global.BattleId);
		Assert.Equal(3, me.Battles[Global.BattleId].SectionId);
	}

	[Fact]
	public void SectionFourIsWonWhenThreeFallingStarsReachTheBottomRow()
	{
		TestGame.EnterGame();
		Won(3);
		var stage = StartStage(OpenIntro(4));
		for (int tries = 1; Play<BaseView>(stage) is UIDefeatView && tries < 4; tries++)   // a player out of steps tries again
		{
			Click(TestGame.Current<BaseController>().view, "BtnClickEvent", "TryAgain");
			TestGame.Until(() => (stage = TestGame.FindObject<Stage>()) != null && stage.currPhase == GamePhase.Gaming, 20f);
		}
		Assert.IsType<UIVitoryView>(TestGame.Current<BaseController>().view);
		TestGame.Until(() => Me().Career.Exists(c => c.sectionId == 4 && c.star > 0));
	}

	/// <summary>The pause button clicked: the scene's pause page is shown.</summary>
	static PagePause Pause(Stage stage)
	{
		TestGame.ClickAt(GameObject.Find("btnPause").transform.position);
		TestGame.Until(() => stage.sceneInit.pagePause.isOnShow);
		return stage.sceneInit.pagePause;
	}

	/// <summary>The shake prompt that a full power bar shows, clicked as the player: while it still moves in (the click does
	/// nothing), then once its collider is on, which fires the big shot and empties the bar. False when the prompt went without it.</summary>
	static bool ClickTheShakePrompt(StagePVPRealTime stage)
	{
		GameObject prompt = stage.goShake;
		ShakeBigShot shake = prompt.GetComponents<ShakeBigShot>().Single();
		TestGame.ClickAt(shake.myCollider.transform.position);
		if (prompt == null) return false;                                       // gone with the full bar (a drained bar, a dizzy hero)
		Assert.False(shake.myCollider.enabled);
		Assert.True(stage.FIGHTER_HUMEN.powerBar.valueCurr >= stage.FIGHTER_HUMEN.powerBar.valueMax);
		TestGame.Until(() => prompt == null || shake.myCollider.enabled);
		if (prompt == null) return false;
		TestGame.Until(() =>                                                     // a click while the board settles waits for the next
		{
			if (prompt != null) TestGame.ClickAt(shake.myCollider.transform.position);
			return prompt == null;
		});
		return stage.FIGHTER_HUMEN.powerBar.valueCurr < stage.FIGHTER_HUMEN.powerBar.valueMax;
	}

	[Fact]
	public void TheBossLevelPlaysItsDialogueThenBothSidesFightToTheResult()
	{
		TestGame.EnterGame();
		Won(5);
		var stage = (StagePVERealTime)StartStage(OpenIntro(6));
		long battle = Global.BattleId;
		Fighter hero = stage.FIGHTER_HUMEN, boss = stage.FIGHTER_AI;
		bool heroHurt = false, bossHurt = false;
		int bigShots = 0;
		TestGame.Until(() =>
		{
			if (stage != null)
			{
				heroHurt |= hero.hpBar.valueCurr < hero.hpBar.valueMax;
				bossHurt |= boss.hpBar.valueCurr < boss.hpBar.valueMax;
				if (TestGame.FindObject<DiaLogView>() != null) TestGame.ClickAt(new Vector3(0, 300, 0));
				else if (stage.goShake != null && ClickTheShakePrompt(stage)) bigShots++;
				else if (stage.situ == GameSitu.control && stage.starSrc == null) StageTests.SwapAMatch(stage);
			}
			TestGame.FindObject<LastTipView>()?.Close();
			return TestGame.Current<BaseController>()?.view is UIVitoryView || TestGame.Current<BaseController>()?.view is UIDefeatView;
		}, 120f);
		Assert.True(heroHurt && bossHurt && bigShots > 0);
		TestGame.Until(() => Me().Battles[battle].Finished);
	}

	[Fact]
	public void PauseRestartAndQuitReportTheLossAndGoBackToTheSkillsOrTheMap()
	{
		TestGame.EnterGame();
		var stage = StartStage(OpenIntro(1));
		long battle = Global.BattleId;
		TestGame.ClickAt(Pause(stage).btnRestart.transform.position);
		TestGame.Until(() => TestGame.Current<UISkillSelectController>()?.view != null, 20f);
		Assert.True(Me().Battles[battle].Finished);
		stage = StartStage();
		battle = Global.BattleId;
		TestGame.ClickAt(Pause(stage).btnQuit.transform.position);
		TestGame.Until(() => TestGame.Current<SectionController>()?.view != null, 20f);
		Assert.True(Me().Battles[battle].Finished);
		Assert.Empty(Me().Career);
	}
}
