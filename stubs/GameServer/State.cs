// Stand-in for the game's servers: their in-memory state (accounts, players, orders, the ladder) and the
// configuration they hand out (SysConfig, section defines, malls, PvP config, missions, achievements).
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	public class Account
	{
		public long Id;
		public string Name, Password, DeviceId, Token;
		/// <summary>A ban refuses entering the game: "-1" for good, otherwise the time it ends, as the client shows it.</summary>
		public string Ban;
		public bool Guest;
	}

	public class Battle
	{
		public bool Pvp, Finished;
		public int SectionId;
		public long OppId;
	}

	public class Order
	{
		public long Id;
		public string Token;
		public long PlayerId;
		public int MallId, Count;
		public bool Paid;

		public bool Is(string idOrToken) { return Token == idOrToken || Id + "" == idOrToken; }
	}

	/// <summary>A goal counted on one of the player's stats: achievements for good, missions per day.</summary>
	public class Goal
	{
		public int Id, Target, Gold, Diamond;
		public string Stat;
	}

	public class PlayerState
	{
		public Player P = new Player();
		public long AccountId;
		public bool Robot;
		public List<Pack> Packs = new List<Pack>();
		public List<PlayerFighter> Fighters = new List<PlayerFighter>();
		public int MaxFloor = 1;
		public List<SectionInfo> Career = new List<SectionInfo>();
		public List<Buff> Buffs = new List<Buff>();
		public List<Mail> Mails = new List<Mail>();
		public Dictionary<string, int> Stats = new Dictionary<string, int>();
		public Dictionary<string, int> DayStats = new Dictionary<string, int>();
		public Dictionary<int, int> MissionStatus = new Dictionary<int, int>();
		public int Bonus;
		public DateTime Day;
		public HashSet<int> AchDone = new HashSet<int>();
		public int PvpRank, ConWin;
		public List<TinyPvpLog> PvpLog = new List<TinyPvpLog>();
		public Dictionary<long, Battle> Battles = new Dictionary<long, Battle>();
		public HashSet<string> UsedGiftCodes = new HashSet<string>();
		public Session Session;

		public int Stat(string k) { int v; return Stats.TryGetValue(k, out v) ? v : 0; }
		public int DayStat(string k) { int v; return DayStats.TryGetValue(k, out v) ? v : 0; }
	}

	public partial class State
	{
		public const int MaxEnergy = 5, EnergyRecoverSeconds = 600, UnlockSectionDiamond = 50, RefreshGold = 300, OppRefreshSeconds = 3;
		public const string SysVer = "1", SectionDefineVersion = "1";

		public readonly List<Account> Accounts = new List<Account>();
		public readonly List<PlayerState> Players = new List<PlayerState>();
		public readonly List<Order> Orders = new List<Order>();
		public readonly List<Notice> Notices = new List<Notice>();
		public readonly List<Mall> Malls = new List<Mall>();
		/// <summary>Gift codes and what each gives once per player.</summary>
		public readonly Dictionary<string, List<MailAward>> GiftCodes = new Dictionary<string, List<MailAward>>();
		/// <summary>What an RMB gift mall (buyType 6) gives when its order is paid, by mallId.</summary>
		public readonly Dictionary<int, List<MailAward>> GiftContents = new Dictionary<int, List<MailAward>>();
		public readonly List<SectionDefine> Sections = new List<SectionDefine>();
		public readonly List<Goal> Missions = new List<Goal>(), Achievements = new List<Goal>();
		public readonly List<MailAward> BonusPool = new List<MailAward>();
		public SysConfig Config;
		public PvpConfig PvpConfig;
		public readonly Random Rnd = new Random(1);
		long nextAccount = 1, nextPlayer = 10001, nextId = 1;

		public static long Now() { return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(); }
		public long NextId() { return nextId++; }

		public State()
		{
			BuildConfig();
			string[] robots = { "阿强", "小美", "大壮", "铁柱", "翠花", "二狗", "小明", "小红", "阿杰", "阿飞" };
			for (int i = 0; i < robots.Length; i++)
			{
				PlayerState r = NewPlayer(0, robots[i], 1 + i % 9);
				r.Robot = true;
				r.P.level = 30 - 2 * i;
				r.Fighters[0].fighterId = 1 + i % 7;
			}
		}

		public Account NewAccount(string name, string password, string device, bool guest)
		{
			Account a = new Account { Id = nextAccount++, Name = name, Password = password, DeviceId = device, Guest = guest };
			Accounts.Add(a);
			return a;
		}

		/// <summary>A new player: level 1, full hearts, some gold and diamonds, the first fighter, empty skill packs,
		/// the last place on the ladder and a welcome mail.</summary>
		public PlayerState NewPlayer(long accountId, string name, int head)
		{
			PlayerState p = new PlayerState { AccountId = accountId, Day = DateTime.Today };
			p.P = new Player
			{
				playerId = nextPlayer++, name = name, energy = MaxEnergy, engeryRecover = EnergyRecoverSeconds, lastEnergyRecoverTime = Now(),
				head = head, exp = 0, level = 1, diamond = 50, gold = 1000,
			};
			int order = 0;
			foreach (int item in new[] { 6042, 6046, 6047 })
				p.Packs.Add(new Pack { packId = NextId(), packOrder = order++, goodsId = item, goodsCount = 0, goodsType = 0, level = 1, status = 0 });
			p.Fighters.Add(new PlayerFighter { fighterId = 1, isActive = PlayerFighterActive });
			p.PvpRank = Players.Count(x => x.PvpRank > 0) + 1;
			foreach (Goal m in Missions) p.MissionStatus[m.Id] = 0;
			Players.Add(p);
			if (accountId != 0)
				p.Mails.Add(new Mail
				{
					id = NextId(), title = "欢迎", content = "欢迎来到游戏，这是给你的见面礼。", mailType = 0, sendTime = Now(), senderName = "系统",
					awardlist = new List<MailAward> { new MailAward { type = 3, itemId = 0, num = 500 }, new MailAward { type = 2, itemId = 0, num = 10 }, new MailAward { type = 0, itemId = 6042, num = 2 } },
				});
			return p;
		}

		public const int PlayerFighterActive = 1;

		public static int LevelMaxExp(int level) { return 100 * level; }

		public PlayerState FindPlayer(long id) { return Players.FirstOrDefault(x => x.P.playerId == id); }

		/// <summary>Recovers the hearts due since the last recovery time; true when any came back.</summary>
		public bool RecoverEnergy(PlayerState p)
		{
			long now = Now(), step = p.P.engeryRecover * 1000L;
			if (p.P.energy >= MaxEnergy) { p.P.lastEnergyRecoverTime = now; return false; }
			int n = (int)Math.Min(MaxEnergy, (now - p.P.lastEnergyRecoverTime) / step);
			if (n <= 0) return false;
			p.P.energy = Math.Min(MaxEnergy, p.P.energy + n);
			p.P.lastEnergyRecoverTime = p.P.energy >= MaxEnergy ? now : p.P.lastEnergyRecoverTime + n * step;
			return true;
		}

		/// <summary>The player record as sent, with the server time filled in.</summary>
		public Player Info(PlayerState p)
		{
			RecoverEnergy(p);
			p.P.serverTime = Now();
			p.P.levelMaxExp = LevelMaxExp(p.P.level);
			return p.P;
		}

		public SectionDefine Section(int sectionId) { return Sections.FirstOrDefault(s => s.sectionId == sectionId); }
		public int LastFloor { get { return Sections.Max(s => s.floor); } }
		public int Stars(PlayerState p) { return p.Career.Sum(c => c.star); }

		public PlayerExtend Extend(PlayerState p)
		{
			int maxChapter = Sections.Where(s => s.floor <= p.MaxFloor).Select(s => s.chapterId).DefaultIfEmpty(1).Max();
			return new PlayerExtend
			{
				maxChapter = maxChapter, maxSection = p.Career.Select(c => c.sectionId).DefaultIfEmpty(0).Max(), maxFloor = p.MaxFloor,
				careerInfo = p.Career, skillList = Config.skillConfig.Select(s => new SkillInfo { skillId = s.id, level = 1 }).ToList(),
			};
		}

		public PlayerExtra Extra(PlayerState p)
		{
			return new PlayerExtra
			{
				packList = p.Packs, playerExtend = Extend(p), fighters = p.Fighters, mallSellInfo = Malls.Where(m => m.costType != 1).ToList(),
				buffs = p.Buffs.Where(b => b.endTime > Now()).ToList(), sysVer = SysVer, sectionDefineVersion = SectionDefineVersion,
			};
		}

		/// <summary>Daily missions start again on a new day; true when they did.</summary>
		public bool NewDay(PlayerState p)
		{
			if (p.Day == DateTime.Today) return false;
			p.Day = DateTime.Today;
			p.DayStats.Clear();
			p.Bonus = 0;
			foreach (Goal m in Missions) p.MissionStatus[m.Id] = 0;
			return true;
		}

		public Mission MissionOf(PlayerState p)
		{
			NewDay(p);
			return new Mission
			{
				bonus = p.Bonus,
				missionList = Missions.Select(m => new SingleMission { defineId = m.Id, now = Math.Min(m.Target, p.DayStat(m.Stat)), goal = m.Target, gold = m.Gold, status = p.MissionStatus[m.Id] }).ToList(),
			};
		}

		public List<Ach> AchOf(PlayerState p)
		{
			return Achievements.Select(a => new Ach { achId = a.Id, goal = a.Target, now = Math.Min(a.Target, AchValue(p, a)), status = p.AchDone.Contains(a.Id) ? 1 : 0 }).ToList();
		}

		public int AchValue(PlayerState p, Goal a)
		{
			return a.Stat == "level" ? p.P.level : a.Stat == "stars" ? Stars(p) : a.Stat == "threeStar" ? p.Career.Count(c => c.star >= 3) : p.Stat(a.Stat);
		}

		public Pack PackOf(PlayerState p, int goodsId)
		{
			Pack k = p.Packs.FirstOrDefault(x => x.goodsId == goodsId);
			if (k == null) p.Packs.Add(k = new Pack { packId = NextId(), packOrder = p.Packs.Count, goodsId = goodsId, level = 1 });
			return k;
		}

		/// <summary>Adds exp and levels up (level max exp is 100 per level).</summary>
		public void AddExp(PlayerState p, int exp)
		{
			p.P.exp += exp;
			while (p.P.exp >= LevelMaxExp(p.P.level)) { p.P.exp -= LevelMaxExp(p.P.level); p.P.level++; }
		}

		public OppFighter OppFighterOf(PlayerState o, bool canFight)
		{
			PlayerFighter f = o.Fighters.FirstOrDefault(x => x.isActive == PlayerFighterActive) ?? o.Fighters[0];
			List<int> pool = Config.skillConfig.Where(s => s.goldPvp > 0 || s.diamondPvp > 0).Select(s => s.id).ToList();
			List<int> skills = Enumerable.Range(0, 3).Select(i => pool[(int)((o.P.playerId + i * 7) % pool.Count)]).Distinct().ToList();
			return new OppFighter { canFight = canFight, fighterId = f.fighterId, level = o.P.level, skills = skills };
		}

		public int OppGold(PlayerState o) { return 50 * o.P.level; }
	}
}
