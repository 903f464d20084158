/*
 * Holds the stage helpers that StageRulesTests shares, along with tests of section data, the step
 * stage, the boss stage, dialogue and guides. EnterStage logs in, queries the section define,
 * fills the Global section state and loads the stage, returning once it reaches Gaming. Paint then
 * lays a fixed colour pattern, while Swap and SwapAMatch play moves by clicking stars. SwapAMatch
 * uses Run to find runs of three by comparing star names.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class StageTests
{
	/// <summary>Logs in, picks the role, gets the section from the servers' stand-in as the door does and loads the sPVE scene.</summary>
	internal static T EnterStage<T>(int section) where T : Stage
	{
		TestGame.EnterGame();
		TestGame.FindObject<UIMainMenuView>().SetSelectRoleInfo();
		SectionDefine define = null;
		// The first number passed is (section - 1) / 6 + 1, so sections 1 to 6 give 1 and sections
		// 7 and 11 give 2.
		new ReqBattle().QuerySectionDefine(d => define = d, (section - 1) / 6 + 1, section);
		TestGame.Until(() => define != null);
		Global.CURR_SECTION_DEFINE = define;
		Global.CURR_SECTIONDATA = new SectionData(define);
		// An empty list enters the stage with no bought skills.
		SectionData.SetUserBuySkill(new System.Collections.Generic.List<int>());
		Global.Stage_Type = Global.Stage_TypePVE;
		new FightingBeforeLoadingController(FightingType.PVE);
		// Both waits pass 20f, a longer limit than the default polls, to cover scene loading.
		TestGame.Until(() => TestGame.FindObject<T>() != null, 20f);
		T stage = TestGame.FindObject<T>();
		TestGame.Until(() => stage.currPhase == GamePhase.Gaming, 20f);
		return stage;
	}

	[Fact]
	public void SectionDataFromTheDoorsDefineHoldsItsGoalStepsTimeStarsScoreRulesAndSkillEffects()
	{
		TestGame.EnterGame();
		TestGame.FindObject<UIMainMenuView>().SetSelectRoleInfo();
		SectionDefine define = null;
		new ReqBattle().QuerySectionDefine(d => define = d, 1, 2);
		TestGame.Until(() => define != null);
		StageCondition condition = new SectionData(define).stageCondition;
		Assert.Equal(",,5,," + condition.score, define.goal);                   // the ice goal and the score slot
		Assert.Equal(5, condition.ice);
		Assert.Equal(-1, condition.pickupBomb);
		Assert.Equal(define.step, condition.step);
		Assert.Equal(define.second, condition.second);
		Assert.Equal(define.starScore, condition.starscoreList);
		// blockScore and blockDamage must be the same objects as the system config's, not copies.
		Assert.Same(Global.SYS_CONFIG.blockScore, condition.blockScore);
		Assert.Same(Global.SYS_CONFIG.blockDamage, condition.blockDamage);

		SkillEffect effect = Global.SYS_CONFIG.skillConfig.First(s => s.id == 6022).skillEffect;
		var culture = (CultureInfo)CultureInfo.InvariantCulture.Clone();       // a device whose decimals take a comma
		culture.NumberFormat.NumberDecimalSeparator = ",";
		culture.NumberFormat.NumberGroupSeparator = ".";
		// The current culture and the effect's value are saved so the finally block can restore
		// both.
		CultureInfo before = CultureInfo.CurrentCulture;
		string value = effect.effectValue;
		CultureInfo.CurrentCulture = culture;
		effect.effectValue = "2.5";
		// GetSkillType must read 2.5 written with a point, even under a culture that uses a comma.
		try { Assert.Equal(2.5f, SectionData.GetSkillType(6022).effectValue); }
		finally { CultureInfo.CurrentCulture = before; effect.effectValue = value; }
	}

	/// <summary>
	/// One mouse press: the button is held down for one frame and released on the next.
	/// </summary>
	static void Click()
	{
		Input.mouseButtonDown[0] = true;
		EngineLoop.Step();
		Input.mouseButtonDown[0] = false;
		EngineLoop.Step();
	}

	/// <summary>Paints the settled board with the game's own star prefabs: no run anywhere, colour(r, c) = 1 + (r + 2c) % 5.
	/// Falling stars are left as they are.</summary>
	internal static void Paint(Stage stage, params (int row, int col, int colour)[] cells)
	{
		// Waiting for control keeps any star from being mid-fall while it is repainted.
		TestGame.Until(() => stage.situ == GameSitu.control);
		for (int r = 0; r < 7; r++)
			for (int c = 0; c < 7; c++)
			{
				// Along a row the base colour steps by 2 and along a column by 1, modulo 5, so no
				// two neighbours match; row 3, for example, reads 4,1,3,5,2,4,1.
				int colour = 1 + (r + 2 * c) % 5;
				// When several cells name the same position, the last one wins.
				foreach (var cell in cells) if (cell.row == r && cell.col == c) colour = cell.colour;
				Star star = stage.stars[r][c];
				if (star.name == "star_Fall") continue;
				// The prefab path and the colour id are set from the same colour; colour 2, for
				// example, gives star_1002 and 1002.
				star.path = "star_100" + colour;
				star.ChangeStar();
				star.currColorId = 1000 + colour;
			}
	}

	/// <summary>The player's swap: a click on one star, then on the other.</summary>
	internal static void Swap(Stage stage, Star a, Star b)
	{
		TestGame.ClickAt(a.transform.position);
		TestGame.ClickAt(b.transform.position);
	}

	/// <summary>The player's swap of two neighbours that makes a run of three, if there is one: the one that takes the most
	/// stars from under the falling stars (or moves one down), else the first from the bottom row up.</summary>
	internal static void SwapAMatch(Stage stage)
	{
		(Star a, Star b, int under) pick = (null, null, -1);
		// Each cell is paired with its right neighbour and its neighbour in the next row, so every
		// adjacent pair is tried once.
		for (int r = 0; r < stage.m_height; r++)
			for (int c = 0; c < stage.m_width; c++)
				foreach (var d in new[] { (0, 1), (1, 0) })
				{
					if (r + d.Item1 >= stage.m_height || c + d.Item2 >= stage.m_width) continue;
					Star a = stage.stars[r][c], b = stage.stars[r + d.Item1][c + d.Item2];
					// Empty, inactive and same-named pairs are skipped, since swapping equal stars
					// changes nothing.
					if (a == null || b == null || !a.IsActive() || !b.IsActive() || a.name == b.name) continue;
					// Runs are found for b moved into a's cell and for a moved into b's.
					var run = Run(stage, r, c, b).Concat(Run(stage, r + d.Item1, c + d.Item2, a)).ToList();
					// under counts the run cells lying below a falling star in the same column. A
					// vertical swap that moves a falling star b down one row adds one more.
					int under = run.Count(p => stage.fallStarList.Any(f => f.col == p.Item2 && f.row > p.Item1)) + (d.Item1 == 1 && b.name == "star_Fall" ? 1 : 0);
					// Strictly greater keeps the first pair among ties, scanning from row 0 up;
					// starting at -1 lets a match with 0 under be picked.
					if (run.Count > 0 && under > pick.under) pick = (a, b, under);
				}
		if (pick.a != null) Swap(stage, pick.a, pick.b);
	}

	/// <summary>The cells of the runs of three or more that star s, moved to (r, c), would make (s's old cell gets the other
	/// star, of another name); falling stars make none.</summary>
	static System.Collections.Generic.List<(int, int)> Run(Stage stage, int r, int c, Star s)
	{
		// same is false for stars that are not normal, for cells off the board or empty, and for
		// s's own old cell, which will hold the other star.
		System.Func<int, int, bool> same = (y, x) => s.isNormalStar() && y >= 0 && x >= 0 && y < stage.m_height && x < stage.m_width && stage.stars[y][x] != null && stage.stars[y][x] != s && stage.stars[y][x].name == s.name;
		var cells = new System.Collections.Generic.List<(int, int)>();
		foreach (var (dr, dc) in new[] { (0, 1), (1, 0) })
		{
			var line = new System.Collections.Generic.List<(int, int)> { (r, c) };
			// The line grows both ways from (r, c) while the names match; two matching stars to
			// the left give a line of three.
			for (int k = 1; same(r - k * dr, c - k * dc); k++) line.Add((r - k * dr, c - k * dc));
			for (int k = 1; same(r + k * dr, c + k * dc); k++) line.Add((r + k * dr, c + k * dc));
			// Only lines of three or more are kept; a cell in both a row run and a column run is
			// added twice.
			if (line.Count >= 3) cells.AddRange(line);
		}
		return cells;
	}

	[Fact]
	public void StepStageSwapMakesARunOfThreeThatScoresAndRefills()
	{
		var stage = EnterStage<StageStepTime>(1);
		Paint(stage, (3, 0, 1), (3, 1, 1), (4, 2, 1), (3, 2, 2));
		Star[] run = { stage.stars[3][0], stage.stars[3][1], stage.stars[4][2] };
		Star top = stage.stars[6][0];
		var before = stage.GetStarsList();
		Swap(stage, stage.stars[3][2], stage.stars[4][2]);
		// Removing (3,0) lets column 0 drop one row, so the star at the top, (6,0), reaches row 5.
		TestGame.Until(() => top.row == 5);
		Assert.Same(top, stage.stars[5][0]);
		// Cells (6,0) to (6,2) must hold new stars from the refill.
		Assert.All(Enumerable.Range(0, 3), c => Assert.DoesNotContain(stage.stars[6][c], before));
		TestGame.Until(() => stage.situ == GameSitu.control && stage.banner.GetScore() > 0);
		Assert.All(run, s => Assert.True(s == null));
		// The step counter shows 24 after the one swap.
		Assert.Equal(24, stage.banner.GetCurrStep());
		Assert.True(stage.banner.GetScore() >= 100);
	}

	[Fact]
	public void BossStageMatchHurtsTheBossAndTheBossHitsBack()
	{
		var stage = EnterStage<StagePVERealTime>(6);
		var boss = stage.FIGHTER_AI;
		var hero = stage.FIGHTER_HUMEN;
		// A large countdown keeps the boss from attacking while the match lands.
		boss.attackPeroidCountDown = 100;
		Assert.Equal(400, boss.hpBar.valueCurr);
		Paint(stage, (3, 0, 1), (3, 1, 1), (4, 2, 1), (3, 2, 2));
		Swap(stage, stage.stars[3][2], stage.stars[4][2]);
		// Three removed throw the weapon; a longer cascade from the refill queues a normal attack whose blow lands on "damage".
		TestGame.Until(() => boss.hpBar.valueCurr < 400);
		// The damage, 400 minus the current HP rounded to two places, must equal the hero's
		// attack1 times one of the blockDamage factors.
		Assert.Contains(System.Math.Round(400 - boss.hpBar.valueCurr, 2), stage.stageCondition.blockDamage.Select(d => System.Math.Round(hero.fighterInfo.attack1 * d, 2)));
		Assert.Equal(hero.hpBar.valueMax, hero.hpBar.valueCurr);
		// Setting the countdown to 0 lets the boss attack, and one hit costs the hero exactly the
		// boss's attack1.
		boss.attackPeroidCountDown = 0;
		TestGame.Until(() => hero.hpBar.valueCurr < hero.hpBar.valueMax);
		Assert.Equal(hero.hpBar.valueMax - boss.fighterInfo.attack1, hero.hpBar.valueCurr);
	}

	[Fact]
	public void BossStageDialogueShowsTheSectionLinesOneAfterAnother()
	{
		EnterStage<StagePVERealTime>(6);
		var dialog = TestGame.FindObject<DiaLogView>();
		// The section text holds lines separated by ';', and each line is split by ',' with the
		// words at index 1.
		string[] lines = XmlSysConfig.DiaLogModel.First(d => d.sectionID == 6).text.Split(';');
		Assert.True(dialog.diaLogB.activeSelf);
		Assert.Equal(lines[0].Split(',')[1], dialog.labTextB.text);
		// Lines alternate between panel B and panel A, and only one panel is shown at a time.
		TestGame.Until(() => dialog.diaLogA.activeSelf);
		Assert.Equal(lines[1].Split(',')[1], dialog.labTextA.text);
		Assert.False(dialog.diaLogB.activeSelf);
		TestGame.Until(() => dialog.diaLogB.activeSelf && dialog.labTextB.text == lines[2].Split(',')[1]);
		EngineLoop.RunFrames(2);
		var typing = dialog.labTextB.GetComponent<TypewriterEffect>();
		Assert.True(typing.IsPlay);
		// A click while the text is typing raises charsPerSecond to 10000 to finish the line. A
		// second click ends the dialogue and destroys its view and the fighter talk.
		Click();
		Assert.Equal(10000, typing.charsPerSecond);
		EngineLoop.RunFrames(2);
		Click();
		Assert.True(dialog == null);
		Assert.Null(TestGame.FindObject<FighterTalk>());
	}

	[Fact]
	public void GuideOfSectionOneIsShownOnceAndKeptInPlayerPrefs()
	{
		var stage = EnterStage<StageStepTime>(1);
		TestGame.Until(() => TestGame.Current<UIGuideControl>() != null);
		EngineLoop.RunFrames(2);
		var view = (UIGuideView)TestGame.Current<UIGuideControl>().view;
		Assert.Equal("消除方块", view.lblTitle.text);
		Assert.Equal("1/8", view.lblPage.text);
		// The shown flag is stored under the user id followed by DDPGuide001.
		Assert.Equal(1, PlayerPrefs.GetInt(Global.USER_DATA.id + "DDPGuide001"));
		Assert.Equal(new[] { stage.stars[3][2], stage.stars[4][3], stage.stars[3][4] }, stage.guide.guideStars);
		// GuideHandler clears isShowGuide while the guide view stays open.
		UIGuideView.GuideHandler();
		Assert.False(UIGuideView.isShowGuide);
		// The right button turns the guide to its second page; the close button destroys the view
		// one frame later.
		view.SendMessage("ClickEventHandler", view.transform.Find("rightBtn").gameObject);
		Assert.Equal("触发炸弹", view.lblTitle.text);
		view.SendMessage("ClickEventHandler", view.transform.Find("closeBtn").gameObject);
		EngineLoop.Step();
		Assert.True(view == null);
	}

	[Fact]
	public void PerfectBeginOpensOnceTheGuideOfSectionElevenIsShown()
	{
		// Section 11 is awaited as the base Stage type, whichever subclass loads.
		EnterStage<Stage>(11);
		TestGame.Until(() => TestGame.Current<UIGuideControl>() != null);
		Assert.True(UIGuideView.CanUsePerfectBegin());
	}
}
