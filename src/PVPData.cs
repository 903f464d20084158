/*
 * Builds the PVP match setup and publishes it as Global.pvpData. SetGlobalPVPData fills the AI
 * opponent from config lookups in Global.pvpConfig and Global.SYS_CONFIG, keyed by fighter id and
 * level. It fills the player side from Global.USER_DATA and Global.CURR_STAGEUSERFIGHTERNFO. Each
 * lookup helper returns null, not an empty result, when nothing matches. SetPVPPlayerSkill must
 * run after SetGlobalPVPData, because it writes into the object that call stores.
 */
using UnityEngine;
using System.Collections.Generic;

//PVP 对战所需要要的数据
public class PVPData {

	public UserFighterInfo userFighterInfo;
	public StageAiFighterInfo stageAiFighterInfo;
	public List<float> blockScore;
	public List<float> blockDamage;
	public AchievementInStage achievementInStage;

	public static void SetGlobalPVPData(OppFighter oppFighter,OppPlayer oppPlayer) {
		
		PVPData pvpData = new PVPData ();
		
		//AI 数据
		pvpData.stageAiFighterInfo = new StageAiFighterInfo ();
		
		pvpData.stageAiFighterInfo.fighterBaseInfo = GetFighterInfo(oppFighter.fighterId,oppFighter.level);
		
		// The numeric fighter id is turned into a string and parsed as an enum, so id 3 becomes
		// the FighterName whose value is 3.
		pvpData.stageAiFighterInfo.fighterName = (FighterName)System.Enum.Parse(typeof(FighterName),System.Convert.ToString(oppFighter.fighterId));
		
		pvpData.stageAiFighterInfo.name = oppPlayer.name;
		
		pvpData.stageAiFighterInfo.head = oppPlayer.head;
		
		pvpData.stageAiFighterInfo.level = oppFighter.level;
		
		pvpData.stageAiFighterInfo.aIItem = GetPvpSkill (oppFighter.fighterId);

		//主动技率
		pvpData.stageAiFighterInfo.aIEvents = GetPvpEvent (oppFighter.fighterId,oppFighter.level);

		pvpData.stageAiFighterInfo.aIPutBlocks = GetPvpPutBlock (oppFighter.level);
		
		pvpData.stageAiFighterInfo.aiFighterAmplification = GetAIFighterAmp(oppFighter.level);
		
		//UserData 数据
		pvpData.userFighterInfo = new UserFighterInfo ();

		pvpData.userFighterInfo.name = Global.USER_DATA.name;
		
		pvpData.userFighterInfo.head = Global.USER_DATA.head;
		
		pvpData.userFighterInfo.level = Global.USER_DATA.level;
		
		pvpData.userFighterInfo.fighterName = (FighterName)System.Enum.Parse(typeof(FighterName),System.Convert.ToString(Global.CURR_STAGEUSERFIGHTERNFO.fighterId));
		
		pvpData.userFighterInfo.stageUserFighterInfo = Global.CURR_STAGEUSERFIGHTERNFO;
		
		pvpData.achievementInStage = new AchievementInStage();
		
		// These assignments copy references, so the match shares the same score and damage lists
		// as the system config.
		pvpData.blockScore = Global.SYS_CONFIG.blockScore;
		
		pvpData.blockDamage = Global.SYS_CONFIG.blockDamage;

	
		// The finished object is published only here, so any helper that throws earlier leaves the
		// previous Global.pvpData in place.
		Global.pvpData = pvpData;

	}


	/// <summary>
	/// Dereferences Global.pvpData.userFighterInfo, so it needs SetGlobalPVPData to have run first.
	/// </summary>
	public static void SetPVPPlayerSkill(List<int> userList) {
		Global.pvpData.userFighterInfo.stageUserFighterInfo.userBuySkill = SectionData.SwitchPVPListSkill (userList);
	}


	//得到对手技率 
	public static List<Item> GetPvpSkill(int fighterId) {

		// Gathers every aEventConfig entry for this fighter, not just the first one. Each entry's
		// prob becomes the weight of the item returned by SectionData.GetSkillType.
		List<Item>  list = new List<Item>();

		foreach(PvpAevent pvpAevent  in Global.pvpConfig.aEventConfig){

			if(pvpAevent.fighterId == fighterId){

				Item item = SectionData.GetSkillType(pvpAevent.skillId); 

				item.weight = pvpAevent.prob;

				list.Add(item);
			}
		}

		if(list.Count > 0){
			return list ;
		}

		return null;
	}

