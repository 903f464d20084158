/*
 * Drives the game client end to end against an in-process game server, covering the shop, gift
 * packs, mail, daily tasks, achievements and server pushes. Each test calls TestGame.EnterGame,
 * then acts through UI click handlers sent with SendMessage or through request objects, and polls
 * with TestGame.Until until client or server state changes. Server-side data is read through
 * TestGame.Server.State. Every edit to that data is made inside lock (TestGame.Server.State). Me
 * and Items are the shared lookups the tests use to compare the server's record with what the
 * screens show.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The shop, gift packs, mail, daily tasks, achievements and the server pushes.</summary>
public class ServiceTests
{
	/// <summary>
	/// Finds the server's record for the logged-in client by Global.USER_DATA.id, so assertions can
	/// compare what the server holds with the client's globals.
	/// </summary>
	static GameServer.PlayerState Me() { return TestGame.Server.State.FindPlayer(Global.USER_DATA.id); }

	/// <summary>
	/// GetComponentsInChildren includes parent itself and, by default, only active objects, in
	/// hierarchy order; rows that are hidden are therefore not counted.
	/// </summary>
	static List<T> Items<T>(GameObject parent) where T : Component { return parent.GetComponentsInChildren<T>().ToList(); }

	[Fact]
	public void ShopListsOffersBuysCoinsWithDiamondsAndLeavesAMoneyOrderUnpaid()
	{
		TestGame.EnterGame();
		var top = TestGame.FindObject<UICommonTop>();
		// The top bar's heart button opens the shop on its heart list, which is expected to hold
		// one offer with Num 5.
		top.SendMessage("ClickHeart");
		Assert.Equal(new[] { 5 }, Items<ShopItemView>(((ShopView)TestGame.Current<ShopController>().view).grid).Select(i => i.Num));
		// The heart shop is closed before the coin shop is opened from the same top bar.
		TestGame.Current<ShopController>().DoMoveBack();
		top.SendMessage("ClickCoin");
		var coins = Items<ShopItemView>(((ShopView)TestGame.Current<ShopController>().view).grid);
		Assert.Equal(new[] { 5000, 12000 }, coins.Select(i => i.Num));
		// Balances are captured first so the purchase is checked as differences: the first coin
		// offer adds 5000 gold and costs 50 diamonds.
		int gold = Global.USER_DATA.gold, diamond = Global.USER_DATA.diamond;
		coins[0].Buy();
		// The wait covers both the mask's success text and the new gold total; the diamond checks
		// after it rely on the same reply having landed.
		TestGame.Until(() => coins[0].shopMask.Info == "购买成功!" && Global.USER_DATA.gold == gold + 5000);
		Assert.Equal(diamond - 50, Global.USER_DATA.diamond);
		// The top bar label must follow the balance as well; for example, 100 diamonds before the
		// buy gives 50 in both USER_DATA and the label.
		Assert.Equal((diamond - 50).ToString(), top.lbDiamond.text);
		// No action is sent here: after the buy the client returns to the main menu by itself, and
		// the next shop is opened only after that.
		TestGame.Until(() => TestGame.Current<UIMainMenuController>() != null);

		top.SendMessage("ClickDiamond");
		var view = (ShopView)TestGame.Current<ShopController>().view;
		// The diamond offers fill the grid later, so the row count is polled until three rows
		// exist.
		TestGame.Until(() => Items<ShopItemView>(view.grid).Count == 3);
		var gem = Items<ShopItemView>(view.grid)[0];
		gem.Buy();
		TestGame.Until(() => gem.shopMask.Info == "生成订单成功，正在充值...");
		// Single asserts that the buy created exactly one order for this player on the server.
		var order = TestGame.Server.State.Orders.Single(o => o.PlayerId == Global.USER_DATA.id);
		// 100 frames pass with the order still unpaid, and the diamond balance keeps its value
		// from after the coin buy.
		EngineLoop.RunFrames(100);
		Assert.False(order.Paid);
		Assert.Equal(diamond - 50, Global.USER_DATA.diamond);
	}

	[Fact]
	public void GiftPacksShowTheirContentsAndABuyLeavesTheOrderUnpaidUntilPaid()
	{
		TestGame.EnterGame();
		TestGame.FindObject<UIMainMenuView>().SendMessage("ClickActivity");
		var view = (ExcitingActivitiesView)TestGame.Current<ExcitingActivitiesController>().view;
		TestGame.Until(() => Items<ExcitingActivitiesItemView>(view.grid.gameObject).Count == 1);
		var pack = Items<ExcitingActivitiesItemView>(view.grid.gameObject)[0];
		Assert.Equal("¥6", pack.lbPrice.text);
		// The diamond grid's sprite names are compared in child order.
		Assert.Equal(new[] { "no_y_6", "no_y_0" }, Items<UISprite>(pack.gridDiamod.gameObject).Select(s => s.spriteName));
		// Each skill row is read as its sprite name and count label joined by a space.
		Assert.Equal(new[] { "skill_missile x3", "skill_ufo x1" }, Items<ExcitingActivitiesItemSkillItemView>(pack.gridSkill.gameObject).Select(s => s.spSkill.spriteName + " " + s.lbNum.text));
		int diamond = Global.USER_DATA.diamond;
		pack.SendMessage("ClickBuy");
		TestGame.Until(() => view.shopMask.Info == "生成订单成功，正在充值...");
		var order = TestGame.Server.State.Orders.Single(o => o.PlayerId == Global.USER_DATA.id);
		EngineLoop.RunFrames(100);
		Assert.False(order.Paid);
		Assert.Equal(diamond, Global.USER_DATA.diamond);
		// MarkOrderPaid settles the order by its token and reports whether it did so. Only after
		// this does the client show success and add 60 diamonds.
		Assert.True(TestGame.Server.MarkOrderPaid(order.Token));
		TestGame.Until(() => view.shopMask.Info == "充值成功!" && Global.USER_DATA.diamond == diamond + 60);
		TestGame.Until(() => TestGame.Current<UIMainMenuController>() != null);
	}

	[Fact]
	public void MailIsListedReadItsAttachmentsReceivedAndDeletedAndTheNewMailPushMarksMail()
	{
		TestGame.EnterGame();
		// Login alone must raise Global.isNewMail, because the player already has one unread mail
		// waiting.
		TestGame.Until(() => Global.isNewMail);
		TestGame.FindObject<UIMainMenuView>().SendMessage("ShowEmail");
		var view = (NewUIEmailView)TestGame.Current<NewUIEmailControl>().view;
		TestGame.Until(() => Items<NewUIEmailItem>(view.parentObj).Count == 1);
		var row = Items<NewUIEmailItem>(view.parentObj)[0];
		Assert.Equal("欢迎", row.lblName.text);
		// The row's child object named new is the unread marker.
		Assert.True(row.transform.Find("new").gameObject.activeSelf);
		int gold = Global.USER_DATA.gold, diamond = Global.USER_DATA.diamond;
		row.SendMessage("OnClick");
		// Opening the mail clears the client's flag and sets the server's isRead to 1 in the same
		// exchange.
		TestGame.Until(() => !Global.isNewMail && Me().Mails[0].isRead == 1);
		var read = view.GetComponentInChildren<ReadAndHandlerEmail>();
		// Only the labels named num carry the amounts. These are 500 gold, 10 diamonds and 2 of
		// goods 6042, as the checks below confirm.
		Assert.Equal(new[] { "500", "10", "2" }, Items<UILabel>(read.awardParentObj).Where(l => l.name == "num").Select(l => l.text));
		// ClickEventHandler receives the pressed button object; passing the attach child claims
		// the attachments.
		read.SendMessage("ClickEventHandler", read.transform.Find("attach").gameObject);
		TestGame.Until(() => TestGame.FindObject<MessagerView>() != null && TestGame.FindObject<MessagerView>().lbcontent.text == "领取奖励成功");
		TestGame.FindObject<MessagerView>().SendMessage("ClickOK");
		// Gold and the pack count are polled after the result dialog is closed. A claimed mail is
		// then gone from both the server's list and Global.MailData.
		TestGame.Until(() => Global.USER_DATA.gold == gold + 500 && Global.playerExtra.packList.Single(p => p.goodsId == 6042).goodsCount == 2);
		Assert.Equal(diamond + 10, Global.USER_DATA.diamond);
		Assert.Empty(Me().Mails);
		Assert.Empty(Global.MailData);

		// A second mail is added directly to server state. QueryOtherInfo then brings the push
		// that marks mail as new, and the open view refills with that one row.
		lock (TestGame.Server.State) Me().Mails.Add(new GameServer.Mail { id = 999, title = "新邮件", content = "", senderName = "系统", awardlist = new List<GameServer.MailAward>() });
		new ReqLogin().QueryOtherInfo(b => { });
		TestGame.Until(() => Global.isNewMail && Items<NewUIEmailItem>(view.parentObj).Count == 1);
		Assert.Equal("新邮件", Items<NewUIEmailItem>(view.parentObj)[0].lblName.text);
	}

	/// <summary>
	/// Starts a stage battle, waits for the battle id from the Start callback, then reports that
	/// battle finished as a win. The Finish reply is not awaited, so callers wait on its effects.
	/// </summary>
	static void WinABattle()
	{
		// 0 means no id has arrived yet; the wait below ends when the Start callback overwrites
		// it.
		long battle = 0;
		new ReqBattle().Start(id => battle = id, 1, 1, 0, 0, 0, "");
		TestGame.Until(() => battle != 0);
		new ReqBattle().Finish(a => { }, battle, 30, true, 1, 1000, 0, 0, new List<int>(), "", 0, 0, "");
	}

	[Fact]
	public void DailyTasksShowProgressGiveTheAwardAndTheBonusChestAndFinishedMissionsToast()
	{
		var menu = TestGame.EnterGame();
		// Missions 2 and 3 are preset to status 2 (claimed), which leaves only mission 1. The
		// battle win completes that mission, so progress reads 3 / 3.
		lock (TestGame.Server.State) { Me().MissionStatus[2] = 2; Me().MissionStatus[3] = 2; }
		WinABattle();
		// The toast and the isNewMission flag both come from the mission update that the win
		// triggers.
		TestGame.Until(() => TestGame.FindObject<ToastTaskView>() != null && Global.isNewMission);
		Assert.Equal("初次闯关", TestGame.FindObject<ToastTaskView>().lbContent.text);
		TestGame.FindObject<UIMainMenuView>().SendMessage("ClickUsual");
		var view = (UITaskView)TestGame.Current<UITaskController>().view;
		TestGame.Until(() => view.itemViews != null && view.itemViews.Count == 3);
		Assert.Equal("3 / 3", view.lbProgress.text);
		// Row 0 is the newly finished mission; its title, current and max labels, and button
		// sprite are joined into one string.
		Assert.Equal("初次闯关 1/1 btn_get", view.itemViews[0].lbTitle.text + " " + view.itemViews[0].lbCur.text + view.itemViews[0].lbMax.text + " " + view.itemViews[0].spBtnState.spriteName);
		int gold = Global.USER_DATA.gold;
		view.itemViews[0].SendMessage("ClickGift");
		TestGame.Until(() => TestGame.FindObject<MessagerView>() != null && TestGame.FindObject<MessagerView>().lbcontent.text == "领取奖励成功：100金币");
		TestGame.FindObject<MessagerView>().SendMessage("ClickOK");
		// With all three missions claimed, the big gift sprite appears; the 100 gold reward is
		// checked as a difference.
		TestGame.Until(() => Global.USER_DATA.gold == gold + 100 && view.spGift.spriteName == "gift_big");
		Assert.Equal("btn_received", view.itemViews[0].spBtnState.spriteName);

		// Clicking the view's own gift opens the bonus chest.
		view.SendMessage("ClickGift");
		var chest = TestGame.FindObject<WinTaskRewardView>();
		chest.items[0].SendMessage("ClickRewardItem");
		// Revealing a reward hides its animation, and the back button then shows.
		TestGame.Until(() => !chest.items[0].skAnima.gameObject.activeSelf);
		Assert.True(chest.goBtnBack.activeSelf);
		Assert.Equal(2, Me().Bonus);
		// The revealed text must be one of the server's bonus pool entries, written as x followed
		// by the entry's num.
		Assert.Contains(chest.items[0].lbcontent.text, TestGame.Server.State.BonusPool.Select(a => "x" + a.num));
		chest.SendMessage("ClickOK");
		TestGame.Until(() => view.goGiftReady.activeSelf);                    // closed after the claim: the list reloads
		view.SendMessage("ClickBack");
		TestGame.FindObject<UIMainMenuView>().SendMessage("ClickUsual");
		view = (UITaskView)TestGame.Current<UITaskController>().view;
		// Reopening the task screen must show the gift as ready again, so that state comes from
		// the reloaded list and not from the earlier view alone.
		TestGame.Until(() => view.goGiftReady.activeSelf);
	}

	[Fact]
	public void AchievementsAreListedInTabsAndANewAchievementShowsItsAnimation()
	{
		TestGame.EnterGame();
		TestGame.FindObject<UIMainMenuView>().SendMessage("ClickTrophy");
		var view = (UIAchievementView)TestGame.Current<UIAchievementControl>().view;
		// The tabs are sorted by achiType and captured before the lists load. The same objects are
		// read again after the battle.
		var tabs = view.GetComponentsInChildren<CreateAchievement>().OrderBy(t => t.achiType).ToList();
		// view.count reaching 4 is the sign that all four tabs have loaded.
		TestGame.Until(() => view.count == 4);
		// Item names are Achievement| followed by an id; every item in the third tab starts with
		// Achievement|2.
		Assert.Equal(new[] { 12, 6, 4, 2 }, tabs.Select(t => Items<UIAchievementItemView>(t.parentObj).Count));
		Assert.All(Items<UIAchievementItemView>(tabs[2].parentObj), i => Assert.StartsWith("Achievement|2", i.name));
		var first = Items<UIAchievementItemView>(tabs[0].parentObj).Single(i => i.name == "Achievement|2001");
		// The name label wraps the title in an NGUI colour tag, and the icon reads lock until the
		// achievement is reached.
		Assert.Equal("[647782]初战告捷[-]", first.transform.Find("Name").GetComponent<UILabel>().text);
		Assert.Equal("lock", first.transform.Find("icon").GetComponent<UISprite>().spriteName);

		WinABattle();
		TestGame.Until(() => TestGame.FindObject<AchievementAnimation>() != null && TestGame.FindObject<AchievementAnimation>().lbName.text == "初战告捷");
		Assert.True(Global.IsHaveNewAchievement);
		// After the win, the first tab still holds 12 items with 2001 first, but its icon has
		// changed from lock to ach_pve.
		TestGame.Until(() => Items<UIAchievementItemView>(tabs[0].parentObj).Count == 12 && Items<UIAchievementItemView>(tabs[0].parentObj)[0].name == "Achievement|2001");
		Assert.Equal("ach_pve", Items<UIAchievementItemView>(tabs[0].parentObj)[0].transform.Find("icon").GetComponent<UISprite>().spriteName);
	}

	[Fact]
	public void ServerPushesReachGlobalAndTheScreensEvents()
	{
		TestGame.EnterGame();
		var ev = GlobalManager.instance.eventController;
		// Each handler appends a short tag, so the order of all pushes can be compared as one
		// list.
		var got = new List<string>();
		ev.PushNoticeEvent += l => got.Add("notice " + l[0].body);
		ev.PushPlayerInfoEvent += p => got.Add("player");
		ev.PushFighterUpdateEvent += l => got.Add("fighter " + l.Count);
		ev.PushPackUpdateEvent += l => got.Add("pack");
		ev.PushExtendUpdateEvent += e => got.Add("extend " + e.maxSection);
		// Five requests each lead to pushes: an info query, a gift code, a fighter unlock, a mall
		// buy and a battle win.
		new ReqLogin().QueryOtherInfo(b => { });
		new ReqSetting().GiftCode(b => { }, "GIFT100");
		new ReqFighter().UnlockFighter(f => { }, 2);
		new ReqMall().Buy(b => { }, 4, 1);
		WinABattle();
		// The extend push from the battle is the one awaited before the checks.
		TestGame.Until(() => got.Contains("extend 1"));
		// Only the first six tags are compared in order; anything after them, such as the extend
		// tag, is checked separately.
		Assert.Equal(new[] { "notice 欢迎来到游戏！", "player", "player", "fighter 2", "pack", "player" }, got.Take(6));
		Assert.Equal(40, Global.USER_DATA.diamond);
		Assert.Equal("40", TestGame.FindObject<UICommonTop>().lbDiamond.text);
		// After the pushes, both globals and the top bar label hold the updated values.
		Assert.Equal(1, Global.playerExtra.packList.Single(p => p.goodsId == 6042).goodsCount);
		Assert.Equal(1, Global.extra.maxSection);
	}

	[Theory]
	[InlineData(2, "您的钻石不足，是否立即前往购买钻石？", ShopType.GEM)]
	[InlineData(5, "您的金币不足，是否立即前往购买金币？", ShopType.COIN)]
	public void ABuyWithoutEnoughDiamondsOrGoldOffersTheirShop(int mallId, string text, ShopType shop)
	{
		TestGame.EnterGame();
		// The buy goes straight to the mall request, with no shop screen open. The server refuses
		// it and the client offers the shop for the missing currency.
		new ReqMall().Buy(b => { }, mallId, 1);
		TestGame.Until(() => TestGame.FindObject<MessagerView>() != null && TestGame.FindObject<MessagerView>().lbcontent.text == text);
		// Confirming the dialog opens the shop whose type each case names.
		TestGame.FindObject<MessagerView>().SendMessage("ClickOK");
		Assert.Equal(shop, TestGame.Current<ShopController>().shopType);
		// The server still holds 50 diamonds and 1000 gold, so the refused buy took nothing.
		Assert.Equal(50, Me().P.diamond);
		Assert.Equal(1000, Me().P.gold);
	}

	[Fact]
	public void MailShowsTenRowsAPageAndTheNextPageWhenDraggedToTheEnd()
	{
		TestGame.EnterGame();
		// 24 mails with ids 1000 to 1023 are added, which together with the welcome mail makes 25
		// in Global.MailData.
		lock (TestGame.Server.State)
			for (int i = 0; i < 24; i++) Me().Mails.Add(new GameServer.Mail { id = 1000 + i, title = "m" + i, content = "", senderName = "系统", awardlist = new List<GameServer.MailAward>() });
		TestGame.FindObject<UIMainMenuView>().SendMessage("ShowEmail");
		var view = (NewUIEmailView)TestGame.Current<NewUIEmailControl>().view;
		var scroll = view.parentObj.transform.parent.GetComponent<UIScrollView>();
		TestGame.Until(() => Global.MailData.Count == 25);
		// Rows are named by mail id and listed with the highest id first: 1023, then 1022.
		Assert.Equal(new[] { "1023", "1022" }, Items<NewUIEmailItem>(view.parentObj).Take(2).Select(r => r.name));
		// Only the first page of 10 rows is built at first.
		Assert.Equal(10, Items<NewUIEmailItem>(view.parentObj).Count);
		// A drag that ends while the scroll bar is not at the end loads nothing.
		scroll.onDragFinished();
		Assert.Equal(10, Items<NewUIEmailItem>(view.parentObj).Count);
		// With the bar at 1, each finished drag adds the next page: 10 rows, then 20, then 25, the
		// last page holding the remaining 5.
		view.scrollBar.value = 1;
		scroll.onDragFinished();
		Assert.Equal(20, Items<NewUIEmailItem>(view.parentObj).Count);
		view.scrollBar.value = 1;
		scroll.onDragFinished();
		Assert.Equal(25, Items<NewUIEmailItem>(view.parentObj).Count);
	}

	[Fact]
	public void TasksAreOrderedClaimableThenNotReachedThenClaimed()
	{
		TestGame.EnterGame();
		// Mission 1 is claimed (2), mission 3 is claimable (1) and mission 2 stays at 0. Rows then
		// sort claimable, not reached, claimed, and progress counts both statuses 1 and 2, giving
		// 2 / 3.
		lock (TestGame.Server.State) { Me().MissionStatus[1] = 2; Me().MissionStatus[3] = 1; }
		TestGame.FindObject<UIMainMenuView>().SendMessage("ClickUsual");
		var view = (UITaskView)TestGame.Current<UITaskController>().view;
		TestGame.Until(() => view.itemViews != null && view.itemViews.Count == 3);
		Assert.Equal(new[] { "竞技挑战 btn_get", "闯关能手 btn_go", "初次闯关 btn_received" }, view.itemViews.Select(i => i.lbTitle.text + " " + i.spBtnState.spriteName));
		Assert.Equal("2 / 3", view.lbProgress.text);
		Assert.True(Global.isNewMission);
		view.itemViews[1].SendMessage("ClickGift");                               // a stage task below the arena's level
		// The button of a row that is not reached leads to the section screen.
		TestGame.Until(() => TestGame.Current<SectionController>() != null);
	}

	[Fact]
	public void AMissionThisClientHasNoTaskInfoForLeavesTheRowsInOrderWhenTheListReloads()
	{
		TestGame.EnterGame();
		// Goal 9 has no task info on the client. It is placed first on the server's list with
		// status 0, and mission 3 is claimable.
		var unknown = new GameServer.Goal { Id = 9, Stat = "pveWin", Target = 5, Gold = 10 };
		lock (TestGame.Server.State) { TestGame.Server.State.Missions.Insert(0, unknown); Me().MissionStatus[9] = 0; Me().MissionStatus[3] = 1; }
		try
		{
			TestGame.FindObject<UIMainMenuView>().SendMessage("ClickUsual");
			var view = (UITaskView)TestGame.Current<UITaskController>().view;
			// Three rows are still shown, because the mission without task info gets none.
			TestGame.Until(() => view.itemViews != null && view.itemViews.Count == 3);
			// Row 0 is claimable mission 3, whose reward is 200 gold.
			view.itemViews[0].SendMessage("ClickGift");
			TestGame.Until(() => TestGame.FindObject<MessagerView>() != null && TestGame.FindObject<MessagerView>().lbcontent.text == "领取奖励成功：200金币");
			TestGame.FindObject<MessagerView>().SendMessage("ClickOK");
			// After the claim the list reloads and mission 3 moves to the end as claimed, while
			// the other two keep their order.
			TestGame.Until(() => view.itemViews[2].lbTitle.text == "竞技挑战");
			Assert.Equal(new[] { "初次闯关 btn_go", "闯关能手 btn_go", "竞技挑战 btn_received" }, view.itemViews.Select(i => i.lbTitle.text + " " + i.spBtnState.spriteName));
		}
		finally { lock (TestGame.Server.State) TestGame.Server.State.Missions.Remove(unknown); }
	}

	[Fact]
	public void ARefusedClaimShowsTheListAgainAndAMailReceivedElsewhereOpensWithoutItsClaim()
	{
		TestGame.EnterGame();
		TestGame.FindObject<UIMainMenuView>().SendMessage("ShowEmail");
		var view = (NewUIEmailView)TestGame.Current<NewUIEmailControl>().view;
		TestGame.Until(() => Items<NewUIEmailItem>(view.parentObj).Count == 1);
		var row = Items<NewUIEmailItem>(view.parentObj)[0];
		row.SendMessage("OnClick");
		TestGame.Until(() => !Global.isNewMail);
		var read = view.GetComponentInChildren<ReadAndHandlerEmail>();
		lock (TestGame.Server.State) Me().Mails[0].isReceive = 1;               // received on another device meanwhile
		read.SendMessage("ClickEventHandler", read.transform.Find("attach").gameObject);
		// The refused claim destroys the read panel; Unity's overloaded equality then makes the
		// reference compare equal to null.
		TestGame.Until(() => read == null);
		// The list panel is back at full scale.
		Assert.Equal(Vector3.one, view.showAllEmailObj.transform.localScale);

		// Opening the same mail again brings a new read panel whose attach button hides, because
		// the server now reports the attachments as received.
		row.SendMessage("OnClick");
		TestGame.Until(() => view.GetComponentInChildren<ReadAndHandlerEmail>() != null);
		GameObject attach = view.GetComponentInChildren<ReadAndHandlerEmail>().transform.Find("attach").gameObject;
		TestGame.Until(() => !attach.activeSelf);
	}
}
