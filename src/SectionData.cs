/*
 * Turns a section's configuration record into the runtime stage description, which ReSet stores in
 * Global.CURR_SECTIONDATA. The SectionDefine constructor builds a StageCondition from star scores,
 * the comma-separated goal string and limits, then adds the grid layout, forced star fills, the
 * NPC fighter, score tables from Global.SYS_CONFIG and owned counts of three items. GetSkillType
 * turns skill ids into Item objects from the skill configuration, and items whose work is cube are
 * scattered onto free random cells of the current grid. The rest holds plain data types, sample
 * data in TemUserData, and XmlSysConfig, which lazily deserializes named XML blobs into static
 * caches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 关卡数据类型
/// </summary>
public class SectionData
{
    public int chapterId;       //章号
    public int sectionId;       //节号
    public StageCondition stageCondition;//关卡规格条件
    /// <summary>
    /// Skill ids as given by the define; the constructor stores the define's own list, not a copy.
    /// </summary>
    public List<int> defaultSkill;
    public int extraSkillCount;
    public int sectionType;
    public StageUserFighterInfo stageUserFighterInfo;

    /// <summary>
    /// 构建关卡数据
    /// </summary>
    /// <param name="chapterId">章id</param>
    /// <param name="sectionId">节id</param>
    public SectionData(int chapterId, int sectionId)
    {
        // This constructor sets only the two ids; stageCondition stays null and every other field
        // keeps its default, so code that reads the stage condition needs an instance built from a
        // SectionDefine.
        this.chapterId = chapterId;
        this.sectionId = sectionId;
        this.stageCondition = null;
    }

    /// <summary>
    /// 构建关卡数据
    /// </summary>
    /// <param name="sectionDefine"></param>
    public SectionData(SectionDefine sectionDefine)
    {
        chapterId = sectionDefine.chapterId;
        sectionId = sectionDefine.sectionId;
        sectionType = sectionDefine.type;
        defaultSkill = sectionDefine.defaultSkillList;
        this.extraSkillCount = sectionDefine.extraSkillCount;
        // GetStageCondition must run first because the following lines write into the object it
        // returns.
        stageCondition = GetStageCondition(sectionDefine);
        stageCondition.gridDateList = SectionDefineToStrArr(sectionDefine.forceLayout);
        stageCondition.forceFillStarInfo = SwitchForceFillStarInfo(sectionDefine.fillingStrategy);
        stageCondition.npcFighter = SwitchFighterInfo(sectionDefine.npcFighter);        //怪物信息
        // blockScore and blockDamage are the configuration's own list objects, not copies, so
        // changing them through a stage condition changes Global.SYS_CONFIG for every later stage.
        stageCondition.blockScore = Global.SYS_CONFIG.blockScore;           //积分列表
        stageCondition.blockDamage = Global.SYS_CONFIG.blockDamage;        //伤害列表
        stageCondition.blockSingle = SwitchSingleBlockScoreRule(Global.SYS_CONFIG.blockSingle);  //每块积分
        // This field refers to the global fighter-info object itself, so while the global still
        // points to that object, a later SetUserBuySkill writing userBuySkill there is visible
        // here too.
        stageUserFighterInfo = Global.CURR_STAGEUSERFIGHTERNFO;
        stageCondition.achievementInStage = new AchievementInStage();
        //益及箱子类型
        stageCondition.boxId = sectionDefine.boxId;
        stageCondition.color = sectionDefine.color;
        stageCondition.difficulty = sectionDefine.difficulty;
        stageCondition.doorType = sectionDefine.doorType;
        // Reads Global.playerExtra.packList, so the player's extension data must be loaded before
        // a section is built this way.
        stageCondition.sellSkillDic = GetSellSkill();
    }
    /// <summary>
    /// 优惠道具数量字典
    /// </summary>
    /// <returns></returns>
    public Dictionary<Item, int> GetSellSkill()
    {
        // Owned counts are keyed by goods id. The three item types start at 0, so the result
        // always holds exactly those three entries even when the pack has none of them. Example: a
        // pack with only 3 missiles yields missile 3, ufo 0 and refresh 0.
        Dictionary<int, int> ownedCountDic = new Dictionary<int, int>();
        Dictionary<Item, int> sellSkill = new Dictionary<Item, int>();

        ownedCountDic.Add((int)ItemType.missile, 0);
        ownedCountDic.Add((int)ItemType.ufo, 0);
        ownedCountDic.Add((int)ItemType.refresh, 0);
        //背包数据
        foreach (Pack p in Global.playerExtra.packList)
        {
            if (p.goodsId == (int)ItemType.missile || p.goodsId == (int)ItemType.ufo || p.goodsId == (int)ItemType.refresh)
            {
                if (ownedCountDic.ContainsKey(p.goodsId))
                {
                    // If the pack lists the same goods id more than once, the last entry's count
                    // wins rather than a sum.
                    ownedCountDic[p.goodsId] = p.goodsCount;
                }
            }
        }
        //根据道具技能ID填充sellSkill
        foreach (KeyValuePair<int, int> kvp in ownedCountDic)
        {
            Item tempItem = GetSkillType(kvp.Key);
            // Each key is a new Item, and Item does not override equality, so the dictionary
            // compares keys by reference; look entries up by item type, as
            // StageCondition.GetSellSkill does, not with a separately built Item.
            sellSkill.Add(tempItem, kvp.Value);
        }
        return sellSkill;
    }

    /// <summary>
    /// 重置用户购买技能之后的数据
    /// </summary>
    public static void ReSet()
    {
        // Rebuilds the current section from Global.CHAPTER_DATA by its sectionId, which drops any
        // cells AddSkillToGridData added and re-reads the owned item counts.
        // Global.CURR_SECTIONDATA must already be set, and it becomes null if no define matches.
        Global.CURR_SECTIONDATA = GetByIndex(Global.CURR_SECTIONDATA.sectionId);
        LastTipView.Reset();
    }
    /// <summary>
    /// 设置用户购买的技能
    /// </summary>
    /// <param name="skilllist"></param>
    public static void SetUserBuySkill(List<int> skilllist)
    {
        // SwitchListSkill also places every cube item on the current section's grid, so
        // Global.CURR_SECTIONDATA with a non-null stage condition must exist before this call; a
        // null list stores null.
        Global.CURR_STAGEUSERFIGHTERNFO.userBuySkill = SwitchListSkill(skilllist);
    }

    /// <summary>
    /// 得到角色基本信息
    /// </summary>
    /// <param name="fighterId"></param>
    /// <param name="level"></param>
    /// <returns></returns>
    public static StageUserFighterInfo GetUserFighterInfo(int fighterId, int level)
    {
        // Returns null when player extension data isn't loaded or when no configuration row
        // matches both the fighter id and the level.
        if (Global.playerExtra != null)
        {
            foreach (FighterInfo f in Global.SYS_CONFIG.fighterInfos)
            {
                if (f.fighterId == fighterId && f.fighterLevel == level)
                {
                    StageUserFighterInfo info = new StageUserFighterInfo();
                    info.fighterId = f.fighterId;
                    info.userFighterInfo.attack1 = f.attack;
                    info.userFighterInfo.hp = f.hp;
                    info.userFighterInfo.attack2 = f.att2;
                    // Enum.Parse on the numeric string gives the FighterName whose value equals
                    // the fighter id; a number that isn't a named member still parses to that raw
                    // value.
                    info.userFighterInfo.fighterName = (FighterName)Enum.Parse(typeof(FighterName), Convert.ToString(f.fighterId));
                    // The three default skills go in a fixed order, normal, critical, then suck,
                    // and a -1 id gives an item of type none.
                    info.defaultSkill.Add(GetSkillType(f.normalSkill));
                    info.defaultSkill.Add(GetSkillType(f.criticalSkill));
                    info.defaultSkill.Add(GetSkillType(f.suckSkill));
                    return info;
                }
            }
        }
        Debug.Log("没有找到角色");
        return null;

    }
    public static Item GetSkillType(int skillId)
    {
        Item item = new Item();
        // -1 marks no skill and yields an item of type none without searching the configuration.
        if (skillId == -1)
        {
            item.type = ItemType.none;
            return item;
        }
        // The loop doesn't stop at the first match, so if several entries share an id the last one
        // sets the fields; with no match the item keeps all its default field values.
        foreach (SkillConst sc in Global.SYS_CONFIG.skillConfig)
        {
            if (sc.id == skillId)
            {
                // The type is parsed from the skill id itself, so (int)item.type always equals
                // skillId, even if no ItemType member has that value.
                item.type = (ItemType)Enum.Parse(typeof(ItemType), Convert.ToString(skillId));
                item.work = (ItemWork)Enum.Parse(typeof(ItemWork), Convert.ToString(sc.activeType));
                item.gold = sc.gold;
                item.diamond = sc.diamond;
                // An effect entry takes precedence; only without one does a buff entry supply the
                // duration, with effectValue set to 0. With neither, both fields keep their
                // defaults.
                if (sc.skillEffect != null)
                {
                    item.effectSeconds = sc.skillEffect.effectRound;
                    // Read with the invariant culture, so "0.5" gives 0.5 on a device whose decimals take a comma.
                    item.effectValue = float.Parse(sc.skillEffect.effectValue, System.Globalization.CultureInfo.InvariantCulture);
                }
                else if (sc.skillBuff != null)
                {
                    item.effectSeconds = Convert.ToInt32(sc.skillBuff.buffValue);
                    item.effectValue = 0;
                }
            }
        }

        return item;
    }
    /// <summary>
    /// 分解关卡数据
    /// </summary>
    /// <param name="sd"></param>
    /// <returns></returns>
    public StageCondition GetStageCondition(SectionDefine sd)
    {
        StageCondition tempStageCondition = new StageCondition();
        try
        {
            // Star thresholds are accepted only as exactly three entries; any other count leaves
            // starscoreList null and just logs.
            if (sd.starScore.Count == 3)
            {
                tempStageCondition.starscoreList = sd.starScore;
            }
            else
            {
                Debug.Log("配置出错了");
            }

            // The goal string holds five comma-separated fields in this order: bombs to pick up,
            // iron, ice, lava and score. An empty field keeps the -1 set by the StageCondition
            // constructor. Example: "3,,,,1500" gives pickupBomb 3, score 1500 and -1 for iron,
            // ice and lava.
            string[] goalArr = sd.goal.Split(',');
          
            // A goal string with any other field count is only logged, leaving all five goals at
            // -1, while second and step are still copied.
            if (goalArr.Length == 5)
            {
                Debug.Log("得到关卡目标");
                if (!string.IsNullOrEmpty(goalArr[0]))
                {
                    tempStageCondition.pickupBomb = Convert.ToInt32(goalArr[0]);
                }
                if (!string.IsNullOrEmpty(goalArr[1]))
                {
                    tempStageCondition.iron = Convert.ToInt32(goalArr[1]);
                }
                if (!string.IsNullOrEmpty(goalArr[2]))
                {
                    tempStageCondition.ice = Convert.ToInt32(goalArr[2]);
                }
                if (!string.IsNullOrEmpty(goalArr[3]))
                {
                    tempStageCondition.lava = Convert.ToInt32(goalArr[3]);
                }
                if (!string.IsNullOrEmpty(goalArr[4]))
                {
                    tempStageCondition.score = Convert.ToInt32(goalArr[4]);
                }
            }
            else
            {
                Debug.Log("目标积分配置出错了 第：" + sd.chapterId + "章  第：" + sd.sectionId + "节");
            }

            tempStageCondition.second = sd.second;
            tempStageCondition.step = sd.step;


            return tempStageCondition;
        }
        catch
        {
            // Any exception, such as a null goal string or a non-numeric field, is swallowed here,
            // and the method returns null instead of a partly filled condition.
            Debug.Log("积分配置出错了 配置出错了" );
        }
        return null;
    }
    /// <summary>
    /// 把布局转换成单个格子
    /// </summary>
    /// <param name="forceLayout">布局</param>
    /// <returns></returns>
    public List<SingleGridData> SectionDefineToStrArr(ForceLayout forceLayout)
    {
        try
        {
            //如果是不为null
            if (forceLayout != null)
            {
                List<SingleGridData> singleGridDataList = new List<SingleGridData>();
                //循环放 道具数据
                foreach (SingleGrid sg in forceLayout.gridList)
                {
                    SingleGridData gridData = new SingleGridData();
                    // Each cell's info holds three comma-separated fields: star color, item skill
                    // id and blocker type; cells with any other field count are left out of the
                    // list.
                    string[] gridInfoArr = sg.gridInfo.Split(',');
                     //放星点
                    if (gridInfoArr.Length == 3)
                    {
                        gridData.starColorType = SwitchStarColorType(gridInfoArr[0]);
                        gridData.item = new Item();
                        // For a falling-star cell the item stays an empty Item and blockerType
                        // keeps its default; other cells parse the blocker and look up the item,
                        // where a -1 item id gives type none.
                        if (gridData.starColorType != StarColorType.fall)
                        {
                            //放阻碍物
                            gridData.blockerType = (BlockerType)Enum.Parse(typeof(BlockerType), gridInfoArr[2]);
                            gridData.item = GetSkillType(Convert.ToInt32(gridInfoArr[1]));
                        }

                        gridData.col = sg.column;
                        gridData.row = sg.row;
                        singleGridDataList.Add(gridData);
                    }

                }
                

                return singleGridDataList;
            }
        }
        catch
        {

            // One unparsable cell aborts the whole layout: the exception lands here and the method
            // returns null, not the cells read so far. A null layout also returns null.
            Debug.Log("布局错误");

        }

        return null;
    }
    /// <summary>
    /// 转换成美术资源
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static StarColorType SwitchStarColorType(string value)
    {
        // Convert.ToInt32 throws on a non-numeric value; a number that isn't a defined
        // StarColorType maps to none instead of to an unnamed enum value.
        if (Enum.IsDefined(typeof(StarColorType), Convert.ToInt32(value)))
        {
            return (StarColorType)Enum.Parse(typeof(StarColorType), value);
        }
        return StarColorType.none;
    }
    /// <summary>
    /// 显示到布局中去
    /// </summary>
    /// <param name="list"></param>
    public static void SkillToSingleGridData(List<Item> list)
    {
        // Places each item in turn; AddSkillToGridData itself skips items whose work isn't cube.
        foreach (Item item in list)
        {
            AddSkillToGridData(item);
        }
    }
    /// <summary>
    /// 添加到布局数据中去
    /// </summary>
    /// <param name="item"></param>
    public static void AddSkillToGridData(Item item)
    {
        if (item.work != ItemWork.cube)
        {
            return;
        }
        // Unity's integer Random.Range excludes its upper bound, so column and row each fall in 0
        // to 6, a 7 by 7 area.
        int tempCol = UnityEngine.Random.Range(0, 7);
        int tempRow = UnityEngine.Random.Range(0, 7);
        bool isTaken = false;
        if (Global.CURR_SECTIONDATA.stageCondition.gridDateList == null)
        {
            Global.CURR_SECTIONDATA.stageCondition.gridDateList = new List<SingleGridData>();
        }
        // A cell counts as taken if any entry at that position has an item, a fall or iron
        // blocker, or a falling star; entries holding only a plain star or another blocker don't
        // stop placement.
        foreach (SingleGridData sgd in Global.CURR_SECTIONDATA.stageCondition.gridDateList)
        {
            if (sgd.col == tempCol && sgd.row == tempRow)
            {
                if (sgd.item.type != ItemType.none || sgd.blockerType == BlockerType.fall || sgd.blockerType == BlockerType.iron || sgd.starColorType == StarColorType.fall)
                {
                    isTaken = true;
                }
            }
        }
        // On a taken cell the method calls itself with a fresh random position, and it keeps
        // drawing until one passes the check, then adds one entry.
        if (isTaken)
        {
            //如果该格子上有道具需要重新寻找.
            AddSkillToGridData(item);
        }
        else
        {
            // The new entry is appended even when the list already has an entry for that cell,
            // such as a plain star, so one position can then have two entries.
            SingleGridData gridData = new SingleGridData();
            gridData.col = tempCol;
            gridData.row = tempRow;
            gridData.starColorType = StarColorType.none;
            gridData.blockerType = BlockerType.none;
            gridData.item = item;


            Global.CURR_SECTIONDATA.stageCondition.gridDateList.Add(gridData);
        }

    }
    /// <summary>
    /// 根据章节序列 得到章节数据
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public static SectionData GetByIndex(int sectionId)
    {
        // Matches on sectionId alone, ignoring chapterId, and returns the first match in
        // CHAPTER_DATA order as a freshly built SectionData, or null when none matches.
        foreach (SectionDefine sd in Global.CHAPTER_DATA)
        {
            if (sd.sectionId == sectionId)
            {
                return new SectionData(sd);
            }
        }
        return null;
    }
    /// <summary>
    /// 获取强制的填充星列表
    /// </summary>
    /// <param name="fillingStrategy"></param>
    /// <returns></returns>
    public List<ForceFillStar> SwitchForceFillStarInfo(FillingStrategy fillingStrategy)
    {
        if (fillingStrategy != null)
        {
            List<ForceFillStar> templist = new List<ForceFillStar>();
            // Every listed index gets the same star type from fillingStrategy.type. Example:
            // indices 0 and 3 give two ForceFillStar entries, with fillIndex 0 and 3, sharing that
            // type.
            foreach (int i in fillingStrategy.index)
            {

                templist.Add(new ForceFillStar(i, (StarType)Enum.Parse(typeof(StarType), Convert.ToString(fillingStrategy.type))));
            }
            return templist;

        }
        return null;
    }
    /// <summary>
    /// 获取角色信息
    /// </summary>
    /// <param name="npc"></param>
    /// <returns></returns>
    public FighterBaseInfo SwitchFighterInfo(NpcFighter npc)
    {
        if (npc != null)
        {
            // att1 and att2 map to attack1 and attack2, and the fighter id becomes the FighterName
            // with that numeric value.
            return new FighterBaseInfo() { attack1 = npc.att1, hp = npc.hp, attack2 = npc.att2, fighterName = (FighterName)Enum.Parse(typeof(FighterName), Convert.ToString(npc.fighterId)) };
        }
        return null;
    }
    /// <summary>
    /// 角色默认技能转换为 Item 列表
    /// </summary>
    /// <param name="defaultSkill"></param>
    /// <returns></returns>
    public static List<Item> SwitchListSkill(List<int> defaultSkill)
    {
        if (defaultSkill != null)
        {
            List<Item> itemList = new List<Item>();
            foreach (int j in defaultSkill)
            {
                itemList.Add(GetSkillType(j));
            }
            // Unlike SwitchPVPListSkill, this also puts cube items onto Global.CURR_SECTIONDATA's
            // grid, so calling it changes the current stage's layout.
            SkillToSingleGridData(itemList);
            return itemList;
        }
        Debug.Log("没有接收到技能");
        return null;
    }
    /// <summary>
    /// 角色默认技能转换为 Item 列表
    /// </summary>
    /// <param name="defaultSkill"></param>
    /// <returns></returns>
    public static List<Item> SwitchPVPListSkill(List<int> defaultSkill)
    {
        // Same conversion as SwitchListSkill, but it leaves the current grid untouched.
        if (defaultSkill != null)
        {
            List<Item> itemList = new List<Item>();
            foreach (int j in defaultSkill)
            {
                itemList.Add(GetSkillType(j));
            }

           
            return itemList;
        }
        Debug.Log("没有接收到技能");
        return null;
    }
    /// <summary>
    /// 需要把星点、阻碍物和道具值转换成对应的积分规则
    /// </summary>
    /// <param name="list"></param>
    /// <returns></returns>
    public static Dictionary<string, int> SwitchSingleBlockScoreRule(List<BlockSingle> list)
    {
        if (list == null)
        {
            return null;
        }
        // Keys are enum member names as strings, so star colors, blockers and items share one
        // dictionary. A later entry with the same key overwrites the earlier score, and ids
        // outside the three ranges are ignored.
        Dictionary<string, int> singleBlockScoreRuleList = new Dictionary<string, int>();
        foreach (BlockSingle bs in list)
        {
            // Star ids 1001 to 1005 go through SwitchStarColorType, so any id there that isn't a
            // defined color lands on the key "none", and such ids overwrite each other there.
            if (bs.id > 1000 && bs.id <= 1005)
            {
                //星点积分
                if (singleBlockScoreRuleList.ContainsKey(SwitchStarColorType(Convert.ToString(bs.id)).ToString()))
                {
                    singleBlockScoreRuleList[SwitchStarColorType(Convert.ToString(bs.id)).ToString()] = bs.score;
                }
                else
                {
                    singleBlockScoreRuleList.Add(SwitchStarColorType(Convert.ToString(bs.id)).ToString(), bs.score);
                }
            }
            else if (bs.id >= 2000 && bs.id <= 5000)
            {
                //阻碍物积分
                BlockerType blockerType = (BlockerType)Enum.Parse(typeof(BlockerType), Convert.ToString(bs.id));
                // Blocker ids 2000 to 5000 are parsed directly, and an id with no named member
                // gives a key that is just its digits, such as "2500"; item ids below behave the
                // same way.
                if (singleBlockScoreRuleList.ContainsKey(blockerType.ToString()))
                {
                    singleBlockScoreRuleList[blockerType.ToString()] = bs.score;
                }
                else
                {
                    singleBlockScoreRuleList.Add(blockerType.ToString(), bs.score);
                }
            }
            else if (bs.id > 6000 && bs.id <= 6500)
            {
                //道具积分

                ItemType itemType = (ItemType)Enum.Parse(typeof(ItemType), Convert.ToString(bs.id));
                if (singleBlockScoreRuleList.ContainsKey(itemType.ToString()))
                {
                    singleBlockScoreRuleList[itemType.ToString()] = bs.score;
                }
                else
                {
                    singleBlockScoreRuleList.Add(itemType.ToString(), bs.score);
                }
            }
        }
        // An empty result is returned as null, so callers get null both for a null list and for a
        // list with no usable ids.
        if (singleBlockScoreRuleList.Count > 0)
        {
            return singleBlockScoreRuleList;
        }
        return null;
        
    }
    public static ItemType SwitchItemType(int i)
    {
        // Unlike the direct Enum.Parse calls elsewhere, an undefined value here maps to none.
        if (Enum.IsDefined(typeof(ItemType), i))
        {
            return (ItemType)Enum.Parse(typeof(ItemType), Convert.ToString(i));
        }
        return ItemType.none;
    }
}
/// <summary>
/// 角色数据
/// </summary>
public class StageUserFighterInfo
{
    public int fighterId;  //角色ID
    public FighterBaseInfo userFighterInfo; //角色的基本属性
    public List<Item> defaultSkill; //角色默认技能列表
    /// <summary>
    /// Stays null after construction until SetUserBuySkill fills it.
    /// </summary>
    public List<Item> userBuySkill; //购买的技能列表
    public int friendId;

    /// <summary>
    /// 角色默认数据
    /// </summary>
    public StageUserFighterInfo()
    {
        userFighterInfo = new FighterBaseInfo();
        defaultSkill = new List<Item>();
    }
    /// <summary>
    /// 得到道具的字符串数组
    /// </summary>
    /// <returns></returns>
    public List<int> GetSkillsList()
    {
        // For items built by GetSkillType each int equals the original skill id, since the type
        // was parsed from that id.
        List<int> tempList = new List<int>();
        foreach (Item item in defaultSkill)
        {
            tempList.Add((int)item.type);
        }
        return tempList;
    }
}
/// <summary>
/// 关卡规格条件
/// </summary>
public class StageCondition
{
    public List<int> starscoreList;//星级期望分数
    public int pickupBomb;  //吃炸弹数量
    public int iron;        //消除铁数量
    public int ice;         //消除冰数量
    public int lava;        //烧烤堆数量
    public int score;       //分数
    public int second;      //时间
    public int step;        //步数
    /// <summary>
    /// Read once when the object is built, so later changes to the user's diamonds don't reach this
    /// copy; Global.USER_DATA must be set by then.
    /// </summary>
    public int diamond = Global.USER_DATA.diamond;//钻石
    public List<SingleGridData> gridDateList;//道具布局信息
    public List<ForceFillStar> forceFillStarInfo; //星点强制填充信息
    public bool useSkill = true;   //是否重复技能
    public int starLevel = 1; //游戏期望 0 休闲 1 普通 2 苛刻
    public FighterBaseInfo npcFighter;  //怪物信息
    public List<float> blockScore;    //每块积分
    public List<float> blockDamage;   //每块伤害
    public Dictionary<string, int> blockSingle; //每块转换

    public AchievementInStage achievementInStage;

    public int boxId;
    public int color;
    public int difficulty;
    public ConditionType c_type;
    public int doorType;
    public bool newSkill;
    public Dictionary<Item, int> sellSkillDic;  //优惠道具
    public int hardLevel;
    public int angerIndex;
    public int skill_1;
    public int skill_2;
    public int portalMoveNum;
    public bool isOpen = true;

    public StageCondition()
    {
        starscoreList = null;
        // -1 marks a goal or limit the configuration didn't set; GetStageCondition leaves empty
        // goal fields at this value.
        pickupBomb = -1;
        iron = -1;
        ice = -1;
        lava = -1;
        score = -1;
        second = -1;
        step = -1;
    }
    /// <summary>
    /// 获取优惠元素
    /// </summary>
    /// <param name="a"></param>
    /// <returns></returns>
    public KeyValuePair<Item, int>? GetSellSkill(ItemType type)
    {
        // A linear search by type is needed because the dictionary's Item keys compare by
        // reference. Example: GetSellSkill(ItemType.ufo) returns the ufo entry with its owned
        // count, or null when no entry has that type.
        foreach (KeyValuePair<Item, int> kvp in sellSkillDic)
        {
            if (kvp.Key.type == type)
            {
               return kvp;
            }

        }
        return null;
    }
}
/// <summary>
/// 单个格子数据
/// </summary>
public class SingleGridData
{
    public Item item;                      //道具信息
    public BlockerType blockerType;        //镜框
    public StarColorType starColorType;    //星点颜色
    public int row;                        //行
    public int col;                        //列

    public SingleGridData() { }
    public SingleGridData(Item item, BlockerType blockerType, StarColorType starColorType, int row, int col)
    {
        this.item = item;
        this.blockerType = blockerType;
        this.starColorType = starColorType;
        this.row = row;
        this.col = col;
    }
}
/// <summary>
/// 道具类型
/// </summary>
public class Item
{
    public ItemType type;
    public ItemWork work;
    public int weight;
    public int effectSeconds;
    public float effectValue;
    public int diamond = 0;
    public int gold = 0;

    public Item() { }
    /// <summary>
    /// weight is set only by this constructor; GetSkillType uses the empty one, so its items keep
    /// weight 0.
    /// </summary>
    public Item(ItemType type, ItemWork work, int weight)
    {
        this.type = type;
        this.work = work;
        this.weight = weight;
    }
}
/// <summary>
/// 强制的星点
/// </summary>
public class ForceFillStar
{
    public StarType type;  //强制星点类型
    public int fillIndex = -1; //强制填满的星点INDEX
    public ForceFillStar(int index, StarType starType)
    {
        this.fillIndex = index;
        this.type = starType;
    }
}
/// <summary>
/// 角色属性
/// </summary>
public class FighterBaseInfo
{
    public FighterName fighterName;
    public float hp;
    public float attack2;
    public float attack1;

    public FighterBaseInfo() { }
    public FighterBaseInfo(FighterName fighterName, float hp, float attack2, float attack1)
    {
        this.fighterName = fighterName;
        this.hp = hp;
        this.attack2 = attack2;
        this.attack1 = attack1;
    }
}
/// <summary>
/// 单个积分规则
/// </summary>
public class SingleBlockScoreRule
{
    public ItemType itemType;
    public BlockerType blockerType;
    public StarColorType starColorType;
    public int score;
    public SingleBlockScoreRule()
    {
        this.itemType = ItemType.none;
        this.blockerType = BlockerType.none;
        this.starColorType = StarColorType.none;
        this.score = 0;
    }

}
//----------------代码分割线-----------------------
public class TemUserData
{


    /// <summary>
    /// Lazily created single instance that hands out fixed, hard-coded data.
    /// </summary>
    static TemUserData _instance;

    public static TemUserData instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new TemUserData();
            }
            return _instance;
        }
    }


    public List<SkillData> getAllSkillData()
    {
        List<string> skillNameList = SkillData.getSkillName();
        List<string> buffNameList = SkillData.getBuffName();

        return null;
    }
    /// <summary>
    /// 得到初始技能
    /// </summary>
    /// <returns></returns>
    public List<SkillData> getSixSkillData()
    {
        List<SkillData> list = new List<SkillData>();
        List<string> skillNameList = SkillData.getSkillName();
        List<string> skillIconList = SkillData.getIconName();
        List<string> buffNameList = SkillData.getBuffName();

        // Builds five open skills with ids 1 to 5 and a fourth argument of 100 + 100 * i, from 100
        // for i = 0 up to 500 for i = 4; the name and icon lists need at least six entries.
        for (int i = 0; i < 5; i++)
        {
            SkillData skill = new SkillData(i + 1, skillNameList[i], skillIconList[i], (100 + 100 * i), SkillItemState.open, false);
            list.Add(skill);
        }

        // The sixth, locked entry reuses id 1 with the sixth name and icon.
        SkillData lockedSkill = new SkillData(1, skillNameList[5], skillIconList[5], 20, SkillItemState.locked, true);
        list.Add(lockedSkill);


        return list;
    }

    public List<RoleData> getRoleList()
    {
        List<RoleData> list = new List<RoleData>();
        // The four roles take the first four names from RoleData.getRoleName; only the first
        // starts selected, and the rest are open.
        RoleData tempOne = new RoleData(1, RoleData.getRoleName()[0], 1, 0.2f, 0.3f, 0.5f, RoleItemState.select);
        RoleData tempTwo = new RoleData(2, RoleData.getRoleName()[1], 3, 0.6f, 0.3f, 0.7f, RoleItemState.open);
        RoleData tempThree = new RoleData(3, RoleData.getRoleName()[2], 5, 1, 0.3f, 0.4f, RoleItemState.open);
        RoleData tempFour = new RoleData(4, RoleData.getRoleName()[3], 7, 0.2f, 0.7f, 0.8f, RoleItemState.open);
        list.Add(tempOne);
        list.Add(tempTwo);
        list.Add(tempThree);
        list.Add(tempFour);

        return list;
    }


    public UserData getCurUserData()
    {
        // Creates a default user only when none exists, but sets engeryRecover to 300 on every
        // call, replacing whatever value an existing user had.
        if (Global.USER_DATA == null)
        {
            Global.USER_DATA = new UserData(1, 1, "killer", 3, 33, 3, 444, 555, 1000);
        }
        Global.USER_DATA.engeryRecover = 300;
        return Global.USER_DATA;
    }


}

public class UserData
{
    public long id;
    public int head;
    public string name;
    public int level;
    public int levelMaxExp;
    public int exp;
    public int energy;
    public int gold;
    public int diamond;
    public int integral;

    public long nextRecoverEnegryTime;


    public FighterData CURR_MY_FIGHTERDATA;

    public long servertime;

    public int engeryRecover;

    public UserData()
    {

    }
    public UserData(int id, int head, string name, int level, int exp, int energy, int gold, int diamond, int integral)
    {
        this.id = id;
        this.head = head;
        this.name = name;
        this.level = level;
        this.exp = exp;
        this.energy = energy;
        this.gold = gold;
        this.diamond = diamond;
        this.integral = integral;
    }
}

public class RoleData
{
    public int id;
    public string iconName;
    public int level;
    public float hpValue;
    public float powerValue;
    public float attackValue;
    public RoleItemState state;

    public RoleData()
    {

    }
    public RoleData(int id, string iconName, int level, float hpValue, float powerValue, float attackValue, RoleItemState state)
    {
        this.id = id;
        this.iconName = iconName;
        this.level = level;
        this.hpValue = hpValue;
        this.powerValue = powerValue;
        this.attackValue = attackValue;
        this.state = state;
    }
    public static List<string> getRoleName()
    {
        // Fixed list of seven names whose order gives their index; getRoleList reads indexes 0 to
        // 3.
        List<string> list = new List<string>();
        list.Add("01.ryu");
        list.Add("02.chunli");
        list.Add("03.ken");
        list.Add("04.sakura");
        list.Add("05.morrigan");
        list.Add("06.felicia");
        list.Add("07.leilei");

        return list;
    }
}

public class VitoryData
{
    public bool isLastLevel;

    public int curLevel;

    //-----暂时添加的字段
    public bool isSuccess;
    public int getScore;



    public int curStar;
    public int recordStar;

    public int curGrade;
    public float curProgress;

    public int addGold;
    //--------------


    public VitoryData(bool isSuccess, int score)
    {
        // This short form sets only the outcome and score; every other field keeps its default.
        this.isSuccess = isSuccess;
        this.getScore = score;
    }




    public VitoryData(bool isSuccess, int getScore, bool isLastlevel, int curLevel, int curStar, int recordStar, int curGrade, float curProgress, int addGold)
    {
        this.isSuccess = isSuccess;
        this.getScore = getScore;
        this.isLastLevel = isLastlevel;
        this.curLevel = curLevel;
        this.curStar = curStar;
        this.recordStar = recordStar;
        this.curGrade = curGrade;
        this.curProgress = curProgress;
        this.addGold = addGold;
    }

}

public class PVPResultData
{
    public bool isSuccess;
    public PlayerData[] playerDatas;

    public  PVPResultData(bool isSuccess, PlayerData [] playerDatas)
    {
        this.isSuccess = isSuccess;
        // Keeps the caller's array itself, so later changes to it show here.
        this.playerDatas = playerDatas;
    }

}

public class PlayerData
{
    public int headId = 0;
    public string name = string.Empty;
    public int score = 0;

    public PlayerData(int headId, int score, string name)
    {
        this.headId = headId;
        this.score = score;
        this.name = name;
    }
}
//------------------代码分割线-----------------------
public class XmlSysConfig
{
    /// <summary>
    /// Each static cache below is loaded on first read; since the cache is checked for null, a load
    /// that throws or returns null is retried on the next read.
    /// </summary>
    static List<SkillExplain> skillExplainList;

    public static List<SkillExplain> SkillExplainList
    {
        get
        {
            if (skillExplainList == null)
            {

                skillExplainList = GetXmlListByName<List<SkillExplain>>("SkillExplain");
            }
            return skillExplainList;
        }
    }
    static List<Tips> tipsList;

    public static List<Tips> TipsList
    {
        get
        {
            if (tipsList == null)
            {
                tipsList = GetXmlListByName<List<Tips>>("Tips");
            }
            return tipsList;
        }
    }


    static List<TaskInfo> taskInfoList;

    public static List<TaskInfo> TaskInfoList
    {
        get
        {
            if (taskInfoList == null)
            {
                taskInfoList = GetXmlListByName<List<TaskInfo>>("TaskInfo");
            }
            return taskInfoList;
        }
    }


    static PVPData tempPvpData;

    public static PVPData TempPvpData
    {
        get
        {
            if (tempPvpData == null)
            {

                tempPvpData = XmlUtils.LoadByStreamingAssetsPath<PVPData>("tempPvpData");
            }
            return tempPvpData;
        }
    }

    static SectionData tempPveDate;
    public static SectionData TempPveDate
    {
        get
        {
            if (tempPveDate == null)
            {

                tempPveDate = XmlUtils.LoadByStreamingAssetsPath<SectionData>("tempPveDate");
            }
            return tempPveDate;
        }
    }

    static List<DiaLogModel> diaLogModel;
    public static List<DiaLogModel> DiaLogModel
    {
        get
        {
            if (diaLogModel == null)
            {
                diaLogModel = GetXmlListByName<List<DiaLogModel>>("DiaLogModel");
            }
            return diaLogModel;
        }
    }

    static SysConfig sysConfig ;
    public static SysConfig SysConfig
    {
        get {
            if (sysConfig == null)
            {
                sysConfig = XmlUtils.AESLoad<SysConfig>("SysConfig");
            }
            return sysConfig;
        }
    }

    static List<RoleInfoModel> roleInfoModel;
    public static List<RoleInfoModel> RoleInfoModel
    {
        get
        {
            if (roleInfoModel == null)
            {
                roleInfoModel = GetXmlListByName<List<RoleInfoModel>>("RoleInfoModel");
            }
            return roleInfoModel;
        }
    }
    public  static T GetXmlListByName<T>(string xmlName)
    {
        try
        {
            // Deserializes from the bytes stored under xmlName in Loading.dicXmlByte, so that
            // entry must be filled first. A missing name throws KeyNotFoundException, and any
            // error propagates to the caller.
            System.Xml.Serialization.XmlSerializer xs = new System.Xml.Serialization.XmlSerializer(typeof(T));
            using (System.IO.MemoryStream stream = new System.IO.MemoryStream(Loading.dicXmlByte[xmlName]))
            {
                return (T)xs.Deserialize(stream);  //从流中反序列化对象  
            }
        }
        catch (Exception e)
        {
            throw e;
        }
    }

}
