// Stand-in for the game's TCP server: every remote function the client's Req* classes call ("<ReqClass>.<Method>"),
// each answered from its arguments and the in-memory state, and the pushes (PushDefault names) that follow.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	public partial class Server
	{
		// Business error codes the client knows (ConsoleApplication1.GeneratedException, RemoteContext.OnManagedFailed).
		public const int ErrServer = 0, ErrLogin = 2, ErrBanned = 10001, ErrToken = 10002, ErrGold = 10007, ErrDiamond = 10009, ErrEnergy = 30002, ErrStars = 30006;

		static PlayerState Me(Session s)
		{
			if (s.Player == null) throw new BizError(ErrToken, "not logged in");
			return s.Player;
		}

		void Pay(PlayerState p, int gold, int diamond)
		{
			if (gold < 0 || diamond < 0) throw new BizError(ErrServer, "bad price");
			if (p.P.gold < gold) throw new BizError(ErrGold, "gold");
			if (p.P.diamond < diamond) throw new BizError(ErrDiamond, "diamond");
			p.P.gold -= gold;
			p.P.diamond -= diamond;
		}

		void PushPlayer(PlayerState p) { Push(p, "PushPlayerInfo", State.Info(p)); }
		void PushPacks(PlayerState p) { Push(p, "PushPackUpdate", p.Packs); }

		/// <summary>Gives mail or gift awards: 0 an item into the pack, 2 diamonds, 3 gold; pushes what changed.</summary>
		void Give(PlayerState p, IEnumerable<MailAward> awards)
		{
			bool packs = false;
			foreach (MailAward a in awards)
			{
				if (a.type == 0) { State.PackOf(p, a.itemId).goodsCount += a.num; packs = true; }
				else if (a.type == 2) p.P.diamond += a.num;
				else if (a.type == 3) p.P.gold += a.num;
			}
			PushPlayer(p);
			if (packs) PushPacks(p);
		}

		/// <summary>Adds to one of the player's counters (or keeps the larger value); CheckGoals then pushes what completed.</summary>
		void Count(PlayerState p, string stat, int add, bool max = false)
		{
			State.NewDay(p);
			int v = p.Stat(stat);
			p.Stats[stat] = max ? Math.Max(v, add) : v + add;
			if (!max) p.DayStats[stat] = p.DayStat(stat) + add;
		}

		void CheckGoals(PlayerState p)
		{
			var done = State.Missions.Where(m => p.MissionStatus[m.Id] == 0 && p.DayStat(m.Stat) >= m.Target).ToList();
			foreach (Goal m in done) p.MissionStatus[m.Id] = 1;
			if (done.Count > 0) Push(p, "PushMissionFinish", done.Select(m => m.Id).ToList());
			var achs = State.Achievements.Where(a => !p.AchDone.Contains(a.Id) && State.AchValue(p, a) >= a.Target).ToList();
			foreach (Goal a in achs) { p.AchDone.Add(a.Id); p.P.gold += a.Gold; p.P.diamond += a.Diamond; }
			if (achs.Count > 0) Push(p, "PushPlayerAch", achs.Select(a => a.Id).ToList());
		}

		void SendMail(PlayerState p, string title, string content, int type, string sender, List<MailAward> awards)
		{
			p.Mails.Add(new Mail { id = State.NextId(), title = title, content = content, mailType = type, sendTime = State.Now(), senderName = sender, awardlist = awards ?? new List<MailAward>() });
			Push(p, "PushNewMail", p.Mails.Count(m => m.isRead == 0));
		}

		/// <summary>Counts the achievement string the client sends: "id,count;..." with star colours (1001-1007),
		/// blockers (2000-5000) and items (6000-6500).</summary>
		void CountAchievementString(PlayerState p, string s)
		{
			foreach (string part in (s ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string[] kv = part.Split(',');
				int id, n;
				if (kv.Length != 2 || !int.TryParse(kv[0], out id) || !int.TryParse(kv[1], out n) || n < 0) continue;
				Count(p, id >= 6000 ? "itemUsed" : id >= 2000 ? "blockerRemoved" : "starRemoved", n);
			}
		}

		/// <summary>Opens a battle of the player; the reply is its id.</summary>
		object[] StartBattle(PlayerState p, Battle b)
		{
			long id = State.NextId();
			p.Battles[id] = b;
			PushPlayer(p);
			return V(id);
		}

		/// <summary>Finishes the player's open battle of that kind (PvE or PvP).</summary>
		Battle FinishBattle(PlayerState p, long id, bool pvp)
		{
			Battle b;
			if (!p.Battles.TryGetValue(id, out b) || b.Pvp != pvp || b.Finished) throw new BizError(ErrServer, "no battle " + id);
			b.Finished = true;
			return b;
		}

		/// <summary>Counts what every fight reports (bombs, best combo, the achievement string), then checks the goals.</summary>
		void CountFight(PlayerState p, int combo, int bombs, string ach)
		{
			Count(p, "bombs", Math.Max(0, bombs));
			Count(p, "maxCombo", combo, true);
			CountAchievementString(p, ach);
			CheckGoals(p);
		}

		/// <summary>Binds the session to its player and answers with the player record (0 when the account has none yet).</summary>
		object[] Enter(Session s, PlayerState p)
		{
			s.Player = p;
			if (p == null) return V(0, 0L, null);
			p.Session = s;
			if (State.NewDay(p)) Push(p, "PushMissionReceive", State.Missions.Count);
			return V(1, p.P.playerId, State.Info(p));
		}

		/// <summary>A player name must be 1-12 characters and not another player's.</summary>
		bool BadName(string name, PlayerState self) { return name.Length == 0 || name.Length > 12 || State.Players.Any(x => x != self && x.P.name == name); }

		void RegisterFunctions()
		{
			// ---------------------------------------------------------------- ReqLogin
			On("ReqLogin.AccountLogin", (s, r) =>
			{
				string username = r.Str();
				r.Str();
				string imei = r.Str();
				if (username.Length == 0) throw new BizError(ErrLogin, "empty name");
				Account a = State.Accounts.FirstOrDefault(x => x.Name == username) ?? State.NewAccount(username, "", imei, true);
				a.Token = Guid.NewGuid().ToString("N");
				return V(new TinyAccount { id = a.Id, token = a.Token });
			});
			On("ReqLogin.FastEnterGame", (s, r) =>
			{
				r.Str();
				long accountId = r.Long();
				string token = r.Str();
				Account a = State.Accounts.FirstOrDefault(x => x.Id == accountId);
				if (a == null || a.Token == null || a.Token != token) throw new BizError(ErrToken, "token");
				if (a.Ban != null) throw new BizError(ErrBanned, a.Ban);
				PlayerState p = State.Players.FirstOrDefault(x => x.AccountId == a.Id);
				Session old = p?.Session;
				if (old != null && old != s)
				{
					Push(p, "PushSessionKill", 1);
					old.Player = null;
					old.Account = null;
				}
				s.Account = a;
				return Enter(s, p);
			});
			On("ReqLogin.CreatePlayer", (s, r) =>
			{
				string name = r.Str().Trim();
				r.Str();
				int head = r.Int();
				if (s.Account == null) throw new BizError(ErrToken, "no account");
				if (State.Players.Any(x => x.AccountId == s.Account.Id)) throw new BizError(ErrLogin, "player exists");
				if (BadName(name, null)) throw new BizError(ErrLogin, "name");
				if (head < 1 || head > 6) head = 1;  // the creation screen offers heads 1-6
				return Enter(s, State.NewPlayer(s.Account.Id, name, head));
			});
			On("ReqLogin.QueryPlayerExtra", (s, r) => V(State.Extra(Me(s))));
			On("ReqLogin.QueryOtherInfo", (s, r) =>
			{
				PlayerState p = Me(s);
				long now = State.Now();
				Push(p, "PushNotice", State.Notices.Where(n => n.startTime <= now && n.endTime > now).ToList());
				int unread = p.Mails.Count(m => m.isRead == 0);
				if (unread > 0) Push(p, "PushNewMail", unread);
				var finished = State.Missions.Where(m => p.MissionStatus[m.Id] == 1).Select(m => m.Id).ToList();
				if (finished.Count > 0) Push(p, "PushMissionFinish", finished);
				return V(true);
			});
			On("ReqLogin.EnegryRecover", (s, r) =>
			{
				PlayerState p = Me(s);
				bool got = State.RecoverEnergy(p);
				PushPlayer(p);
				return V(got);
			});
			On("ReqLogin.UpdateEmail", (s, r) =>
			{
				string email = r.Str().Trim(), password = r.Str();
				Account a = s.Account;
				Me(s);
				if (email.Length == 0 || password.Length == 0 || State.Accounts.Any(x => x != a && x.Name == email)) return V(false);
				a.Name = email;
				a.Password = password;
				a.Guest = false;
				return V(true);
			});

			// ---------------------------------------------------------------- ReqSysDict
			On("ReqSysDict.QueryConfigUpdate", (s, r) =>
			{
				List<string> vers = r.Strs();
				return V(vers.Count > 0 && vers[0] == State.Config.ver ? new List<int>() : new List<int> { State.Config.index });
			});
			On("ReqSysDict.QuerySysConfig", (s, r) =>
			{
				int index = r.Int();
				if (index != State.Config.index) throw new BizError(ErrServer, "no config part " + index);
				return V(State.Config);
			});

			// ---------------------------------------------------------------- ReqBattle
			On("ReqBattle.QuerySectionDefine", (s, r) =>
			{
				int chapter = r.Int(), section = r.Int();
				SectionDefine d = State.Section(section);
				if (d == null || d.chapterId != chapter) throw new BizError(ErrServer, "no section " + chapter + "-" + section);
				return V(d);
			});
			On("ReqBattle.QuerySectionInfo", (s, r) =>
			{
				int chapter = r.Int();
				return V(State.Sections.Where(d => d.chapterId == chapter).ToList());
			});
			On("ReqBattle.UnlockSection", (s, r) =>
			{
				PlayerState p = Me(s);
				SectionDefine d = State.Section(r.Int());
				if (d == null || d.floor > p.MaxFloor) throw new BizError(ErrServer, "section not open");
				if (p.Career.All(c => c.sectionId != d.sectionId))
				{
					Pay(p, 0, State.UnlockSectionDiamond);
					p.Career.Add(new SectionInfo { sectionId = d.sectionId, star = 0 });
					PushPlayer(p);
				}
				return V(State.Extend(p));
			});
			On("ReqBattle.RefreshSkill", (s, r) =>
			{
				PlayerState p = Me(s);
				r.Int();
				SectionDefine d = State.Section(r.Int());
				List<int> keep = r.Ints();
				int count = Math.Max(1, r.Int());
				if (d == null) throw new BizError(ErrServer, "no section");
				Pay(p, State.RefreshGold * count, 0);
				List<int> pool = State.Config.skillConfig.Where(k => (k.gold > 0 || k.diamond > 0) && !keep.Contains(k.id)).Select(k => k.id).ToList();
				List<int> got = pool.OrderBy(x => State.Rnd.Next()).Take(Math.Min(d.extraSkillCount, pool.Count)).ToList();
				PushPlayer(p);
				return V(got);
			});
			On("ReqBattle.Start", (s, r) =>
			{
				PlayerState p = Me(s);
				int chapter = r.Int(), section = r.Int();
				r.Int();
				int gold = r.Int(), diamond = r.Int();
				r.Str();
				SectionDefine d = State.Section(section);
				if (d == null || d.chapterId != chapter || d.floor > p.MaxFloor) throw new BizError(ErrServer, "section not open");
				if (d.unlockStar > State.Stars(p) && p.Career.All(c => c.sectionId != section)) throw new BizError(ErrStars, d.unlockStar + "");
				State.RecoverEnergy(p);
				if (p.P.energy <= 0) throw new BizError(ErrEnergy, "energy");
				Pay(p, gold, diamond);
				if (p.P.energy == State.MaxEnergy) p.P.lastEnergyRecoverTime = State.Now();
				p.P.energy--;
				return StartBattle(p, new Battle { SectionId = section });
			});
			On("ReqBattle.Finish", (s, r) =>
			{
				PlayerState p = Me(s);
				long id = r.Long();
				r.Int();
				bool success = r.Bool();
				r.Int();
				int score = r.Int(), extGold = r.Int();
				r.Int();
				List<int> used = r.Ints();
				string ach = r.Str();
				int combo = r.Int(), bombs = r.Int();
				SectionDefine d = State.Section(FinishBattle(p, id, false).SectionId);
				int star = success ? Math.Max(1, d.starScore.Count(t => score >= t)) : 0;
				int exp = success ? 10 + 10 * star : 5, gold = success ? 50 * star + Math.Max(0, extGold) : 0;
				bool packs = false;
				foreach (int item in used)
				{
					Pack k = p.Packs.FirstOrDefault(x => x.goodsId == item && x.goodsCount > 0);
					if (k != null) { k.goodsCount--; packs = true; }
				}
				p.P.gold += gold;
				State.AddExp(p, exp);
				if (success)
				{
					SectionInfo c = p.Career.FirstOrDefault(x => x.sectionId == d.sectionId);
					if (c == null) p.Career.Add(c = new SectionInfo { sectionId = d.sectionId });
					c.star = Math.Max(c.star, star);
					if (d.floor == p.MaxFloor && p.MaxFloor < State.LastFloor && State.Sections.Where(x => x.floor == d.floor).All(x => p.Career.Any(y => y.sectionId == x.sectionId)))
						p.MaxFloor++;
					Count(p, "pveWin", 1);
				}
				Count(p, "pveFight", 1);
				CountFight(p, combo, bombs, ach);
				PlayerExtend e = State.Extend(p);
				PushPlayer(p);
				if (packs) PushPacks(p);
				if (success) Push(p, "PushExtendUpdate", e);
				return V(new BattleAward
				{
					exp = exp, gold = gold, goods = new List<Pack>(), afterLevel = p.P.level, afterExp = p.P.exp,
					afterMaxChapter = e.maxChapter, afterMaxSection = e.maxSection, afterMaxFloor = e.maxFloor, star = star,
				});
			});

			// ---------------------------------------------------------------- ReqPVP
			On("ReqPVP.QueryPvpConfig", (s, r) => V(State.PvpConfig));
			On("ReqPVP.ShowPlayer", (s, r) =>
			{
				PlayerState p = Me(s);
				var ladder = State.Players.Where(x => x != p && x.PvpRank > 0).OrderBy(x => x.PvpRank).ToList();
				var opp = ladder.Where(x => x.PvpRank < p.PvpRank).Reverse().Take(5).ToList();
				if (opp.Count == 0) opp = ladder.Take(5).ToList();
				return V(p.PvpRank, opp.Select(o => new OppPlayer { playerId = o.P.playerId, name = o.P.name, head = o.P.head, rank = o.PvpRank, gold = State.OppGold(o) }).ToList(), State.OppRefreshSeconds);
			});
			On("ReqPVP.LockFighter", (s, r) =>
			{
				PlayerState p = Me(s);
				PlayerState o = State.FindPlayer(r.Long());
				int rank = r.Int();
				if (o == null || o == p) throw new BizError(ErrServer, "no opponent");
				return V(State.OppFighterOf(o, o.PvpRank == rank));
			});
			On("ReqPVP.Start", (s, r) =>
			{
				PlayerState p = Me(s);
				PlayerState o = State.FindPlayer(r.Long());
				int gold = r.Int(), diamond = r.Int();
				if (o == null || o == p) throw new BizError(ErrServer, "no opponent");
				Pay(p, gold, diamond);
				return StartBattle(p, new Battle { Pvp = true, OppId = o.P.playerId });
			});
			On("ReqPVP.Finish", (s, r) =>
			{
				PlayerState p = Me(s);
				long id = r.Long();
				r.Int();
				bool win = r.Bool();
				r.Int();
				r.Int();
				string ach = r.Str();
				int combo = r.Int(), bombs = r.Int();
				PlayerState o = State.FindPlayer(FinishBattle(p, id, true).OppId);
				bool first = win && p.Stat("pvpWin") == 0;
				int exp = win ? 30 : 10, gold = win ? State.OppGold(o) : 20;
				// A win over a better-ranked player swaps the two ranks; the history keeps the new rank, 0 when it stayed.
				bool up = win && o.PvpRank < p.PvpRank;
				if (up)
				{
					int t = o.PvpRank; o.PvpRank = p.PvpRank; p.PvpRank = t;
					o.PvpLog.Add(new TinyPvpLog { upon = false, rank = o.PvpRank, oppName = p.P.name, oppHead = p.P.head, createTime = State.Now() });
					if (!o.Robot) SendMail(o, "竞技场", p.P.name + " 挑战了你，你的排名降到第 " + o.PvpRank + " 名。", 10, p.P.name, null);
				}
				p.PvpLog.Add(new TinyPvpLog { upon = true, rank = up ? p.PvpRank : 0, oppName = o.P.name, oppHead = o.P.head, createTime = State.Now() });
				p.ConWin = win ? p.ConWin + 1 : 0;
				p.P.gold += gold;
				State.AddExp(p, exp);
				Count(p, "pvpFight", 1);
				if (win) Count(p, "pvpWin", 1);
				Count(p, "maxConWin", p.ConWin, true);
				CountFight(p, combo, bombs, ach);
				PushPlayer(p);
				// The scores are the ranks after the fight: the result screen shows them as the players' ranks.
				return V(new PVPBattleAward { exp = exp, gold = gold, rank = p.PvpRank, level = p.P.level, isWin = win, isFirst = first, selfScore = p.PvpRank, enemyScore = o.PvpRank });
			});
			On("ReqPVP.QueryPvpHistory", (s, r) => V(Enumerable.Reverse(Me(s).PvpLog).Take(20).ToList()));

			// ---------------------------------------------------------------- ReqMall, ReqOrder
			On("ReqMall.QueryMall", (s, r) => V(State.Malls.Where(m => m.costType != 1 && m.buyType != 5).ToList()));
			On("ReqMall.Buy", (s, r) =>
			{
				PlayerState p = Me(s);
				int mallId = r.Int(), count = r.Int();
				Mall m = State.Malls.FirstOrDefault(x => x.mallId == mallId);
				if (m == null || m.costType == 1 || count <= 0) return V(false);
				Pay(p, m.costType == 3 ? m.cost * count : 0, m.costType == 2 ? m.cost * count : 0);
				if (m.buyType == 0) { State.PackOf(p, m.goodsId).goodsCount += m.num * count; PushPacks(p); }
				else if (m.buyType == 3) p.P.gold += m.num * count;
				else if (m.buyType == 4) p.P.energy += m.num * count;
				PushPlayer(p);
				return V(true);
			});
			On("ReqMall.BuyInGame", (s, r) =>
			{
				PlayerState p = Me(s);
				long id = r.Long();
				int item = r.Int();
				Battle b;
				SkillConst k = State.Config.skillConfig.FirstOrDefault(x => x.id == item);
				if (!p.Battles.TryGetValue(id, out b) || b.Finished || k == null) return V(false);
				Pay(p, 0, b.Pvp ? k.diamondPvp : k.diamond);
				PushPlayer(p);
				return V(true);
			});
			On("ReqOrder.QueryOrderMall", (s, r) => V(State.Malls.Where(m => m.costType == 1 && m.buyType == 2).ToList()));
			On("ReqOrder.QueryGift", (s, r) => V(State.Malls.Where(m => m.costType == 1 && m.buyType == 6).ToList()));
			On("ReqOrder.CreateOrder", (s, r) =>
			{
				PlayerState p = Me(s);
				int count = r.Int(), mallId = r.Int();
				Mall m = State.Malls.FirstOrDefault(x => x.mallId == mallId && x.costType == 1);
				if (m == null || count <= 0) throw new BizError(ErrServer, "no such goods");
				Order o = new Order { Id = State.NextId(), Token = Guid.NewGuid().ToString("N"), PlayerId = p.P.playerId, MallId = mallId, Count = count };
				State.Orders.Add(o);
				return V(new OrderInfo { orderId = o.Id, token = o.Token, sendType = 0, address = "", content = m.name + " x" + count + " ￥" + m.cost * count });
			});
			On("ReqOrder.FinishOrderCheck", (s, r) =>
			{
				PlayerState p = Me(s);
				string key = r.Str();
				Order o = State.Orders.FirstOrDefault(x => x.PlayerId == p.P.playerId && x.Is(key));
				if (o == null || !o.Paid) return V(false, 0);
				return V(true, Diamonds(OrderAwards(o)));
			});

			// ---------------------------------------------------------------- ReqMail
			On("ReqMail.QueryList", (s, r) => V(Enumerable.Reverse(Me(s).Mails).ToList()));
			On("ReqMail.Read", (s, r) =>
			{
				long id = r.Long();
				Mail m = Me(s).Mails.FirstOrDefault(x => x.id == id);
				if (m == null) throw new BizError(ErrServer, "no mail");
				m.isRead = 1;
				return V(m);
			});
			On("ReqMail.Receive", (s, r) =>
			{
				PlayerState p = Me(s);
				long id = r.Long();
				Mail m = p.Mails.FirstOrDefault(x => x.id == id);
				if (m == null || m.isReceive == 1) return V(false);
				m.isReceive = 1;
				m.isRead = 1;
				Give(p, m.awardlist);
				return V(true);
			});
			On("ReqMail.Delete", (s, r) =>
			{
				long id = r.Long();
				return V(Me(s).Mails.RemoveAll(x => x.id == id) > 0);
			});

			// ---------------------------------------------------------------- ReqMission, ReqAch
			On("ReqMission.Query", (s, r) => V(State.MissionOf(Me(s))));
			On("ReqMission.ReceiveAward", (s, r) =>
			{
				PlayerState p = Me(s);
				int id = r.Int();
				State.NewDay(p);
				Goal m = State.Missions.FirstOrDefault(x => x.Id == id);
				if (m == null || p.MissionStatus[id] != 1) return V(false, 0);
				p.MissionStatus[id] = 2;
				p.P.gold += m.Gold;
				if (State.Missions.All(x => p.MissionStatus[x.Id] == 2)) p.Bonus = 1;
				PushPlayer(p);
				return V(true, m.Gold);
			});
			On("ReqMission.ReceiveBonus", (s, r) =>
			{
				PlayerState p = Me(s);
				State.NewDay(p);
				if (p.Bonus != 1) throw new BizError(ErrServer, "no bonus");
				p.Bonus = 2;
				MailAward main = State.BonusPool[State.Rnd.Next(State.BonusPool.Count)];
				Give(p, new[] { main });
				return V(main, State.BonusPool.Where(a => a != main).ToList());
			});
			On("ReqAch.QueryAch", (s, r) => V(State.AchOf(Me(s))));

			// ---------------------------------------------------------------- ReqSetting, ReqFighter
			On("ReqSetting.QueryPlayerInfo", (s, r) =>
			{
				Me(s);
				PlayerState o = State.FindPlayer(r.Long());
				if (o == null) throw new BizError(ErrServer, "no player");
				PlayerExtend e = State.Extend(o);
				return V(new MyInfo { maxChapter = e.maxChapter, maxSection = e.maxSection, maxConWin = o.Stat("maxConWin"), pvpRank = o.PvpRank });
			});
			On("ReqSetting.UpdateUserHead", (s, r) =>
			{
				PlayerState p = Me(s);
				int type = r.Int(), head = r.Int();
				if (!State.Config.userHeads.Any(h => h.id == head && h.type == type)) return V(false);
				Pay(p, type == 1 ? 5000 : 0, type == 2 ? 100 : 0);
				p.P.head = head;
				PushPlayer(p);
				return V(true);
			});
			On("ReqSetting.UpdateUserName", (s, r) =>
			{
				PlayerState p = Me(s);
				string name = r.Str().Trim();
				if (BadName(name, p)) return V(false);
				p.P.name = name;
				PushPlayer(p);
				return V(true);
			});
			On("ReqSetting.GiftCode", (s, r) =>
			{
				PlayerState p = Me(s);
				string code = r.Str().Trim().ToUpperInvariant();
				List<MailAward> awards;
				if (!State.GiftCodes.TryGetValue(code, out awards) || !p.UsedGiftCodes.Add(code)) return V(false);
				Give(p, awards);
				return V(true);
			});
			On("ReqFighter.UnlockFighter", (s, r) =>
			{
				PlayerState p = Me(s);
				int id = r.Int();
				FighterConst c = State.Config.allFighters.FirstOrDefault(x => x.fighterId == id);
				if (c == null) throw new BizError(ErrServer, "no fighter " + id);
				PlayerFighter f = p.Fighters.FirstOrDefault(x => x.fighterId == id);
				if (f == null)
				{
					Pay(p, c.gold, c.diamond);
					p.Fighters.Add(f = new PlayerFighter { fighterId = id, isActive = State.PlayerFighterActive });
					PushPlayer(p);
					Push(p, "PushFighterUpdate", p.Fighters);
				}
				return V(f);
			});
		}

		/// <summary>What a paid order gives: a gift's contents, otherwise the diamond pack's diamonds, times the count.</summary>
		List<MailAward> OrderAwards(Order o)
		{
			Mall m = State.Malls.First(x => x.mallId == o.MallId);
			List<MailAward> gift;
			if (State.GiftContents.TryGetValue(m.mallId, out gift)) return Enumerable.Repeat(gift, o.Count).SelectMany(g => g).ToList();
			return new List<MailAward> { new MailAward { type = 2, num = m.num * o.Count } };
		}

		static int Diamonds(List<MailAward> awards) { return awards.Where(a => a.type == 2).Sum(a => a.num); }

		/// <summary>For tests only: marks an order paid (by order id or token), as a payment callback would; credits the
		/// player and pushes PushOrderSuccess with the diamonds. False when there is no such unpaid order.</summary>
		public bool MarkOrderPaid(string orderIdOrToken)
		{
			lock (State)
			{
				Order o = State.Orders.FirstOrDefault(x => !x.Paid && x.Is(orderIdOrToken));
				if (o == null) return false;
				o.Paid = true;
				PlayerState p = State.FindPlayer(o.PlayerId);
				List<MailAward> awards = OrderAwards(o);
				Give(p, awards);
				Push(p, "PushOrderSuccess", Diamonds(awards));
				return true;
			}
		}
	}
}
