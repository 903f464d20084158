/*
 * Holds static game-wide state shared across screens: the current user, section and stage data,
 * PVP setup and results, system config, mail and a few UI flags. Two properties read from and
 * write to PlayerPrefs: sound, which is on by default, and version, which is prefixed with "v".
 * Everything else is a plain static field that lives for the whole process.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 全局的一些数据
/// </summary>
public class Global {

	public static string terminal = "STGOUT";
	public static string GameName = "街霸方块X";
	public static string DeviceId = "AABB";
	public static bool isLocal = false;

	#region 全局变量定义
	//用户的信息类
	public static UserData USER_DATA;
	
	//微章节信息
	public static List<TinySectionDefine> TINY_SECTION_DEFINE;
	
	//当前所在的 微章节
	public static SectionData CURR_SECTIONDATA;
	
	//当前章节的数据
	public static SectionDefine CURR_SECTION_DEFINE;

	public static List<SectionDefine> CHAPTER_DATA = new List<SectionDefine>();
	
	//玩家对手的信息
	public static StageUserFighterInfo CURR_STAGEUSERFIGHTERNFO;
	
	//当前的对手，用于生成类似庄主的信息
	public static UserData PK_USERDATA;
	
	//战斗数据
	public static BalanceData CURR_BALANCEDATA;

	public static string Stage_Type;
	public static string Stage_TypePVE = "sPVE";
	public static string Stage_TypePVP = "sPVP";
	public static VitoryData CURR_VITORYDATA;

	public static VitoryData CURR_GAMEENDMIDDLEDADA;
	
	public static float soundVolume = 1.0f;
	
	public static System.DateTime RECORDTIME;

	#endregion

	#region 游戏次级定义

	public static int curRecordMaxStar = 3;
	public static int curSelectLevel = 1;
	public static int refreshPrice = 300;
	public static int beforeLevel = 0;
	public static int afterLevel = 0;
	public static float afterProgress = 0;
	public static float beforeProgress = 0;
	public static int getGold = 0;
	public static List<Mail> MailData = new List<Mail>();
	#endregion

	//裁剪游戏结束的画面
	public static Texture2D GameEndCapture;

    //游戏中允许使用的最大用户道具
    public static int DiamondUsedInGame;

    public static List<Mall> mallSellInfo;
	
	//在这里面设置声音的开关
	public static bool sound {
		// On the very first read, sysSound is set to 1 and soundFirstTime is marked. This makes
		// sound default to on until something sets it.
		get{
			int soundFirstTime =PlayerPrefs.GetInt("soundFirstTime",0);
			if( soundFirstTime == 0 ){
				PlayerPrefs.SetInt("sysSound",1);
				PlayerPrefs.SetInt("soundFirstTime",1);
			}
			int se = PlayerPrefs.GetInt("sysSound");
			return se != 0;
		}
		// Persists the choice as 1 or 0 and then raises the sound-change event, so listeners see
		// the new value when they read this property.
		set{
			PlayerPrefs.SetInt("sysSound",value == true ? 1 : 0);
			GlobalManager.instance.eventController.sendSoundChangeEvent();
		}
	}

	public static long BattleId = 0;

	/// <summary>
	/// GlobalUtil reads career data from here first and uses playerExtra.playerExtend only when
	/// this is null.
	/// </summary>
	public static PlayerExtend extra;

	public static PlayerExtra playerExtra;

	/// <summary>
	/// PVPData reads fighter stats and block score and damage lists from this config.
	/// </summary>
	public static SysConfig SYS_CONFIG;

    public static Ranking CURR_RANKING;

	//PVP 战斗要使用的数据
	public static PVPData pvpData;

	//种子玩家的等级
	public static int PVP_LEVEL = 10;
    //pvp 匹配规则
    public static PvpConfig pvpConfig;

	//PVP的结算数据
	public static PVPResultData pvpResultData;

    public static List<int> newAchievementList = new List<int>();

    public static bool isRefreshOpponentList = false;

	static bool _isNewMail = false;

	public static bool isNewMail
	{
		set{
			_isNewMail = value;
		}
		get{
			return _isNewMail;
		}
	}

	static bool isHaveNewAchievement = false;

	public static bool IsHaveNewAchievement
	{
		set{
			isHaveNewAchievement = value;
		}
		get{
			return isHaveNewAchievement;
		}
	}


	public static int headCurrFloor = -1;

	public static float headCurrX = -99999;

	public static List<ItemType> ItemFromPacket = new List<ItemType>();

	static bool _isNewMission;
	
	public static bool isNewMission {
		get {
			return _isNewMission;
		}
		set {
			_isNewMission = value;
		}
	}


	//If the version number is null, first check the version number from PlayerPrefs
	//If PlayerPrefs does not exist, assume current version is 1.0.0.a1
	public static string  version{

		// A stored "1.2.0" is returned as "v1.2.0". A missing or empty value gives "v1.0.0.a1".
		get {

			string v = PlayerPrefs.GetString("sysVersion");

			if(v == null || v == string.Empty){ 
				v = "1.0.0.a1";
			}

			return "v" + v;
		}
	}
}
