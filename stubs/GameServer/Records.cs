// Stand-in for the game's TCP server: the wire records it sends, with the client's field order (src/UtilClass.cs
// and the other Complex classes of src/). Each record's public fields, in order, are its layout.
using System.Collections.Generic;

namespace GameServer
{
	public class Ach : Rec { public int achId, goal, now, status; }
	public class BattleAward : Rec { public int exp, gold; public List<Pack> goods; public int afterLevel, afterExp, afterMaxChapter, afterMaxSection, afterMaxFloor, star; }
	public class BlockSingle : Rec { public int id, score; }
	public class Buff : Rec { public int buffId; public long endTime; public int level; }
	public class ExitPos : Rec { public int row, column; }
	public class FillingStrategy : Rec { public int type; public List<int> index; }
	public class ForceLayout : Rec { public List<SingleGrid> gridList; public List<ExitPos> exitPosList; }
	public class SingleGrid : Rec { public int row, column; public string gridInfo; }
	public class Mail : Rec
	{
		public List<MailAward> awardlist; public long id; public string title, content; public int mailType, isRead, isReceive;
		public long sendTime; public string senderName;
	}
	public class MailAward : Rec { public int type, itemId, num; }
	public class Mall : Rec { public int mallId; public string name; public int cost, costType, buyType, goodsId, num; public string giftContent; }
	public class MyInfo : Rec { public int maxChapter, maxSection, maxConWin, pvpRank; }
	public class Notice : Rec { public int noticeId; public string title, body; public long startTime, endTime; public int delaySecond, xtype; }
	public class NpcFighter : Rec { public int fighterId, att1, att2, hp; }
	public class OppFighter : Rec { public bool canFight; public int fighterId, level; public List<int> skills; }
	public class OppPlayer : Rec { public long playerId; public string name; public int head, rank, gold; }
	public class OrderInfo : Rec { public long orderId; public string token; public int sendType; public string address, content; }
	public class PVPBattleAward : Rec { public int exp, gold, rank, level; public bool isWin, isFirst; public int selfScore, enemyScore; }
	public class Pack : Rec { public long packId; public int packOrder, goodsId, goodsCount, goodsType, level, status; }
	public class Player : Rec
	{
		public long playerId; public string name; public int energy, engeryRecover; public long lastEnergyRecoverTime;
		public int head, exp, level, diamond, gold, levelMaxExp; public long serverTime;
	}
	public class PlayerExtend : Rec { public int maxChapter, maxSection, maxFloor; public List<SectionInfo> careerInfo; public List<SkillInfo> skillList; }
	public class PlayerExtra : Rec
	{
		public List<Pack> packList; public PlayerExtend playerExtend; public List<PlayerFighter> fighters; public List<Mall> mallSellInfo;
		public List<Buff> buffs; public string sysVer, sectionDefineVersion;
	}
	public class PlayerFighter : Rec { public int fighterId, isActive; }
	public class PvpAevent : Rec { public int fighterId, skillId, prob; }
	public class PvpAievent : Rec { public int fighterId, minLevel, maxLevel; public float aProb, bProb, cProb, dProb; }
	public class PvpBevent : Rec { public int level, iceProb, chainProb, ironProb; }
	public class PvpConfig : Rec { public List<PvpAevent> aEventConfig; public List<PvpBevent> bEventConfig; public List<PvpAievent> aiEventConfig; public List<PvpOppbuff> oppBuffConfig; }
	public class PvpOppbuff : Rec { public int level; public float generalBuff, superBuff, bloodBuff; }
	public class SectionDefine : Rec
	{
		public int chapterId, sectionId, doorType, doorPos, floor, type; public string goal; public int second, step;
		public NpcFighter npcFighter; public FillingStrategy fillingStrategy; public ForceLayout forceLayout;
		public List<int> starScore, defaultSkillList; public int extraSkillCount; public string version;
		public int color, difficulty, boxId, unlockStar;
	}
	public class SectionInfo : Rec { public int sectionId, star; }

	public class FighterInfo : Rec { public int fighterId, attack, fighterLevel, hp, exp, levelMaxExp, score, levelScore, att2, fighterDEF, normalSkill, criticalSkill, suckSkill; }
	public class FighterConst : Rec { public int fighterId, columns, rows, specId, gold, diamond; }
	public class Mission : Rec { public int bonus; public List<SingleMission> missionList; }

	// src/WireTypes.cs
	public class TinyAccount : Rec { public long id; public string token; }
	public class TinyPvpLog : Rec { public bool upon; public int rank; public string oppName; public int oppHead; public long createTime; }
	public class TinySectionDefine : Rec { public int chapterId, sectionId, doorType, doorPos, floor, type; }
	public class SingleMission : Rec { public int defineId, now, goal, gold, status; }
	public class SkillInfo : Rec { public int skillId, level; }
	public class SkillEffect : Rec { public int effectRound; public string effectValue; }
	public class SkillBuff : Rec { public string buffValue; }
	public class SkillConst : Rec { public int id, activeType, gold, diamond, goldPvp, diamondPvp; public SkillEffect skillEffect; public SkillBuff skillBuff; }
	public class UserHead : Rec { public int id, type; }
	public class SysConfig : Rec
	{
		public string ver; public int index, maxChapter; public string sectionDefineVersion; public List<TinySectionDefine> tinySection;
		public List<UserHead> userHeads; public List<FighterInfo> fighterInfos; public List<FighterConst> allFighters; public List<SkillConst> skillConfig;
		public List<float> blockScore, blockDamage; public List<BlockSingle> blockSingle;
	}
}
