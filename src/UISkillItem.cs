/*
 * Builds display objects for skills. getItemByID joins a skill's config entry with its explanation
 * text and picks PvE or PvP prices, and the list helpers map ids in order. getModelByCode maps a
 * skill code or code range to a fixed name, icon code and description, returned as a plain
 * UISkillItemModel record.
 */
using UnityEngine;
using System.Collections.Generic;

/*
 * 技能实例
 * */
public class UISkillItem {
    //持有那个技能实例
    public SkillConst skill;
    //当前的状态
    public SkillItemState state;
    //图标信息
    public string IconName;
    //名字信息
    public string Name;
    //类型信息
    public SkillMoneyType moneyType;
    /// <summary>
    /// Records which price set the gold and diamond fields hold.
    /// </summary>
    public SkillPriceType priceType;
    //钱信息
    public int gold;
    public int diamond;
    //描述信息
    public string Desc;

    //通过ID获取一个技能对象
    public static UISkillItem getItemByID(int id,bool isPve)
    {
        // -1 marks an empty slot and gives null instead of an item.
        if (id == -1) return null;
        UISkillItem result = new UISkillItem();
        // The whole config is scanned, so when ids repeat the last match wins. An id with no match
        // keeps skill null and both prices at 0.
        foreach (SkillConst s in Global.SYS_CONFIG.skillConfig)
        {
            if (s.id == id)
            {
                result.skill = s;
                if (isPve)
                {
                    result.gold = s.gold;
                    result.diamond = s.diamond;
                    result.priceType = SkillPriceType.pve;
                }
                else
                {
                    result.gold = s.goldPvp;
                    result.diamond = s.diamondPvp;
                    result.priceType = SkillPriceType.pvp;
                }
                
            }
        }
        // Every new item starts in the open state.
        result.state = SkillItemState.open;
        // Name, icon and description come from SkillExplainList, where the last match also wins;
        // they stay null if the id is absent.
        foreach (SkillExplain e in SkillExplain.SkillExplainList)
        {
            if (id==e.id)
            {
                result.Name = e.name;
                result.IconName = e.resName;
                result.Desc = e.explain;
            }
        }
        return result;
    }

    //通过ID获取技能对象(集合版)
    public static List<UISkillItem> getItemsByIDs(List<int> list)
    {
        List<UISkillItem> result=new List<UISkillItem>();
        
        // Gives one entry per id in input order with PvE prices, keeping null for -1, so the
        // indexes line up with the id list.
        foreach (int i in list)
        {
            result.Add(getItemByID(i,true));
        }
        return result;
    }

    public static List<UISkillItem> getItemsByIDsForPvP(List<int> list)
    {
        List<UISkillItem> result = new List<UISkillItem>();

        foreach (int i in list)
        {
            // Same as getItemsByIDs, but with PvP prices.
            result.Add(getItemByID(i, false));
        }
        return result;
    }