	//得到概率情况
	public static List<AiEventStruct> GetPvpEvent(int fighterId , int level) {
	
		foreach(PvpAievent pvpAievent in Global.pvpConfig.aiEventConfig){

			// Takes the first entry for this fighter whose level range includes the level, bounds
			// inclusive. For example, minLevel 1 and maxLevel 10 match level 10. Its four
			// probabilities a to d map in order to the four AI events.
			if(pvpAievent.fighterId == fighterId && pvpAievent.minLevel <= level && pvpAievent.maxLevel >= level){
				List<AiEventStruct> list = new List<AiEventStruct>();
				list.Add(new AiEventStruct(AiEvent.useItemDirect,pvpAievent.aProb));
				list.Add(new AiEventStruct(AiEvent.putBlcokOnStar,pvpAievent.bProb));
				list.Add(new AiEventStruct(AiEvent.destroyItem,pvpAievent.cProb));
				list.Add(new AiEventStruct(AiEvent.stealAndUseItem,pvpAievent.dProb));
				return list;
			}
		}
	     
		return null;
	}

	//得到对手关卡 的
	public static List<AiPutBlockStruct> GetPvpPutBlock(int level) {
		
		// Groups levels into bands of five by integer division: 1 to 5 give 0, 6 to 10 give 1, and
		// 12 gives 2. Level 0 also gives 0, because C# division truncates toward zero.
		level = (level - 1) / 5;

		foreach(PvpBevent pvpBevent in Global.pvpConfig.bEventConfig){

			if(pvpBevent.level == level){
				List<AiPutBlockStruct> list = new List<AiPutBlockStruct>();
				list.Add(new AiPutBlockStruct (BlockerType.ice,pvpBevent.iceProb));
				list.Add(new AiPutBlockStruct(BlockerType.iron,pvpBevent.ironProb));
				list.Add(new AiPutBlockStruct(BlockerType.chain,pvpBevent.chainProb));
				return list;
			}
		}

		return null;
	}

	public static FighterBaseInfo GetFighterInfo(int fighterId , int level) {

		// The search runs only when Global.playerExtra is set; otherwise it falls through to the
		// log and returns null.
		if (Global.playerExtra != null ) {

			foreach(FighterInfo info in Global.SYS_CONFIG.fighterInfos){
				// Needs an exact match on both id and level. The config's attack fills attack1 and
				// att2 fills attack2.
				if(info.fighterId == fighterId && info.fighterLevel == level){
					return new FighterBaseInfo(){attack1 = info.attack,hp = info.hp,attack2 = info.att2,fighterName  = (FighterName)System.Enum.Parse(typeof(FighterName),System.Convert.ToString(info.fighterId))};
				}
			}
		}
		
		Debug.Log("没有得到角色信息");
		return null;

	}
	
	public static AiFighterAmplification GetAIFighterAmp(int level) {
		
		// Needs an exact level match, with no banding. bloodBuff, generalBuff and superBuff become
		// the hp, normal-attack and big-shot rates, and level is left at 0.
		foreach(PvpOppbuff pvpOppbuff in Global.pvpConfig.oppBuffConfig){
			if(pvpOppbuff.level == level){
				return  new AiFighterAmplification(){hpRate = pvpOppbuff.bloodBuff,normalAttackRate = pvpOppbuff.generalBuff,bigShotRate = pvpOppbuff.superBuff};
			}
		}
		
		return null;
		
	}
}

/// <summary>
/// Pairs one AI event type with the probability read from the PVP config.
/// </summary>
public class AiEventStruct {
	public AiEvent aiEvent;
	public float rate;

	public AiEventStruct(){}

	public AiEventStruct(AiEvent type , float rate ) {
		this.aiEvent = type;
		this.rate = rate;
	}
}

/// <summary>
/// Pairs one blocker type with its integer weight. It defaults to BlockerType.none when built with
/// no arguments.
/// </summary>
public class AiPutBlockStruct {
	public BlockerType type = BlockerType.none;

	public int weight;

	public AiPutBlockStruct(){}

	public AiPutBlockStruct(BlockerType type,int weight) {
		this.type = type;
		this.weight = weight;
	}
}

/// <summary>
/// Describes the AI opponent. SetGlobalPVPData fills every field except fixItem.
/// </summary>
public class StageAiFighterInfo {
	public FighterName fighterName;

	public int head;
	public string name;
	public int level;

	public FighterBaseInfo fighterBaseInfo;
	
	public Item fixItem;
	//技率
	public List<Item> aIItem;

	public List<AiEventStruct> aIEvents;

	public List<AiPutBlockStruct> aIPutBlocks;

	public AiFighterAmplification aiFighterAmplification;
	
}

/// <summary>
/// Describes the player's side. stageUserFighterInfo holds the same object as
/// Global.CURR_STAGEUSERFIGHTERNFO.
/// </summary>
public class UserFighterInfo {
	public FighterName fighterName;
	
	public int head;
	public string name;
	public int level;

	public StageUserFighterInfo stageUserFighterInfo;
}


public class AiFighterAmplification {
	
	public int level;
	
	/// <summary>
	/// The three rates start at 1 when the object is built with no values.
	/// </summary>
	public float normalAttackRate = 1;
	
	public float bigShotRate = 1;
	
	public float hpRate = 1;

}
