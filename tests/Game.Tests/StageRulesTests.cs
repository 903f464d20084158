/*
 * Plays stages through the StageTests helpers. EnterStage loads a section, Paint lays known
 * colours, Swap clicks two stars, and TestGame.Until waits on board state such as stage.situ
 * returning to control. The tests cover the missile and UFO skills paid with in-stage diamonds,
 * ice, falling stars, iron blocks, chains, idle hints, combos and the time countdown. A star
 * reference comparing equal to null, through Unity's overloaded equality, is the sign that the
 * star was destroyed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StageRulesTests
{
	/// <summary>A skill button of the stage's bar, once its cooldown is over and the board is in control.</summary>
	static GameSkill Skill(Stage stage, string name)
	{
		// The button is found by object name first. The 150 frames let its cooldown end, and the
		// wait for control keeps the later click out of a fall or check.
		var skill = GameObject.Find(name).GetComponent<GameSkill>();
		EngineLoop.RunFrames(150);
		TestGame.Until(() => stage.situ == GameSitu.control);
		return skill;
	}

	/// <summary>The goal banner's count, as its three digit sprites show it.</summary>
	static string ConditionCount(Stage stage) { return string.Concat(stage.banner.bCondi.numSpCurrList.Take(3).Select(n => n.CurrentSprite.name.Last())); }

	/// <summary>
	/// With the usual Paint cells, where (3,0), (3,1) and (4,2) have colour 1 and (3,2) has colour
	/// 2, the 1 moving up into row 3 makes 1-1-1 across columns 0 to 2.
	/// </summary>
	static void SwapRowThree(Stage stage) { StageTests.Swap(stage, stage.stars[3][2], stage.stars[4][2]); }

	[Fact]
	public void MissileClickedOnTheSkillBarIsPaidWithInStageDiamondsAndBlowsTheMiddleOfTheBoard()
	{
		var stage = StageTests.EnterStage<StageStepTime>(1);
		var skill = Skill(stage, "skill_missile");
		StageTests.Paint(stage);
		// Four cells inside the blast and one corner outside it; the corner must survive as the
		// same object.
		Star[] area = { stage.stars[0][2], stage.stars[2][1], stage.stars[3][5], stage.stars[4][4] };
		Star corner = stage.stars[0][0];
		int price = skill.price.number, diamonds = stage.stageCondition.diamond;
		// A non-zero price makes the diamond check below meaningful.
		Assert.True(price > 0);
		TestGame.ClickAt(skill.transform.position);
		Assert.Equal(diamonds - price, stage.stageCondition.diamond);
		var drop = TestGame.FindObject<BombNuclear>();
		// The bomb is played on the stage's upper animation layer.
		Assert.Contains(drop, stage.uplayerAnimations);
		TestGame.Until(() => area.All(s => s == null));
		Assert.Same(corner, stage.stars[0][0]);
		TestGame.Until(() => stage.situ == GameSitu.control);
		// After the refill the board is full again: 7 × 7 = 49 stars.
		Assert.Equal(49, stage.GetStarsList().Count);
	}

	[Fact]
	public void UfoBoughtWithInStageDiamondsShootsFifteenStarsWhichAreThenRemoved()
	{
		var stage = StageTests.EnterStage<StageStepTime>(1);
		var skill = Skill(stage, "skill_ufo");
		StageTests.Paint(stage);
		int price = skill.price.number, diamonds = stage.stageCondition.diamond;
		TestGame.ClickAt(skill.transform.position);
		Assert.Equal(diamonds - price, stage.stageCondition.diamond);
		var ufo = TestGame.FindObject<Ufo>();
		var targets = ufo.starTargets.ToList();
		// The UFO picks 15 distinct targets.
		Assert.Equal(15, targets.Distinct().Count());
		TestGame.Until(() => targets.All(s => s == null));
		// Counts the effect objects by name, taking blast2 and every name that starts with
		// broken_.
		System.Func<int> blasts = () => Object.FindObjectsOfType<Transform>().Count(t => t.name == "blast2" || t.name.StartsWith("broken_"));
		Assert.True(blasts() >= 15);
		TestGame.Until(() => stage.situ == GameSitu.control);
		Assert.Equal(49, stage.GetStarsList().Count);
		// The score is at least 100 per star shot: 15 × 100 = 1500.
		Assert.True(stage.banner.GetScore() >= 15 * 100);
		TestGame.Until(() => blasts() == 0);                                    // each effect ends itself
	}

	[Fact]
	public void IceOfTheDoorsLayoutBreaksOnlyUnderARunAndCountsForTheIceGoal()
	{
		var stage = StageTests.EnterStage<StageStepTime>(2);
		// In section 2's layout, row 3 has ice under columns 2 to 6.
		Assert.Equal(new[] { 2, 3, 4, 5, 6 }, Enumerable.Range(0, 7).Where(c => stage.IsUnderIceCube(3, c)));
		// The swap forms 1-1-1 across (3,0) to (3,2), so of the iced cells only (3,2) lies under
		// the run and (3,3) keeps its ice.
		StageTests.Paint(stage, (3, 0, 1), (3, 1, 1), (4, 2, 1), (3, 2, 2));
		SwapRowThree(stage);
		TestGame.Until(() => !stage.IsUnderIceCube(3, 2));
		Assert.True(stage.IsUnderIceCube(3, 3));
		Assert.Contains(BlockerType.ice, stage.achievement.blockerRemoved);
		TestGame.Until(() => stage.situ == GameSitu.control);
		// The goal count ends in 001: one ice broken.
		Assert.EndsWith("001", ConditionCount(stage));
	}

	[Fact]
	public void ForcedFillsAreFallingStarsAndOneReachingTheBottomRowCountsForTheGoal()
	{
		var stage = StageTests.EnterStage<StageStepTime>(4);
		// No falling star exists before the first refill.
		Assert.Empty(stage.fallStarList);
		// A run of three in rows 0-2 of column 3: the stage's first refill (fill index 0) falls in at (4, 3).
		System.Action runUnder = () =>
		{
			StageTests.Paint(stage, (0, 3, 1), (1, 3, 1), (2, 4, 1), (2, 3, 2));
			StageTests.Swap(stage, stage.stars[2][3], stage.stars[2][4]);
		};
		runUnder();
		TestGame.Until(() => stage.situ == GameSitu.control && stage.fallStarList.Count > 0);
		Star fall = stage.fallStarList[0];
		Assert.Equal(("star_Fall", 3), (fall.name, fall.col));
		while (fall != null)   // runs under it till it reaches row 0, where it is taken off
		{
			int row = fall.row;
			// From row 3 up, another run in rows 0 to 2 of column 3 lowers the star by three.
			// Lower down, a run on row 0 lowers it by one; (0,0) is painted 3 so that run stays
			// exactly three long.
			if (row >= 3) runUnder();
			else
			{
				StageTests.Paint(stage, (0, 0, 3), (0, 1, 1), (0, 2, 1), (0, 4, 1), (0, 3, 2));   // 1-1-1 on row 0
				StageTests.Swap(stage, stage.stars[0][3], stage.stars[0][4]);
			}
			// Each pass waits until the star is below its old row with the board back in control,
			// or until it is gone.
			TestGame.Until(() => fall == null || (fall.row < row && stage.situ == GameSitu.control));
		}
		TestGame.Until(() => fall == null && stage.situ == GameSitu.control);
		Assert.InRange(int.Parse(ConditionCount(stage)), 1, 3);   // a cascade may bring down another
	}

	[Fact]
	public void AnIronBlockJoinsNoRunSoTheSwapIsUndone()
	{
		var stage = StageTests.EnterStage<StageStepTime>(1);
		// Moving (3,1) down would make 1-1-1 on row 4, but (4,2) becomes iron first.
		StageTests.Paint(stage, (4, 0, 1), (3, 1, 1), (4, 2, 1));
		stage.CreateIronBlock(4, 2);                                            // as the fighters' block put (GlowType.addIronBlock) lays it
		Star a = stage.stars[3][1], b = stage.stars[4][1];
		StageTests.Swap(stage, a, b);
		// isSwaped false and a back in its cell show the swap was undone; 60 frames later the
		// score is still 0.
		Assert.False(stage.isSwaped);
		Assert.Same(a, stage.stars[3][1]);
		EngineLoop.RunFrames(60);
		Assert.Equal(0, stage.banner.GetScore());
	}

	[Fact]
	public void ARunThroughTheChainsOfTheDoorsLayoutBreaksThemKeepsTheStarsAndCountsEachForTheChainGoal()
	{
		var stage = StageTests.EnterStage<StageStepTime>(5);
		StageTests.Paint(stage, (4, 1, 2), (3, 1, 1), (4, 2, 1), (4, 3, 1));        // once the board has settled: its own check broke none
		// In section 5, row 4 has chains at columns 2 to 5.
		Star[] chained = Enumerable.Range(0, 7).Select(c => stage.stars[4][c]).Where(s => s.IsUnderChain()).ToArray();
		Assert.Equal(new[] { 2, 3, 4, 5 }, chained.Select(s => s.col));
		Star mover = stage.stars[3][1];
		StageTests.Swap(stage, mover, stage.stars[4][1]);                       // 1-1-1 on row 4, two of them chained
		TestGame.Until(() => !chained[0].IsUnderChain() && !chained[1].IsUnderChain());
		// The moved star loses no chain and is destroyed, while chained[0] and chained[1] lose
		// their chains but stay.
		TestGame.Until(() => mover == null);
		Assert.True(chained[0] != null && chained[1] != null);
		Assert.Contains(BlockerType.chain, stage.achievement.blockerRemoved);
		TestGame.Until(() => stage.situ == GameSitu.control);
		// The goal starts at 4 chains, so it shows 4 minus the chains left, padded to three
		// digits; two broken gives 002.
		Assert.Equal((4 - stage.GetStarsList().Count(s => s.IsUnderChain())).ToString("D3"), ConditionCount(stage));   // a cascade may break more
	}

	[Fact]
	public void AnIdleBoardHintsAMatchingSwapAfterTwoSeconds()
	{
		var stage = StageTests.EnterStage<StageStepTime>(7);  // a section without a guide
		StageTests.Paint(stage, (3, 0, 1), (3, 1, 1), (4, 2, 1), (3, 2, 2));
		TestGame.Until(() => stage.situ == GameSitu.control);
		// 50 frames are too few for the hint, which comes only after a longer wait.
		EngineLoop.RunFrames(50);
		Assert.False(stage.isOnHint);
		TestGame.Until(() => stage.isOnHint);
		Assert.True(stage.hintStarList.Count >= 3);
		// Every hinted star has the same colour id.
		Assert.Single(stage.hintStarList.Select(s => s.currColorId).Distinct());
	}

	[Fact]
	public void ComboCountsTheStarsOfEveryCascadeOfOneSwap()
	{
		var stage = StageTests.EnterStage<StageStepTime>(1);
		// The swap makes 1-1-1 on row 3; the falls then line up 5-5-5 with the unmoved (3,3).
		StageTests.Paint(stage, (3, 0, 1), (3, 1, 1), (4, 2, 1), (3, 2, 5), (4, 1, 5), (4, 0, 3));
		int best = 0;
		SwapRowThree(stage);
		// The peak of removeCount is kept because it falls back to 0 once the board settles. Six
		// is the swap's three stars plus the cascade's three.
		TestGame.Until(() => (best = System.Math.Max(best, stage.removeCount)) >= 6);
		Assert.True(TestGame.FindObject<Combo>() != null);
		TestGame.Until(() => stage.situ == GameSitu.control);
		Assert.True(stage.achievement.bestCombo >= 6);
		Assert.Equal(0, stage.removeCount);
		Assert.Null(TestGame.FindObject<Combo>());
	}

	[Fact]
	public void TimeStageCountsDownOnlyWhileInControl()
	{
		var stage = StageTests.EnterStage<StageStepTime>(3);
		// A time stage has no step counter and starts at 60 seconds.
		Assert.Null(stage.banner.bStep);
		Assert.Equal(60, stage.banner.GetCurrTimeSec());
		StageTests.Paint(stage, (3, 0, 1), (3, 1, 1), (4, 2, 1), (3, 2, 2));
		SwapRowThree(stage);
		TestGame.Until(() => stage.situ == GameSitu.check);
		// One more frame passes so the reading is taken after the check began.
		EngineLoop.Step();
		int paused = stage.banner.GetCurrTimeSec();
		// The assertion inside the poll checks, on every frame until control returns, that the
		// time has not moved.
		TestGame.Until(() => { Assert.Equal(paused, stage.banner.GetCurrTimeSec()); return stage.situ == GameSitu.control; });
		EngineLoop.RunFrames(500);
		// 500 frames in control take 9 to 11 seconds off the timer, allowing for frame timing.
		Assert.InRange(stage.banner.GetCurrTimeSec(), paused - 11, paused - 9);
	}
}
