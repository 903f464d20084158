/*
 * Holds static helpers for the end-of-game flow, plus a component that dims the end-of-game
 * screenshot and loads the MainGame scene. GetStar turns a score into a star count using the
 * current section's thresholds. AchievementHandler flattens an AchievementInStage into an
 * "id,count;" string and adds bomb-type item use to bombNum. PailureCount and IsTriggerGift count
 * failures and raise a gift flag, and PlaySoundByType swaps the background music for the win or
 * lose clip and back. PVPFinish fills Global.pvpResultData, opens the PVP win or lose module and
 * starts the scene load.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Security.Cryptography;
using System.Text;

public class Jump : MonoBehaviour
{
    public UITexture texture;

    private AsyncOperation async;

    private int curStar;
    private AchievementInStage achievement;
    private int score;

    private int tempId;       //getStar条件的ID
    private int tempNum;      //starDemand数量            
    private bool isSuccess = true;
    private List<int> tempBlockerIdList = new List<int>(); //临时cellRemoved数量
    private List<int> tempItemIdList = new List<int>();   //临时StarRemoved数量
    private List<int> tempItemList = new List<int>();
    private string achievementStr = string.Empty;  //StarRemoved和CellRemoved的字符串
    /// <summary>
    /// Read from Global when the component is created, not when it is used.
    /// </summary>
    VitoryData middleData = Global.CURR_GAMEENDMIDDLEDADA;
    /// <summary>
    /// Static and only ever increased by GetBombCount, so the count keeps growing across calls
    /// until something else resets it.
    /// </summary>
    public static int bombNum = 0;

	/// <summary>
	/// Static initializers run once, when the class is first used, so these clips and prefabs are
	/// loaded once and shared by every caller.
	/// </summary>
	public static AudioClip loseclip = Resources.Load("holdonSound/lose_bgm") as AudioClip;
	public static AudioClip winclip = Resources.Load("holdonSound/win_bgm") as AudioClip;
    public static GameObject maskObj = Resources.Load("PrefabLight/Moudle/Messager/Prefab_Mask") as GameObject;
    public static GameObject loadObj = Resources.Load("PrefabLight/Moudle/Messager/Prefab_Loading") as GameObject;
    void Start()
    {
        if (Global.GameEndCapture != null)
        {
            texture.mainTexture = Global.GameEndCapture;
            // Dims the screenshot to 30% brightness while keeping it fully opaque.
            texture.color = new Color(0.3f, 0.3f, 0.3f, 1);
        }
    }

    private IEnumerator loadScene()
    {
        async = Application.LoadLevelAsync("MainGame");
        yield return async;
    }


    public static int GetStar(int score)
    {
        // Starts at 1, so a score below every threshold still gets one star.
        int result = 1;
  
		try {
			SectionData sectionData = Global.CURR_SECTIONDATA;
            var points = sectionData.stageCondition.starscoreList;
            // Every threshold the score meets sets result to that position plus 1, so with
            // ascending thresholds the last one met wins: with [1000,3000,5000] and a score of
            // 3500, i=0 gives 1, i=1 gives 2, and i=2 is not met, so the result is 2.
            for (int i = 0; i < points.Count; i++) {
                if (score >= points[i]) {
                    result = i + 1;
                }
            }
		} catch (System.Exception) {
		}

        return result;
    }
    public static int PailureCount=0;//失败的计算 n次弹窗 这个是一个静态的变量数量
    private static bool _isTriggerGift=false; 
    /// <summary>
    ///  失败n次后弹窗代码。
    /// </summary>
    public static bool IsTriggerGift { get { return _isTriggerGift; }
        // Setting false also resets PailureCount to 0; setting true leaves the count as it is.
        set
        {
            _isTriggerGift = value;
            if(_isTriggerGift==false)
            {
                InitPlayerFailureCount();
            }
        }
    }
    /// <summary>
    /// 失败计算。
    /// </summary>
    public static void AddPlayerFailureCount()//失败的计算 n次弹窗 这个是一个静态的变量数量
    {
        PailureCount++;
        // The third failure and every later one set the flag; the count keeps rising until
        // InitPlayerFailureCount or IsTriggerGift=false resets it.
        if (PailureCount>=3)
        {
            IsTriggerGift=true;
        }
    }
    public static string Md5(string str)
    {
        MD5 md5 = MD5.Create();
        byte[] inputData = Encoding.GetEncoding("UTF-8").GetBytes(str);
        byte[] outputData = md5.ComputeHash(inputData);

        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < outputData.Length; i++)
        {
            // "x2" gives two lowercase hex digits per byte, so the result is always 32 characters.
            sb.Append(outputData[i].ToString("x2"));
        }
        return sb.ToString();
    }
    public static string GetHeadById(int headId)
    {
        // Uses the same sprite-name form as the head icon in UICommonTop.
        return "picture_" + headId;
    }
    private void PVPFinish(PVPBattleAward award)
    {
        Global.getGold = award.gold;
        Global.pvpResultData.playerDatas = new PlayerData[2];
        PlayerData myself = new PlayerData(Global.pvpData.userFighterInfo.head, award.selfScore, Global.pvpData.userFighterInfo.name);
        PlayerData enemy = new PlayerData(Global.pvpData.stageAiFighterInfo.head, award.enemyScore, Global.pvpData.stageAiFighterInfo.name);

        // Slot 0 always holds the local player and slot 1 the AI opponent, whatever order they are
        // filled in.
        Global.pvpResultData.playerDatas[1] = enemy;
        Global.pvpResultData.playerDatas[0] = myself;

        if (isSuccess)
        {
            UIManager.instance.TurnNextMoudle(new UIVitoryPVPControl(), typeof(UIVitoryPVPControl).ToString());
        }
        else
        {
            UIManager.instance.TurnNextMoudle(new UIDefeatPVPControl(), typeof(UIDefeatPVPControl).ToString());
        }
        // The result module is opened first, and the MainGame scene then loads asynchronously on
        // this component's coroutine.
        StartCoroutine(loadScene());
    }

    public static void GetBombCount(ItemType type, int num) { 
        // Only these seven bomb-like item types add to bombNum; any other type is ignored.
        switch (type) {
                    case ItemType.bomb_horizontal:
                case ItemType.bomb_vertical:
                case ItemType.bomb_cross:
                case ItemType.bomb_same:
                case ItemType.bomb_round:
                case ItemType.missile:
                case ItemType.primer:
                bombNum += num;
                break;

        }
    }
    /// <summary>
/// 在AchievementHandler里面使用
/// </summary>
/// <param name="achievement"></param>
    public static void AchievementHandler(AchievementInStage achievement, ref string achievementStr, List<int> tempItemList, List<int> tempBlockerIdList) {
        // Local and fresh on each call, unlike the two id lists the caller passes in.
        List<int> tempItemIdList = new List<int>();

        //tempItemList指的是按死什么类型的棋子的个数 比如说一次性消除5个红色 那么starremove中包含5个 而tempitemlist就只有1个了
        //tempblockerIdList是蛋糕棋子周围的蛋糕一次性消除N个 没消除一个加一个


        for (int i = 0; i < achievement.starRemoved.Count; i++)
        {
            int starRemoved = achievement.starRemoved[i];
            if (tempItemList.IndexOf(starRemoved) == -1)
            {
                tempItemList.Add(starRemoved);
            }
        }

        //循环便利加载后数量累积的list 
        for (int i = 0; i < tempItemList.Count; i++)
        {
            //数类名加消除数量
            //示例relicRemove
            //["relicRemove",{"2":4,"3":3,"4":1,"5":3,"1":2,"7":1,"8":1,"9":1}],
            achievementStr += tempItemList[i] + "," + achievement.GetStarRemovedCount(tempItemList[i]) + ";";

        }

        for (int i = 0; i < achievement.blockerRemoved.Count; i++)
        {
            int blockType = (int)achievement.blockerRemoved[i];
            if (tempBlockerIdList.IndexOf(blockType) == -1 && achievement.blockerRemoved[i] != BlockerType.none)
            {
                tempBlockerIdList.Add(blockType);
            }
        }

        for (int i = 0; i < tempBlockerIdList.Count; i++)
        {
            //数类名加消除数量
            //示例["blockerRemoved",{"2073":3,"2050":11,"2001":2}]
            achievementStr += tempBlockerIdList[i] + "," + achievement.GetBlockerRemovedCount((BlockerType)tempBlockerIdList[i]) + ";";
        }

        for (int i = 0; i < achievement.itemUsed.Count; i++)
        {
            int type = (int)achievement.itemUsed[i];
            if (tempItemIdList.IndexOf(type) == -1 && (int)achievement.itemUsed[i] != 0)
            {
                tempItemIdList.Add(type);
            }
        }

        for (int i = 0; i < tempItemIdList.Count; i++)
        {
            int num = achievement.GetItemUsedCount((ItemType)tempItemIdList[i]);
            //示例
            //["itemUsed",{"2":8,"5":3}]
            achievementStr += tempItemIdList[i] + "," + num + ";";
            // Each distinct item type's total is added to bombNum once per call; calling again for
            // the same achievement adds it again.
            GetBombCount((ItemType)tempItemIdList[i], num);
        }

        //去掉最后一个分隔符
        if (string.IsNullOrEmpty(achievementStr))
            achievementStr = string.Empty;
        else
            achievementStr = achievementStr.Substring(0, achievementStr.Length - 1);
    }
    /// <summary>
    /// 胜利 失败音乐控制
    /// </summary>
    /// <param name="type"></param>
    /// <param name="obj"></param>
    public static void PlaySoundByType(int type, GameObject obj, bool isLeave = false)
    {
        // Nothing at all happens while Global.sound is off.
        if (Global.sound)
        {
            AudioSource source;
            if (!isLeave)
            {
                // Each non-leaving call adds another AudioSource to obj, while the leaving branch
                // stops the first one that GetComponent finds.
                source = obj.AddComponent<AudioSource>();
                //先关闭bgm音乐
                SoundManager.instance.sourceList[0].Stop();
                // Type 0 plays the lose clip; any other value plays the win clip.
                if (type == 0)
                {
                    source.clip = loseclip;
                    source.Play();
                }
                else
                {
                    source.clip = winclip;
                    source.Play();
                }
            }
            else
            {
                source = obj.GetComponent<AudioSource>();
                source.Stop();
                //开启bgm音乐
                SoundManager.instance.sourceList[0].Play();
            }
        }
    }

    /// <summary>
    /// Both prefabs are instantiated as children of parent, and the new objects are handed back
    /// through the ref arguments.
    /// </summary>
    public static void ShowLoadAndMask(GameObject parent, ref GameObject mask, ref GameObject load)
    {
        mask = NGUITools.AddChild(parent, maskObj);
        load = NGUITools.AddChild(parent, loadObj);
    }
    /// <summary>
    ///  初始加载文件的时候初始化失败次数 为0 
    /// </summary>
    public static void InitPlayerFailureCount()                          //第N次失败弹窗需求背景代码
    {
        PailureCount = 0;
    }


}
