// Stand-in for the game's servers: the small configuration they hand out (two chapters of sections, heads,
// fighters, skills, block scores and damage, malls, PvP config, missions and achievements).
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	public partial class State
	{
		static MailAward Award(int type, int itemId, int num) { return new MailAward { type = type, itemId = itemId, num = num }; }

		void BuildConfig()
		{
			// Skills: item ids of the client's ItemType; activeType 1 at the start, 2 on the board, 3 at the end.
			var skills = new List<SkillConst>();
			foreach (int id in new[] { 6001, 6002, 6003, 6004, 6005, 6006, 6007, 6008, 6009, 6010, 6011, 6012, 6013, 6014, 6015, 6016, 6017, 6018 })
				skills.Add(new SkillConst { id = id, activeType = 2, goldPvp = 100 + (id % 10) * 20, skillEffect = new SkillEffect { effectRound = 1, effectValue = "1" } });
			foreach (int id in new[] { 6037, 6038, 6039, 6040, 6041 })
				skills.Add(new SkillConst { id = id, activeType = 2, gold = 200 + (id - 6037) * 50, goldPvp = 200 + (id - 6037) * 50, skillEffect = new SkillEffect { effectRound = 1, effectValue = "1" } });
			foreach (int id in new[] { 6042, 6043, 6044, 6045, 6046, 6047 })
				skills.Add(new SkillConst { id = id, activeType = 1, diamond = 5 + (id - 6042), diamondPvp = 5 + (id - 6042), skillEffect = new SkillEffect { effectRound = 1, effectValue = "1" } });
			skills.Add(new SkillConst { id = 6022, activeType = 3, diamond = 10, diamondPvp = 10, skillEffect = new SkillEffect { effectRound = 1, effectValue = "5" } });
			skills.Add(new SkillConst { id = 6028, activeType = 3, diamond = 10, diamondPvp = 10, skillEffect = new SkillEffect { effectRound = 1, effectValue = "20" } });
			skills.Add(new SkillConst { id = 6034, activeType = 1, gold = 500, goldPvp = 500, skillBuff = new SkillBuff { buffValue = "30" } });

			var fighters = new List<int> { 1, 2, 3, 4, 5, 6, 7 };
			var tiny = new List<TinySectionDefine>();
			for (int i = 0; i < 12; i++)
			{
				int id = i + 1, chapter = i / 6 + 1, floor = i / 2 + 1, k = i % 6;
				bool boss = k == 5;
				int type = k == 2 ? SectionTypeTime : boss ? SectionTypeStep | SectionTypeFight : SectionTypeStep;
				int doorType = boss ? (chapter == 1 ? 6 : 5) : new[] { 1, 2, 1, 4, 3 }[k];
				string[] goals = { ",,,,{0}", ",,5,,{0}", ",,,,{0}", "3,,,,{0}", ",4,,,{0}", ",,,,{0}" };
				int score = 1000 * chapter + 250 * k;
				var grids = new List<SingleGrid>();
				if (doorType == 2) for (int c = 2; c < 7; c++) grids.Add(new SingleGrid { row = 3, column = c, gridInfo = (1001 + c % 3) + ",-1,2000" });  // no run of one colour
				if (doorType == 3) for (int c = 2; c < 6; c++) grids.Add(new SingleGrid { row = 4, column = c, gridInfo = (1001 + c % 3) + ",-1,3000" });  // no run of one colour
				// defaultSkillList: nine skill slots, 0-2 given, 3-5 rerollable (RefreshSkill), 6-8 offered on the defeat screen; -1 is empty.
				Sections.Add(new SectionDefine
				{
					chapterId = chapter, sectionId = id, doorType = doorType, doorPos = k % 2 + 1, floor = floor, type = type,
					goal = string.Format(goals[k], score), second = type == SectionTypeTime ? 60 : -1, step = type == SectionTypeTime ? -1 : 20 + 2 * k + 5 * chapter,
					npcFighter = boss ? new NpcFighter { fighterId = 1 + (chapter % 7), att1 = 10 * chapter, att2 = 30 * chapter, hp = 400 * chapter } : null,
					fillingStrategy = doorType == 4 ? new FillingStrategy { type = StarTypeFall, index = new List<int> { 0, 3, 6 } } : null,
					forceLayout = new ForceLayout { gridList = grids, exitPosList = doorType == 4 ? new List<ExitPos> { new ExitPos { row = 0, column = 3 } } : new List<ExitPos>() },
					starScore = new List<int> { score, score * 2, score * 3 }, defaultSkillList = new List<int> { 6037, 6038, -1, 6039, 6040, 6042, 6041, 6043, 6044 }, extraSkillCount = 3,
					version = SectionDefineVersion, color = 5, difficulty = 2 + chapter, boxId = chapter, unlockStar = id <= 4 ? 0 : (id - 4) * 2,
				});
				tiny.Add(new TinySectionDefine { chapterId = chapter, sectionId = id, doorType = doorType, doorPos = k % 2 + 1, floor = floor, type = type });
			}

			Config = new SysConfig
			{
				ver = SysVer, index = 0, maxChapter = Sections.Max(s => s.chapterId), sectionDefineVersion = SectionDefineVersion, tinySection = tiny,
				userHeads = Enumerable.Range(1, 9).Select(h => new UserHead { id = h, type = (h - 1) / 3 }).ToList(),
				fighterInfos = fighters.SelectMany(f => Enumerable.Range(1, 60).Select(l => new FighterInfo
				{
					fighterId = f, attack = 10 + 2 * l + f, fighterLevel = l, hp = 100 + 20 * l, exp = 0, levelMaxExp = LevelMaxExp(l), score = 10 * l, levelScore = 10 * (l + 1),
					att2 = 3 * (10 + 2 * l + f), fighterDEF = 5 + l, normalSkill = 6001 + (f - 1) % 3, criticalSkill = 6013 + (f - 1) % 6, suckSkill = 6004 + (f - 1) % 3,
				})).ToList(),
				allFighters = fighters.Select(f => new FighterConst { fighterId = f, columns = 7, rows = 7, specId = f, gold = 0, diamond = f == 1 ? 0 : 100 * (f - 1) }).ToList(),
				skillConfig = skills,
				blockScore = new List<float> { 0, 0, 0, 1f, 1.2f, 1.5f, 2f, 2.5f, 3f, 3.5f, 4f, 5f }.Concat(Enumerable.Range(12, 37).Select(n => n - 6.5f)).ToList(),  // one factor a star, up to 48 in one pass
				blockDamage = new List<float> { 0.5f, 0.6f, 0.8f, 1f, 1.2f, 1.5f, 2f, 2.5f },
				blockSingle = new[] { 1001, 1002, 1003, 1004, 1005 }.Select(b => new BlockSingle { id = b, score = 10 })
					.Concat(new[] { 2000, 3000, 4000 }.Select(b => new BlockSingle { id = b, score = 20 + (b - 2000) / 200 }))
					.Concat(new[] { 6037, 6038, 6039, 6040, 6041, 6042 }.Select(b => new BlockSingle { id = b, score = 50 })).ToList(),
			};

			PvpConfig = new PvpConfig
			{
				aEventConfig = fighters.Select(f => new PvpAevent { fighterId = f, skillId = 6001 + (f - 1) % 3, prob = 20 }).ToList(),
				bEventConfig = Enumerable.Range(0, 12).Select(l => new PvpBevent { level = l, iceProb = 10, chainProb = 10, ironProb = 5 }).ToList(),  // level groups of five, as PVPData.GetPvpPutBlock reads them
				aiEventConfig = fighters.Select(f => new PvpAievent { fighterId = f, minLevel = 1, maxLevel = 60, aProb = 0.25f, bProb = 0.25f, cProb = 0.25f, dProb = 0.25f }).ToList(),
				oppBuffConfig = Enumerable.Range(1, 60).Select(l => new PvpOppbuff { level = l, generalBuff = 1 + 0.02f * l, superBuff = 1 + 0.03f * l, bloodBuff = 1 + 0.05f * l }).ToList(),
			};

			// Malls: costType 1 RMB, 2 diamond, 3 gold; buyType 0 item, 2 diamond, 3 gold, 4 hearts, 5 in-battle service, 6 gift.
			Malls.Add(new Mall { mallId = 1, name = "金币x5000", cost = 50, costType = 2, buyType = 3, num = 5000, giftContent = "" });
			Malls.Add(new Mall { mallId = 2, name = "金币x12000", cost = 100, costType = 2, buyType = 3, num = 12000, giftContent = "" });
			Malls.Add(new Mall { mallId = 3, name = "爱心x5", cost = 20, costType = 2, buyType = 4, num = 5, giftContent = "" });
			Malls.Add(new Mall { mallId = 4, name = "导弹", cost = 10, costType = 2, buyType = 0, goodsId = 6042, num = 1, giftContent = "" });
			Malls.Add(new Mall { mallId = 5, name = "太空船", cost = 2000, costType = 3, buyType = 0, goodsId = 6046, num = 1, giftContent = "" });
			Malls.Add(new Mall { mallId = 6, name = "重新洗牌", cost = 1500, costType = 3, buyType = 0, goodsId = 6047, num = 1, giftContent = "" });
			Malls.Add(new Mall { mallId = 11, name = "钻石x60", cost = 6, costType = 1, buyType = 2, num = 60, giftContent = "" });
			Malls.Add(new Mall { mallId = 12, name = "钻石x300", cost = 30, costType = 1, buyType = 2, num = 300, giftContent = "" });
			Malls.Add(new Mall { mallId = 13, name = "钻石x680", cost = 68, costType = 1, buyType = 2, num = 680, giftContent = "" });
			// A gift's content as the client reads it: "type,itemId,num" joined by ';', the diamonds first, then the items.
			GiftContents[21] = new List<MailAward> { Award(2, 0, 60), Award(0, 6042, 3), Award(0, 6046, 1) };
			Malls.Add(new Mall { mallId = 21, name = "新手礼包", cost = 6, costType = 1, buyType = 6, goodsId = 1, num = 1, giftContent = string.Join(";", GiftContents[21].Select(a => a.type + "," + a.itemId + "," + a.num)) });
			for (int goods = 1; goods <= 3; goods++)
				for (int tier = 1; tier <= 5; tier++)
					Malls.Add(new Mall { mallId = 100 + goods * 10 + tier, name = "续命", cost = 10 * tier, costType = 2, buyType = 5, goodsId = goods, num = tier, giftContent = "" });

			GiftCodes["GIFT100"] = new List<MailAward> { Award(2, 0, 100) };
			Notices.Add(new Notice { noticeId = 1, title = "公告", body = "欢迎来到游戏！", startTime = Now() - 86400000L, endTime = Now() + 30 * 86400000L, delaySecond = 0, xtype = 0 });

			// Daily missions and achievements, counted on the player's stats.
			Missions.Add(new Goal { Id = 1, Stat = "pveFight", Target = 1, Gold = 100 });
			Missions.Add(new Goal { Id = 2, Stat = "pveWin", Target = 3, Gold = 300 });
			Missions.Add(new Goal { Id = 3, Stat = "pvpFight", Target = 1, Gold = 200 });
			// Achievement ids carry the client's tab in their first digit: 1xxx personal, 2xxx PvE, 3xxx PvP.
			string[] achStats = { "pveWin", "pveWin", "threeStar", "stars", "pvpWin", "pvpWin", "maxCombo", "bombs", "starRemoved", "blockerRemoved", "itemUsed", "level" };
			int[] achTargets = { 1, 10, 5, 30, 1, 10, 10, 20, 1000, 50, 20, 10 };
			int[] achIds = { 2001, 2002, 2003, 2004, 3001, 3002, 1001, 1002, 1003, 1004, 1005, 1006 };
			for (int i = 0; i < achStats.Length; i++)
				Achievements.Add(new Goal { Id = achIds[i], Stat = achStats[i], Target = achTargets[i], Gold = 200 * (i % 3 + 1), Diamond = i % 3 == 2 ? 10 : 0 });
			BonusPool.AddRange(new[] { Award(3, 0, 500), Award(2, 0, 10), Award(0, 6042, 1), Award(0, 6046, 1), Award(0, 6047, 1) });
		}

		public const int SectionTypeTime = 1, SectionTypeStep = 2, SectionTypeFight = 4;
		public const int StarTypeFall = 5000;   // a forced fill's star type, as the client reads it (its StarType.fall)
	}
}