    public static UISkillItemModel getModelByCode(int i)
    {
        // Ranges are checked in rising order, and the icon code is "skill_" plus what
        // SectionData.SwitchItemType returns for the code. Example: 6005 falls in 6004 to 6006 and
        // gets the 鸡腿 entry.
        if (i >= 6001 && i <= 6003)//狼牙棒攻击
            return new UISkillItemModel() { name = "狼牙棒", code = "skill_" + SectionData.SwitchItemType(i) , desc = "直接攻击"};
        if (i >= 6004 && i <= 6006)//加血
            return new UISkillItemModel() { name = "鸡腿", code = "skill_" + SectionData.SwitchItemType(i), desc = "加血" };
        if (i >= 6007 && i <= 6009)//加气
            return new UISkillItemModel() { name = "闪电", code = "skill_" + SectionData.SwitchItemType(i) , desc="加气"};
        if (i >= 6010 && i <= 6012)//减对手气降低对手攻击力
            return new UISkillItemModel() { name = "磁铁", code = "skill_" + SectionData.SwitchItemType(i) , desc="减少对手气,降低对手攻击力"};
        if (i >= 6013 && i <= 6015)//对手N回合内持续掉血
            return new UISkillItemModel() { name = "毒药", code = "skill_" + SectionData.SwitchItemType(i), desc="对手N回合内持续掉血"};
        if (i >= 6016 && i <= 6018)//对手n回合轮空，不攻击
            return new UISkillItemModel() { name = "拳击手套", code = "skill_" + SectionData.SwitchItemType(i) , desc="对手N回合轮空,不攻击"};
        //6019未定义
        if (i >= 6022 && i <= 6024)//限步数--增个固定步数
            return new UISkillItemModel() { name = "增加步数", code = "skill_" + SectionData.SwitchItemType(i), desc = "步数上增加限加" };
        //6025,6026,6027为定义
        if (i >= 6028 && i <= 6030)//限时--增个闹钟
            return new UISkillItemModel() { name = "闹钟", code = "skill_" + SectionData.SwitchItemType(i) , desc="通关时间上限增加"};
        //6031,6032,6033为定义
        if (i >= 6034 && i <= 6036)//积分加倍
            return new UISkillItemModel() { name = "积分加倍", code = "skill_" + SectionData.SwitchItemType(i) , desc="本关消除的积分加倍"};
        // From 6037 to 6045 each code has its own entry instead of a range.
        if (i == 6037)//水平炸弹
            return new UISkillItemModel() { name = "水平炸弹", code = "skill_" + SectionData.SwitchItemType(i) , desc="水平消除全行"};
        if (i == 6038)//垂直炸弹
            return new UISkillItemModel() { name = "垂直炸弹", code = "skill_" + SectionData.SwitchItemType(i) , desc="垂直消除全列"};
        if (i == 6039)//交叉炸弹
            return new UISkillItemModel() { name = "十字炸弹", code = "skill_" + SectionData.SwitchItemType(i) , desc="水平+垂直"};
        if (i == 6040)//统一类型（颜色）bomb
            return new UISkillItemModel() { name = "同色炸弹", code = "skill_" + SectionData.SwitchItemType(i) , desc="同色消除"};
        if (i == 6041)//九宫格消除bomb
            return new UISkillItemModel() { name = "九宫炸弹", code = "skill_" + SectionData.SwitchItemType(i) , desc="九宫消除"};
        if (i == 6042)//核弹炸bomb弹,大爆炸类型
            return new UISkillItemModel() { name = "核弹炸弹", code = "skill_" + SectionData.SwitchItemType(i) , desc="触发爆炸,固定位置X个方块消除"};
        if (i == 6043)//遥控炸弹
            return new UISkillItemModel() { name = "遥控炸弹", code = "skill_" + SectionData.SwitchItemType(i) , desc="手控区域"};
        if (i == 6044)//油漆刷子
            return new UISkillItemModel() { name = "油漆刷子", code = "skill_" + SectionData.SwitchItemType(i) , desc="全局同色随机变成另一种颜色"};
        if (i == 6045)//完美开局
            return new UISkillItemModel() { name = "完美开局", code = "skill_" + SectionData.SwitchItemType(i) , desc="开局颜色变成2种,呈交叉状态"};

        // Codes that match nothing, such as those below 6001, above 6045 or in the gaps 6019 to
        // 6021, 6025 to 6027 and 6031 to 6033, are logged and get the model for 6001. The
        // recursion ends because 6001 matches the first range.
        Debug.Log("没有找到技能 默认技能6001");
        return getModelByCode(6001);
    }
}

//技能模式指令
public class UISkillItemModel
{
    public int id;//技能id 对应数据库内容
    public string name;//技能名称
    public string code;//图片名称
    public string desc;//技能描述
    public static void Save()
    {

    }

    public static void Load()
    {

    }
}
