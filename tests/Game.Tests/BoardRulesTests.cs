/*
 * Checks the match-3 rules and the stage HUD at three depths. The pure helpers BombShape and
 * AutoFilling are called directly. The banner is built alone from the step stage's prefab and
 * advanced frame by frame with EngineLoop. Whole stages entered through StageTests are driven with
 * swaps, clicks and frame runs until their state settles.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BoardRulesTests
{
	[Theory]
	[InlineData("0,0 1,0 2,0 3,0 4,0", ItemType.bomb_same)]
	[InlineData("0,0 1,0 2,0 1,1 1,2", ItemType.bomb_cross)]
	[InlineData("0,0 1,0 2,0 0,1 0,2", ItemType.bomb_round)]
	[InlineData("0,0 1,0 2,0 3,0", ItemType.bomb_vertical)]
	[InlineData("0,0 0,1 0,2 0,3", ItemType.bomb_horizontal)]
	[InlineData("0,0 1,0 2,0", ItemType.none)]
	public void BombShapeGivesTheBombOfAMatchShape(string cells, ItemType bomb)
	{
		// Each "a,b" pair becomes a VectorTwo of its two numbers. Three cells in a line give none,
		// and four in a line give a line bomb whose kind depends on which coordinate changes. Five
		// in a line give the same-colour bomb, and the T and L shapes give the cross and round
		// bombs.
		var list = cells.Split(' ').Select(c => c.Split(',')).Select(p => new VectorTwo(int.Parse(p[0]), int.Parse(p[1]))).ToList();
		Assert.Equal(bomb, BombShape.GetBomb(list));
	}

	[Fact]
	public void AutoFillingColoursOnlyTheEmptyCells()
	{
		// Builds a 7x7 grid in which rows 5 and 6 are 0 (empty) and column 3 of the other rows
		// holds -1. Every other cell holds 1 + (r + 2c) % 5, a colour from 1 to 5; for example,
		// row 1, column 2 gives 1 + 5 % 5 = 1.
		int[][] grid = Enumerable.Range(0, 7).Select(r => Enumerable.Range(0, 7).Select(c => r >= 5 ? 0 : c == 3 ? -1 : 1 + (r + 2 * c) % 5).ToArray()).ToArray();
		// A deep copy is needed, because Start fills and returns the very array it was given.
		int[][] before = grid.Select(row => row.ToArray()).ToArray();
		int[][] filled = new AutoFilling(grid, 5).Start(3, 0);
		Assert.Same(grid, filled);
		// Only the 0 cells may change, and each must get a colour within the 5 passed to
		// AutoFilling. The -1 cells and all existing colours stay as they were.
		for (int r = 0; r < 7; r++)
			for (int c = 0; c < 7; c++)
				if (before[r][c] == 0) Assert.InRange(filled[r][c], 1, 5);
				else Assert.Equal(before[r][c], filled[r][c]);
	}

	/// <summary>The stage HUD's banner as the step stage's prefab holds it, in a fresh engine.</summary>
	static BannerMother Banner(int score, int step, int second, int ice = -1)
	{
		EngineLoop.Reset();
		Global.USER_DATA = new UserData();
		var stage = (GameObject)Resources.Load("holonPrefab/stageStepTimeNew");
		var banner = ((GameObject)Object.Instantiate(stage.transform.Find("banner").gameObject)).GetComponent<BannerMother>();
		// The star thresholds are 100, 200 and 300, and a goal of -1 is off. A step of -1 leaves
		// no step counter and a score of -1 no score goal, as the tests below check.
		banner.stageCondi = new StageCondition { starscoreList = new System.Collections.Generic.List<int> { 100, 200, 300 }, score = score, step = step, second = second, ice = ice };
		banner.Init();
		// One step lets the banner run a frame before the test reads it.
		EngineLoop.Step();
		return banner;
	}

	[Fact]
	public void ScoreGoalIsWonOnceTheScoreIsReachedAndFillsTheStarBars()
	{
		var banner = Banner(250, 10, -1);
		Assert.True(banner.isOnScoreCondi);
		// At 150 points the first bar (0 to 100) is full, the second (100 to 200) is half full and
		// one star is done. The goal of 250 is not yet met.
		banner.PlusScore(150);
		EngineLoop.Step();
		Assert.False(banner.CheckWin());
		Assert.Equal(1, banner.bStarLevel.bars[0].bar.ClipRect.width);
		Assert.Equal(0.5f, banner.bStarLevel.bars[1].bar.ClipRect.width);
		Assert.True(banner.bStarLevel.stars[0].isDone);
		Assert.False(banner.bStarLevel.stars[1].isDone);
		banner.PlusScore(150);
		EngineLoop.Step();
		// The second 150 brings the score to 300, which passes the goal of 250.
		Assert.True(banner.CheckWin());
		Assert.Equal(300, banner.GetScore());
		Assert.False(banner.CheckLose());
	}

	[Fact]
	public void UsingTheLastStepLoses()
	{
		var banner = Banner(250, 2, -1);
		Assert.Null(banner.bTimer);
		banner.ReduceStep();
		Assert.False(banner.CheckLose());
		banner.ReduceStep();
		// Two steps taken from two leave 0, which loses.
		Assert.Equal(0, banner.GetCurrStep());
		Assert.True(banner.CheckLose());
		// Losing is judged on the current step count, so adding steps back undoes it.
		banner.PlusStep(5);
		Assert.False(banner.CheckLose());
	}

	[Fact]
	public void RunningOutOfTimeLoses()
	{
		var banner = Banner(250, -1, 2);
		Assert.Null(banner.bStep);
		banner.ResumeTimer();
		// 120 frames are not enough to run out the two-second timer; 60 more frames are.
		EngineLoop.RunFrames(120);
		Assert.False(banner.CheckLose());
		EngineLoop.RunFrames(60);
		Assert.True(banner.CheckLose());
	}

	[Fact]
	public void IceGoalIsWonWhenEnoughIceIsBroken()
	{
		var banner = Banner(-1, 10, -1, ice: 2);
		Assert.False(banner.isOnScoreCondi);
		banner.PlusConditonCount(ConditionType.ice, 1);
		Assert.False(banner.CheckWin());
		// The chain count does not add to the ice goal of 2; only the second ice completes it.
		banner.PlusConditonCount(ConditionType.chain, 1);
		banner.PlusConditonCount(ConditionType.ice, 1);
		Assert.True(banner.CheckWin());
	}

	[Fact]
	public void SwapsThatMakeNoRunOrAreApartAreUndone()
	{
		var stage = StageTests.EnterStage<StageStepTime>(1);
		StageTests.Paint(stage);
		// Stars are indexed [row][col], so a and b are vertical neighbours, while far is two
		// columns away from a.
		Star a = stage.stars[3][2], b = stage.stars[4][2], far = stage.stars[3][4];
		StageTests.Swap(stage, a, far);                     // not neighbours: the second click only moves the selection
		Assert.Same(far, stage.starSrc);
		Assert.False(stage.isSwaped);
		StageTests.Swap(stage, a, b);
		Assert.False(stage.isSwaped);
		// The failed swap is undone: a is back in its slot and holds its own row and column again.
		Assert.Same(a, stage.stars[3][2]);
		Assert.Equal((3, 2), (a.row, a.col));
		EngineLoop.RunFrames(60);
		// After the undone swaps no step was used and no score was gained.
		Assert.Equal(25, stage.banner.GetCurrStep());
		Assert.Equal(0, stage.banner.GetScore());
	}

	[Fact]
	public void FourInARowLeavesABombOnTheMovedStar()
	{
		var stage = StageTests.EnterStage<StageStepTime>(1);
		// Each tuple is row, column, colour. Row 3 has colour 1 at columns 0, 1 and 3, and colour
		// 2 at column 2 with colour 1 just below it. Swapping those two stars makes four of colour
		// 1 in row 3.
		StageTests.Paint(stage, (3, 0, 1), (3, 1, 1), (3, 3, 1), (4, 2, 1), (3, 2, 2));
		Star moved = stage.stars[4][2];
		StageTests.Swap(stage, stage.stars[3][2], moved);
		TestGame.Until(() => moved.itemInfo != null);
		Assert.Equal(ItemType.bomb_vertical, moved.itemInfo.type);
		// The bomb sits on the star that moved, which is now in row 3.
		Assert.Same(moved, stage.stars[3][2]);
	}

	[Fact]
	public void QueuedAttackStartsAfterIdleAndTheBigShotGoesFirst()
	{
		var stage = StageTests.EnterStage<StagePVERealTime>(6);
		var hero = stage.FIGHTER_HUMEN;
		var boss = stage.FIGHTER_AI;
		// A long countdown keeps the boss from acting while the hero's attacks are checked.
		boss.attackPeroidCountDown = 100;
		hero.AttackNormal(50);
		// A normal attack is queued first and is played only once the hero is free.
		Assert.Equal("attack04", hero.attackStack.Single().attackName);
		TestGame.Until(() => hero.self.AnimationName == "attack04");
		Assert.Empty(hero.attackStack);
		// The boss bar falls to 350 once the first hit lands.
		TestGame.Until(() => boss.hpBar.valueCurr == 350);
		hero.AttackNormal(20);
		// The big shot plays at once, while the later normal attack stays queued.
		hero.BigShot(120);
		Assert.Equal("attack06", hero.self.AnimationName);
		Assert.Equal("attack04", hero.attackStack.Single().attackName);
		// Both hits, 20 and 120, come off the bar: 350 - 140.
		TestGame.Until(() => boss.hpBar.valueCurr == 350 - 140);
		Assert.Equal(0, hero.nextAttackValue);
		TestGame.Until(() => hero.attackStack.Count == 0 && hero.self.AnimationName == "adle");
		Assert.Equal(350 - 140, boss.hpBar.valueCurr);                          // the queued 20 is not counted again
	}

	[Fact]
	public void LosingToTheBossOffersAReliveBoughtWithDiamonds()
	{
		var stage = StageTests.EnterStage<StagePVERealTime>(6);
		var hero = stage.FIGHTER_HUMEN;
		stage.FIGHTER_AI.attackPeroidCountDown = 100;
		// Damage equal to the whole bar kills the hero.
		hero.HurtByItem(hero.hpBar.valueMax);
		TestGame.Until(() => TestGame.Current<LastTipController>() != null);
		Assert.False(hero.isLive);
		var tip = (LastTipView)TestGame.Current<LastTipController>().view;
		Assert.Equal(LastTipType.Relive, tip.lastTipType);
		tip.BuyClick();
		TestGame.Until(() => hero.isLive && stage.currPhase == GamePhase.Gaming);
		Assert.Equal(hero.hpBar.valueMax, hero.hpBar.valueCurr);
		// The relive is paid with 10 of the player's 50 diamonds.
		TestGame.Until(() => Global.USER_DATA.diamond == 50 - 10);
	}

	[Fact]
	public void RefreshBoughtWithInStageDiamondsReplacesEveryStar()
	{
		var stage = StageTests.EnterStage<StageStepTime>(1);
		var skill = GameObject.Find("skill_refresh").GetComponent<GameSkill>();
		EngineLoop.RunFrames(150);
		TestGame.Until(() => stage.situ == GameSitu.control);
		var before = stage.GetStarsList();
		// The price is read from the skill's own label, so the checks below follow whatever the
		// stage sets.
		int price = skill.price.number, used = Global.DiamondUsedInGame;
		TestGame.ClickAt(skill.transform.position);
		// The price comes off the stage's own diamonds and is added to Global.DiamondUsedInGame.
		Assert.Equal(50 - price, stage.stageCondition.diamond);
		Assert.Equal(used + price, Global.DiamondUsedInGame);
		Assert.Equal(49, stage.GetStarsList().Count);
		// All 49 stars of the 7x7 board are new objects; none of the old ones remains.
		Assert.Empty(stage.GetStarsList().Intersect(before));
	}
}
