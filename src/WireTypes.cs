using System.Collections.Generic;
using ConsoleApplication1;

/// <summary>
/// Wire types in the same form as UtilClass.cs: each Complex reads its fields in the order the server
/// writes them.
/// </summary>
public class TinyAccount : Complex
{
    public long id;
    public string token;
    public TinyAccount()
    {

    }
    public override void Read(ReceiveMsg rm)
    {
        id = rm.ReceiveLong();
        token = rm.ReceiveString();
    }
}
/// <summary>
/// One ranked match of the player: upon is whether the player challenged, rank the rank after it,
/// createTime milliseconds since the epoch.
/// </summary>
public class TinyPvpLog : Complex
{
    public bool upon;
    public int rank;
    public string oppName;
    public int oppHead;
    public long createTime;
    public TinyPvpLog()
    {

    }
    public override void Read(ReceiveMsg rm)
    {
        upon = rm.ReceiveBool();
        rank = rm.ReceiveInt();
        oppName = rm.ReceiveString();
        oppHead = rm.ReceiveInt();
        createTime = rm.ReceiveLong();
    }
}
/// <summary>
/// The config copy of a section (door) on the map: doorPos is its one-based place on the floor,
/// type is a bit set.
/// </summary>
public class TinySectionDefine : Complex
{
    public int chapterId;
    public int sectionId;
    public int doorType;
    public int doorPos;
    public int floor;
    public int type;
    public TinySectionDefine()
    {

    }
    public override void Read(ReceiveMsg rm)
    {
        chapterId = rm.ReceiveInt();
        sectionId = rm.ReceiveInt();
        doorType = rm.ReceiveInt();
        doorPos = rm.ReceiveInt();
        floor = rm.ReceiveInt();
        type = rm.ReceiveInt();
    }
}
/// <summary>
/// One task: its define id, progress now of goal, gold reward and status.
/// </summary>
public class SingleMission : Complex
{
    public int defineId;
    public int now;
    public int goal;
    public int gold;
    public int status;
    public SingleMission()
    {

    }
    public override void Read(ReceiveMsg rm)
    {
        defineId = rm.ReceiveInt();
        now = rm.ReceiveInt();
        goal = rm.ReceiveInt();
        gold = rm.ReceiveInt();
        status = rm.ReceiveInt();
    }
}
public class SkillInfo : Complex
{
    public int skillId;
    public int level;
    public SkillInfo()
    {

    }
    public override void Read(ReceiveMsg rm)
    {
        skillId = rm.ReceiveInt();
        level = rm.ReceiveInt();
    }
}
/// <summary>
/// effectValue travels as a string, as float values do.
/// </summary>
public class SkillEffect : Complex
{
    public int effectRound;
    public string effectValue;
    public SkillEffect()
    {

    }
    public override void Read(ReceiveMsg rm)
    {
        effectRound = rm.ReceiveInt();
        effectValue = rm.ReceiveString();
    }
}
public class SkillBuff : Complex
{
    public string buffValue;
    public SkillBuff()
    {

    }
    public override void Read(ReceiveMsg rm)
    {
        buffValue = rm.ReceiveString();
    }
}
/// <summary>
/// A skill's config: prices for PVE and PVP, and either an effect or a buff (the other is null).
/// </summary>
public class SkillConst : Complex
{
    public int id;
    public int activeType;
    public int gold;
    public int diamond;
    public int goldPvp;
    public int diamondPvp;
    public SkillEffect skillEffect;
    public SkillBuff skillBuff;
    public SkillConst()
    {

    }
    public override void Read(ReceiveMsg rm)
    {
        id = rm.ReceiveInt();
        activeType = rm.ReceiveInt();
        gold = rm.ReceiveInt();
        diamond = rm.ReceiveInt();
        goldPvp = rm.ReceiveInt();
        diamondPvp = rm.ReceiveInt();
        skillEffect = (SkillEffect)rm.ReceiveObj(typeof(SkillEffect));
        skillBuff = (SkillBuff)rm.ReceiveObj(typeof(SkillBuff));
    }
}
/// <summary>
/// A head picture the player can choose; type is its tab (0 free, 1 cool, 2 the third tab).
/// </summary>
public class UserHead : Complex
{
    public int id;
    public int type;
    public UserHead()
    {

    }
    public override void Read(ReceiveMsg rm)
    {
        id = rm.ReceiveInt();
        type = rm.ReceiveInt();
    }
}
/// <summary>
/// One part of the system config (index is its slot in the version list, ver its version); the
/// client merges the parts it receives and keeps the whole in its AES cache (XmlUtils).
/// </summary>
public class SysConfig : Complex
{
    public string ver;
    public int index;
    public int maxChapter;
    public string sectionDefineVersion;
    public List<TinySectionDefine> tinySection;
    public List<UserHead> userHeads;
    public List<FighterInfo> fighterInfos;
    public List<FighterConst> allFighters;
    public List<SkillConst> skillConfig;
    public List<float> blockScore;
    public List<float> blockDamage;
    public List<BlockSingle> blockSingle;
    public SysConfig()
    {

    }
    public override void Read(ReceiveMsg rm)
    {
        ver = rm.ReceiveString();
        index = rm.ReceiveInt();
        maxChapter = rm.ReceiveInt();
        sectionDefineVersion = rm.ReceiveString();
        tinySection = (System.Collections.Generic.List<TinySectionDefine>)rm.ReceiveList(typeof(TinySectionDefine));
        userHeads = (System.Collections.Generic.List<UserHead>)rm.ReceiveList(typeof(UserHead));
        fighterInfos = (System.Collections.Generic.List<FighterInfo>)rm.ReceiveList(typeof(FighterInfo));
        allFighters = (System.Collections.Generic.List<FighterConst>)rm.ReceiveList(typeof(FighterConst));
        skillConfig = (System.Collections.Generic.List<SkillConst>)rm.ReceiveList(typeof(SkillConst));
        blockScore = (System.Collections.Generic.List<float>)rm.ReceiveList(typeof(float));
        blockDamage = (System.Collections.Generic.List<float>)rm.ReceiveList(typeof(float));
        blockSingle = (System.Collections.Generic.List<BlockSingle>)rm.ReceiveList(typeof(BlockSingle));
    }
}
