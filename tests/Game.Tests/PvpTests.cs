/*
 * Tests the arena, from the ranking list through the fight to the result screens, the fight record
 * and the PvP AI's choices. OpenList raises the player to Global.PVP_LEVEL on the server,
 * re-enters and opens the arena list. EnterFight challenges the first row, buys a skill and waits
 * for the stage's Gaming phase. Fight then steps frames until a fighter dies. Results are checked
 * on both sides: the client's Global data and views, and the server's Battles, ranks and PvpLog
 * for the user.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PvpTests
{
	/// <summary>
	/// Looks up the server record of the logged-in user without taking the lock.
	/// </summary>
	static GameServer.PlayerState Me { get { return TestGame.Server.State.FindPlayer(Global.USER_DATA.id); } }

	/// <summary>Main menu of a player at the arena's level → the arena list (ClickArena) until its rows are shown.</summary>
	static ListView OpenList(bool enter = true)
	{
		if (enter)
		{
			TestGame.EnterGame();
			// The level is raised on the server, and EnterGameAgain makes the client load it, so
			// the arena button is open.
			lock (TestGame.Server.State) Me.P.level = Global.PVP_LEVEL;
			TestGame.EnterGameAgain();
		}
		TestGame.FindObject<UIMainMenuView>().SendMessage("ClickArena");
		// The test waits for the controller, the PvP config and at least one row, since these
		// arrive separately.
		TestGame.Until(() => TestGame.Current<ListController>() != null && Global.pvpConfig != null && TestGame.FindObject<ListItemView>() != null);
		EngineLoop.RunFrames(2);
		return TestGame.Current<ListController>().view;
	}

	/// <summary>Challenge on the first row, then the skill screen's start (with the first skill bought) into the sPVP scene's
	/// Gaming phase. The stage head and the opening play the animations their assets start with.</summary>
	static StagePVPRealTime EnterFight(ListView list)
	{
		// The challenge is always made against the first listed opponent.
		list.grid.GetComponentsInChildren<ListItemView>()[0].Challenge();
		TestGame.Until(() => TestGame.Current<UISkillForPvPController>() != null);
		var skills = (UISkillForPvPView)TestGame.Current<UISkillForPvPController>().view;
		// Sends the icon event to the first slot that holds a skill, which buys it; the arena test
		// checks that gold has dropped.
		skills.GetComponentsInChildren<ViewSKillItemV1>().First(s => s.item != null).SendMessage("EventSkillIcon");
		skills.SendMessage("ClickStartFight");
		// Loading the scene and playing the opening can take long, hence the 20 s limits.
		TestGame.Until(() => TestGame.FindObject<StagePVPRealTime>() != null, 20f);
		var stage = TestGame.FindObject<StagePVPRealTime>();
		TestGame.Until(() => stage.currPhase == GamePhase.Gaming, 20f);
		return stage;
	}

	/// <summary>Steps the fight until one side dies (or done), swapping a matching pair whenever the board takes input unless told not to.</summary>
	static void Fight(StagePVPRealTime stage, Func<bool> done = null, bool swap = true)
	{
		// The predicate runs once per step. It stops on a death or on done, and otherwise swaps a
		// match only when the board takes input and no star is selected. The whole fight gets 120
		// s.
		TestGame.Until(() =>
		{
			if (!stage.FIGHTER_AI.isLive || !stage.FIGHTER_HUMEN.isLive || (done != null && done())) return true;
			if (swap && stage.situ == GameSitu.control && stage.starSrc == null) StageTests.SwapAMatch(stage);
			return false;
		}, 120f);
	}

	[Fact]
	public void ArenaListChallengeSkillsFightTheAiAndFinish()
	{
		var list = OpenList();
		Assert.Equal(Me.PvpRank.ToString(), list.labRank.text);
		var rows = list.grid.GetComponentsInChildren<ListItemView>();
		// The list shows five opponents.
		Assert.Equal(5, rows.Length);
		Assert.Equal(Global.CURR_RANKING.rankList[0].rank.ToString(), rows[0].labRank.text);
		var opp = TestGame.Server.State.FindPlayer(Global.CURR_RANKING.rankList[0].playerId);
		int gold = Me.P.gold;

		var stage = EnterFight(list);
		Assert.Equal(opp.P.name, Global.pvpData.stageAiFighterInfo.name);
		Assert.True(Me.P.gold < gold);                                          // the bought skill was paid in ReqPVP.Start
		// The server recorded the started battle as PvP under the client's battle id.
		Assert.True(Me.Battles[Global.BattleId].Pvp);
		Fight(stage);
		Assert.True(stage.FIGHTER_AI.hpBar.valueCurr < stage.FIGHTER_AI.hpBar.valueMax);            // matches hurt the AI
		Assert.True(stage.FIGHTER_HUMEN.hpBar.valueCurr < stage.FIGHTER_HUMEN.hpBar.valueMax);      // and the AI hits back
		// The winner is read before the finish, because the result screen replaces the stage.
		bool won = !stage.FIGHTER_AI.isLive;

		TestGame.Until(() => Me.Battles[Global.BattleId].Finished && Global.pvpResultData != null && Global.pvpResultData.playerDatas != null, 20f);
		Assert.Equal(won, Global.pvpResultData.isSuccess);                      // ReqPVP.Finish told the server who won
		Assert.Equal(opp.P.name, Me.PvpLog.Last().oppName);
		Assert.IsType(won ? typeof(UIVitoryPVPControl) : typeof(UIDefeatPVPControl), TestGame.Current<BaseController>());
	}

	[Fact]
	public void DefeatShowsTheOpponentAndItsRankToTryAgain()
	{
		var list = OpenList();
		var opp = TestGame.Server.State.FindPlayer(Global.CURR_RANKING.rankList[0].playerId);
		var stage = EnterFight(list);
		// With 1 hp left, the hero dies from the AI's first hit.
		stage.FIGHTER_HUMEN.hpBar.valueCurr = 1;
		lock (TestGame.Server.State) { Me.P.energy = 0; Me.P.lastEnergyRecoverTime = GameServer.State.Now(); }   // no hearts left
		Fight(stage, null, false);                                               // no moves: the AI's first hit wins
		Assert.False(stage.FIGHTER_HUMEN.isLive);

		TestGame.Until(() => TestGame.Current<UIDefeatPVPControl>() != null && Global.pvpResultData.playerDatas != null, 20f);
		var view = TestGame.FindObject<UIDefeatPVPView>();
		Assert.Equal(opp.P.name.Length > 6 ? opp.P.name.Substring(0, 6) : opp.P.name, view.lbName.text);   // long names are cut to six
		Assert.Equal(opp.PvpRank.ToString(), view.lbRank.text);
		Assert.Equal("picture_" + opp.P.head, view.spHead.spriteName);

		// A bare object named TryAgain with a collider stands for the pressed button; the view
		// reads its name and collider.
		var tryAgain = new GameObject("TryAgain");
		var button = tryAgain.AddComponent<BoxCollider>();
		// The zero hearts must reach the client before the retry is pressed.
		TestGame.Until(() => Global.USER_DATA.energy == 0);
		view.SendMessage("BtnClickEvent", tryAgain);
		StartJobsTests.Dialog("您的爱心不足，是否立即前往购买能量？");
		// A refused retry leaves the button's collider enabled.
		Assert.True(button.enabled);                                             // refused: the button takes the next try
	}

	[Fact]
	public void VictoryFinishSwapsRanksAndShowsBothRanksThenTheRefreshedList()
	{
		var list = OpenList();
		// Both ranks are taken before the fight, because a win swaps them.
		int myRank = Me.PvpRank, oppRank = Global.CURR_RANKING.rankList[0].rank;
		var stage = EnterFight(list);
		// With 1 hp, the AI dies from the first match.
		stage.FIGHTER_AI.hpBar.valueCurr = 1;
		Fight(stage);
		Assert.False(stage.FIGHTER_AI.isLive);

		TestGame.Until(() => TestGame.Current<UIVitoryPVPControl>() != null && Me.Battles[Global.BattleId].Finished && Global.isRefreshOpponentList, 20f);
		var view = TestGame.FindObject<UIVitoryPVPView>();
		// After the win the player holds the beaten opponent's rank, and the loser's row shows the
		// player's old rank.
		Assert.Equal(oppRank, Me.PvpRank);
		Assert.Equal(Global.USER_DATA.name, view.lblWinName.text);
		Assert.Equal(oppRank.ToString(), view.lblWinRank.text);
		Assert.Equal(Global.pvpData.stageAiFighterInfo.name, view.lblLoseName.text);
		Assert.Equal(myRank.ToString(), view.lblLoseRank.text);

		view.SendMessage("SureBtnClick", view.transform.Find("SureBtn").gameObject);
		// Confirming reopens the list, now reloaded for the new rank, and clears the refresh flag.
		TestGame.Until(() => TestGame.Current<ListController>() != null && Global.CURR_RANKING.currRank == oppRank && !Global.isRefreshOpponentList);
	}

	[Fact]
	public void RefreshWaitsForTheCountdownWhichOutlivesTheScreen()
	{
		var list = OpenList();
		Assert.False(list.change.isEnabled);
		Assert.Equal("btn_05_grey", list.spriteChangeBtnBg.spriteName);
		// After opening, the refresh button stays off through a three-second countdown.
		Assert.Equal("00:03", list.time.text);
		TestGame.Until(() => list.change.isEnabled);
		Assert.Equal("btn_04", list.spriteChangeBtnBg.spriteName);
		Assert.False(list.time.gameObject.activeSelf);

		Ranking before = Global.CURR_RANKING;
		list.Change();
		// A refresh loads a new ranking and starts the countdown again.
		TestGame.Until(() => Global.CURR_RANKING != before && !list.change.isEnabled);
		before = Global.CURR_RANKING;
		list.Back();
		list = OpenList(false);                                                   // reopened: the same ranking, still counting down
		// Reopening the list keeps the same ranking object and a still-running countdown, so
		// leaving the screen does not reset it.
		Assert.Same(before, Global.CURR_RANKING);
		Assert.False(list.change.isEnabled);
		TestGame.Until(() => list.change.isEnabled);
	}

	[Fact]
	public void ChallengeOfAnOpponentWhoseRankChangedShowsTheMaskAndReloadsTheList()
	{
		var list = OpenList();
		OppPlayer shown = Global.CURR_RANKING.rankList[0];
		var opp = TestGame.Server.State.FindPlayer(shown.playerId);
		var above = TestGame.Server.State.Players.First(x => x.PvpRank == shown.rank - 1);
		// The opponent and the player just above swap ranks on the server, so the shown rank no
		// longer matches.
		above.PvpRank = shown.rank;
		opp.PvpRank = shown.rank - 1;                                              // someone else's fight moved them meanwhile

		list.grid.GetComponentsInChildren<ListItemView>()[0].Challenge();
		TestGame.Until(() => list.mask.gameObject.activeSelf);
		// The server refuses the stale challenge, so the skill screen never opens.
		Assert.Null(TestGame.Current<UISkillForPvPController>());
		// Once the mask hides, the list has been reloaded and shows the other player at the old
		// rank.
		TestGame.Until(() => !list.mask.gameObject.activeSelf && Global.CURR_RANKING.rankList.Any(o => o.playerId == above.P.playerId && o.rank == shown.rank));
	}

	[Fact]
	public void PvpAiPicksItsActionFromItsListsRatesAndWeights()
	{
		var ai = (RealTimeAiFighterPVP)EnterFight(OpenList()).FIGHTER_AI;
		ai.powerBar.valueCurr = ai.powerBar.valueMax;
		// With a full power bar, the big shot is chosen before anything else.
		Assert.Equal(AttackType.bigShot, ai.GetCurrAction().attackType);        // a full bar: the big shot first
		ai.powerBar.valueCurr = 0;

		// Each entry pairs an event with a number. With one number at 0, only the other event can
		// be chosen, and the same holds for the blocks and items below.
		ai.aiEnventStack = new List<AiEventStruct> { new AiEventStruct(AiEvent.useItemDirect, 0), new AiEventStruct(AiEvent.putBlcokOnStar, 1) };
		ai.aiPutBlockStack = new List<AiPutBlockStruct> { new AiPutBlockStruct(BlockerType.ice, 0), new AiPutBlockStruct(BlockerType.chain, 4) };
		ActionStruct action = ai.GetCurrAction();
		Assert.Equal(AiEvent.putBlcokOnStar, action.aiEvent);
		Assert.Equal(GlowType.addChain, action.glowType);
		// A chain block yields the chain glow on a single star.
		Assert.Single(action.actionStars);

		Item mace = new Item(ItemType.mace, ItemWork.cube, 0), pizza = new Item(ItemType.pizza, ItemWork.cube, 3);
		ai.aiEnventStack = new List<AiEventStruct> { new AiEventStruct(AiEvent.useItemDirect, 1) };
		ai.visibleUseItemStack = new List<Item> { mace, pizza };
		// The mace's 0 leaves the pizza as the only item to use.
		Assert.Same(pizza, ai.GetCurrAction().itemDirectUse);

		ai.aiEnventStack = new List<AiEventStruct> { new AiEventStruct(AiEvent.stealAndUseItem, 0) };
		action = ai.GetCurrAction();                                            // rates adding up to nothing: a plain attack
		Assert.Equal(AiEvent.none, action.aiEvent);
		Assert.Equal(AttackType.normal, action.attackType);
	}

	[Fact]
	public void PvpAiTurnAttacksWithNoItemToUsePutsIceOnTheBoardAndStealsThePlayersItem()
	{
		var stage = EnterFight(OpenList());
		var ai = (RealTimeAiFighterPVP)stage.FIGHTER_AI;
		float heroHp = stage.FIGHTER_HUMEN.hpBar.valueCurr;
		// useItemDirect with no visible items falls back to a plain attack.
		ai.aiEnventStack = new List<AiEventStruct> { new AiEventStruct(AiEvent.useItemDirect, 1) };
		ai.visibleUseItemStack = null;                                          // no item to use: a plain attack
		ai.powerBar.valueCurr = 0;
		// A zero countdown makes the AI act on its next turn.
		ai.attackPeroidCountDown = 0;
		EngineLoop.RunFrames(150);                                              // 3 s: before the next turn
		Assert.True(stage.FIGHTER_HUMEN.hpBar.valueCurr < heroHp);

		ai.aiEnventStack = new List<AiEventStruct> { new AiEventStruct(AiEvent.putBlcokOnStar, 1) };
		ai.aiPutBlockStack = new List<AiPutBlockStruct> { new AiPutBlockStruct(BlockerType.ice, 1) };
		ai.attackPeroidCountDown = 0;
		// The ice event is confirmed once any star is under an ice cube.
		TestGame.Until(() => stage.GetStarsList().Any(s => s.IsUnderIceCube()));

		// The pizza goes on a star that is free of items and ice, so the AI can steal it.
		Star star = stage.GetStarsList().First(s => !s.itemInfo && !s.IsUnderIceCube());
		ItemInfo item = stage.gameObject.AddComponent<ItemInfo>();
		item.type = ItemType.pizza;
		item.value = 50;
		star.PutOnItem(item);
		// The AI is hurt by 100 first, so the pizza's heal can be seen.
		ai.hpBar.valueCurr -= 100;
		float hp = ai.hpBar.valueCurr;
		// Every other item is removed, so the pizza is the only one the AI can steal.
		foreach (Star s in stage.GetStarsList().Where(s => s != star && s.itemInfo)) s.DestroyItem();
		ai.aiEnventStack = new List<AiEventStruct> { new AiEventStruct(AiEvent.stealAndUseItem, 1) };
		ai.attackPeroidCountDown = 0;
		TestGame.Until(() => !star.itemInfo && ai.hpBar.valueCurr > hp);        // the pizza flew to the AI and healed it
	}

	[Fact]
	public void FightingRecordListsTheFightsWithRankOpponentAndTimeAgo()
	{
		var list = OpenList();
		OppPlayer beaten = Global.CURR_RANKING.rankList[0], lost = Global.CURR_RANKING.rankList[1];
		var req = new ReqPVP();
		// Two fights are played directly through ReqPVP without the stage: the first against the
		// top row, won, and the second against the next row, lost.
		foreach (var fight in new[] { (beaten, true), (lost, false) })
		{
			long battle = 0;
			PVPBattleAward award = null;
			req.Start(id => battle = id, fight.Item1.playerId, 0, 0, "");
			// The battle id comes back through the callback, so the test waits for it before
			// finishing.
			TestGame.Until(() => battle != 0);
			req.Finish(a => award = a, battle, 30, fight.Item2, 1, 1, "", 0, 0, "");
			TestGame.Until(() => award != null);
		}

		list.Record();
		TestGame.Until(() => TestGame.FindObject<FightingRecordItem>() != null);
		var rows = TestGame.FindObject<FightingRecordView>().grid.GetComponentsInChildren<FightingRecordItem>();
		Assert.Equal(2, rows.Length);
		Assert.Equal(new[] { lost.name, beaten.name }, rows.Select(r => r.name.text));          // newest first
		// A won fight shows the rank taken, and a lost one shows 0.
		Assert.Equal(new[] { "0", beaten.rank.ToString() }, rows.Select(r => r.ranking.text)); // the rank won, 0 when kept
		Assert.Equal(new[] { "look_lose", "look_win" }, rows.Select(r => r.icoHead.spriteName));
		Assert.Equal("picture_" + lost.head, rows[0].head.spriteName);
		// Both fights just happened, so both rows show the just-now label.
		Assert.Equal(new[] { "刚刚", "刚刚" }, rows.Select(r => r.time.text));
	}

	[Fact]
	public void RecordTimeReadsMinutesHoursAndDaysAgo()
	{
		var item = new GameObject("row").AddComponent<FightingRecordItem>();
		// SwitchTime takes Unix milliseconds, measured here against the current UTC time.
		long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), minute = 60000;
		// Five minutes and one second ago reads as 5 minutes.
		Assert.Equal("5分钟之前", item.SwitchTime(now - 5 * minute - 1000));
		// 45 minutes reads as the half-hour label.
		Assert.Equal("半小时之前", item.SwitchTime(now - 45 * minute));
		// 190 minutes is 3 h 10 min, which reads as 3 hours.
		Assert.Equal("3小时之前", item.SwitchTime(now - 190 * minute));
		// 50 hours, that is 3000 minutes, reads as 2 days.
		Assert.Equal("2天之前", item.SwitchTime(now - 50 * 60 * minute));
	}
}
