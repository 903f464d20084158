/*
 * Defines the records exchanged with the server, each a Complex whose Read pulls fields from a
 * ReceiveMsg and whose Write pushes them into a Message in the same order. The wire carries no
 * field names, so the order of calls in Read and Write is the format itself. Adding, dropping or
 * reordering a field in one method without the other, or without the peer doing the same, shifts
 * every later value. Nested records and lists are read through ReceiveObj and ReceiveList with
 * their element type and written with one msg.Send each. Several classes have empty Read and
 * Write, so they add nothing to a message.
 */
using System.Collections.Generic;
using ConsoleApplication1;

/// <summary>
/// Four ints with no nested data, so Read is a fixed run of four ReceiveInt calls. Write sends them
/// in the same order.
/// </summary>
public class Ach : Complex
{
    public int achId;
    public int goal;
    public int now;
    public int status;
    public Ach()
    {

    }
    public override void Read(ReceiveMsg rm)
    {
        achId = rm.ReceiveInt();
        goal = rm.ReceiveInt();
        now = rm.ReceiveInt();
        status = rm.ReceiveInt();
    }
    public override void Write(Message msg)
    {
        msg.Send(achId);
        msg.Send(goal);
        msg.Send(now);
        msg.Send(status);
    }
}
/// <summary>
/// The goods list sits between gold and afterLevel. The six ints after it are read only once
/// ReceiveList has consumed every Pack in that list.
/// </summary>
public class BattleAward : Complex
{
    public int exp;
    public int gold;
    public List<Pack> goods;
    public int afterLevel;
    public int afterExp;
    public int afterMaxChapter;
    public int afterMaxSection;
    public int afterMaxFloor;
    public int star;
    public BattleAward()
    {

    }
    public override void Read(ReceiveMsg rm)
    {
        exp = rm.ReceiveInt();
        gold = rm.ReceiveInt();
        // The cast holds only if ReceiveList returns a List<Pack> for typeof(Pack); any other
        // runtime type makes it throw InvalidCastException.
        goods = (System.Collections.Generic.List<Pack>)rm.ReceiveList(typeof(Pack));
        afterLevel = rm.ReceiveInt();
        afterExp = rm.ReceiveInt();
        afterMaxChapter = rm.ReceiveInt();
        afterMaxSection = rm.ReceiveInt();
        afterMaxFloor = rm.ReceiveInt();
        star = rm.ReceiveInt();
    }
    public override void Write(Message msg)
    {
        msg.Send(exp);
        msg.Send(gold);
        // The whole list goes to one Send call, the counterpart of the single ReceiveList in Read.
        msg.Send(goods);
        msg.Send(afterLevel);
        msg.Send(afterExp);
        msg.Send(afterMaxChapter);
        msg.Send(afterMaxSection);
        msg.Send(afterMaxFloor);
        msg.Send(star);
    }
}
/// <summary>
/// Two ints, id then score, in the same order in Read and Write.
/// </summary>
public class BlockSingle : Complex
{
    public int id;
    public int score;
    public BlockSingle()
    {

    }
    public override void Read(ReceiveMsg rm)
    {
        id = rm.ReceiveInt();
        score = rm.ReceiveInt();
    }
    public override void Write(Message msg)
    {
        msg.Send(id);
        msg.Send(score);
    }
}
/// <summary>
/// Buff records arrive as the elements of PlayerExtra.buffs.
/// </summary>
public class Buff : Complex
{
    public int buffId;
    public long endTime;
    public int level;
    public Buff()
    {

    }
    public override void Read(ReceiveMsg rm)
    {
        buffId = rm.ReceiveInt();
        // endTime is taken with ReceiveLong between two ReceiveInt calls, so the peer must write a
        // long in that slot. An int there would leave level reading from the wrong place.
        endTime = rm.ReceiveLong();
        level = rm.ReceiveInt();
    }
    public override void Write(Message msg)
    {
        msg.Send(buffId);
        msg.Send(endTime);
        msg.Send(level);
    }
}
/// <summary>
/// A chapter id followed by a list of SectionInfo. Inside that list, each element contributes its
/// sectionId and then its star.
/// </summary>
public class ChapterInfo : Complex
{
    public int chapterId;
    public List<SectionInfo> sections;
    public ChapterInfo()
    {

    }
    public override void Read(ReceiveMsg rm)
    {
        chapterId = rm.ReceiveInt();
        sections = (System.Collections.Generic.List<SectionInfo>)rm.ReceiveList(typeof(SectionInfo));
    }
    public override void Write(Message msg)
    {
        msg.Send(chapterId);
        msg.Send(sections);
    }
}
/// <summary>
/// Read and Write are empty, so this record takes no bytes from a ReceiveMsg and adds none to a
/// Message. Giving it a field means filling both methods in matching order.
/// </summary>
public class ExceptionEntity : Complex
{
    public ExceptionEntity()
    {

    }
    public override void Read(ReceiveMsg rm)
    {
    }
    public override void Write(Message msg)
    {
    }
}
/// <summary>
/// The element type of ForceLayout.exitPosList. Row comes before column, the same order as the
/// first two fields of SingleGrid.
/// </summary>
public class ExitPos : Complex
{
    public int row;
    public int column;
    public ExitPos()
    {

    }
    public override void Read(ReceiveMsg rm)
    {
        row = rm.ReceiveInt();
        column = rm.ReceiveInt();
    }
    public override void Write(Message msg)
    {
        msg.Send(row);
        msg.Send(column);
    }
}
/// <summary>
/// Read order is fighterId, columns, rows, specId, gold, diamond; columns comes before rows.
/// </summary>
public class FighterConst : Complex
{
    public int fighterId;
    public int columns;
    public int rows;
    public int specId;
    public int gold;
    public int diamond;
    public FighterConst()
    {

    }
    /// <summary>
    /// Six ints and nothing nested, so every FighterConst takes the same fixed run of reads.
    /// </summary>
    public override void Read(ReceiveMsg rm)
    {
        fighterId = rm.ReceiveInt();
        columns = rm.ReceiveInt();
        rows = rm.ReceiveInt();
        specId = rm.ReceiveInt();
        gold = rm.ReceiveInt();
        diamond = rm.ReceiveInt();
    }
    public override void Write(Message msg)
    {
        msg.Send(fighterId);
        msg.Send(columns);
        msg.Send(rows);
        msg.Send(specId);
        msg.Send(gold);
        msg.Send(diamond);
    }
}
/// <summary>
/// Thirteen ints in a fixed order. Inserting a field in the middle would move att2, fighterDEF and
/// the three skill values into the wrong slots.
/// </summary>
public class FighterInfo : Complex
{
    public int fighterId;
    public int attack;
    public int fighterLevel;
    public int hp;
    public int exp;
    public int levelMaxExp;
    public int score;
    public int levelScore;
    public int att2;
    public int fighterDEF;
    public int normalSkill;
    public int criticalSkill;
    public int suckSkill;
    public FighterInfo()
    {

    }
    public override void Read(ReceiveMsg rm)
    {
        fighterId = rm.ReceiveInt();
        attack = rm.ReceiveInt();
        fighterLevel = rm.ReceiveInt();
        hp = rm.ReceiveInt();
        exp = rm.ReceiveInt();
        levelMaxExp = rm.ReceiveInt();
        score = rm.ReceiveInt();
        levelScore = rm.ReceiveInt();
        att2 = rm.ReceiveInt();
        fighterDEF = rm.ReceiveInt();
        normalSkill = rm.ReceiveInt();
        criticalSkill = rm.ReceiveInt();
        suckSkill = rm.ReceiveInt();
    }
    public override void Write(Message msg)
    {
        msg.Send(fighterId);
        msg.Send(attack);
        msg.Send(fighterLevel);
        msg.Send(hp);
        msg.Send(exp);
        msg.Send(levelMaxExp);
        msg.Send(score);
        msg.Send(levelScore);
        msg.Send(att2);
        msg.Send(fighterDEF);
        msg.Send(normalSkill);
        msg.Send(criticalSkill);
        msg.Send(suckSkill);
    }
}
/// <summary>
/// An int type followed by an int list. SectionDefine reads one of these through ReceiveObj, right
/// after its NpcFighter.
/// </summary>
public class FillingStrategy : Complex
{
    public int type;
    public List<int> index;
    public FillingStrategy()
    {

    }
    public override void Read(ReceiveMsg rm)
    {
        type = rm.ReceiveInt();
        // The cast requires ReceiveList(typeof(int)) to hand back a List<int>, not a list of boxed
        // objects.
        index = (System.Collections.Generic.List<int>)rm.ReceiveList(typeof(int));
    }
    public override void Write(Message msg)
    {
        msg.Send(type);
        msg.Send(index);
    }
}
/// <summary>
/// Two lists back to back: all SingleGrid entries, then all ExitPos entries. The second list starts
/// exactly where ReceiveList stopped reading the first.
/// </summary>
public class ForceLayout : Complex
{
    public List<SingleGrid> gridList;
    public List<ExitPos> exitPosList;
    public ForceLayout()
    {

    }
    public override void Read(ReceiveMsg rm)
    {
        gridList = (System.Collections.Generic.List<SingleGrid>)rm.ReceiveList(typeof(SingleGrid));
        exitPosList = (System.Collections.Generic.List<ExitPos>)rm.ReceiveList(typeof(ExitPos));
    }
    public override void Write(Message msg)
    {
        msg.Send(gridList);
        msg.Send(exitPosList);
    }
}
/// <summary>
/// The award list is read first, before the id, so a mail's MailAward records come ahead of its
/// scalar fields.
/// </summary>
public class Mail : Complex
{
    public const int TYPE_SYS = 0;
    public const int TYPE_PVP = 10;
    public List<MailAward> awardlist;
    public long id;
    public string title;
    public string content;
    public int mailType;
    public int isRead;
    public int isReceive;
    public long sendTime;
    public string senderName;
    public Mail()
    {

    }
    public override void Read(ReceiveMsg rm)
    {
        awardlist = (System.Collections.Generic.List<MailAward>)rm.ReceiveList(typeof(MailAward));
        // id and sendTime are the only longs here. The other scalars go through ReceiveInt or
        // ReceiveString.
        id = rm.ReceiveLong();
        title = rm.ReceiveString();
        content = rm.ReceiveString();
        mailType = rm.ReceiveInt();
        isRead = rm.ReceiveInt();
        isReceive = rm.ReceiveInt();
        sendTime = rm.ReceiveLong();
        senderName = rm.ReceiveString();
    }
    public override void Write(Message msg)
    {
        msg.Send(awardlist);
        msg.Send(id);
        msg.Send(title);
        msg.Send(content);
        msg.Send(mailType);
        msg.Send(isRead);
        msg.Send(isReceive);
        msg.Send(sendTime);
        msg.Send(senderName);
    }
}
/// <summary>
/// Three ints, the element type of Mail.awardlist.
/// </summary>
public class MailAward : Complex
{
    public const int MAIL_TYPE_ITEM = 0;
    public const int MAIL_TYPE_DIAMOND = 2;
    public const int MAIL_TYPE_GOLD = 3;
    public int type;
    public int itemId;
    public int num;
    public MailAward()
    {

    }
    public override void Read(ReceiveMsg rm)
    {
        type = rm.ReceiveInt();
        itemId = rm.ReceiveInt();
        num = rm.ReceiveInt();
    }
    public override void Write(Message msg)
    {
        msg.Send(type);
        msg.Send(itemId);
        msg.Send(num);
    }
}
/// <summary>
/// Two strings sit among six ints: name second and giftContent last. Mall records arrive as the
/// elements of PlayerExtra.mallSellInfo.
/// </summary>
public class Mall : Complex
{
    public const int COST_TYPE_RMB = 1;
    public const int COST_TYPE_DIAMOND = 2;
    public const int COST_TYPE_GOLD = 3;
    public const int BUY_TYPE_ITEM = 0;
    public const int BUY_TYPE_DIAMOND = 2;
    public const int BUY_TYPE_GOLD = 3;
    public const int BUY_TYPE_ENERGY = 4;
    public const int BUY_TYPE_SERVICE = 5;
    public const int BUY_TYPE_GIFT = 6;
    public int mallId;
    public string name;
    public int cost;
    public int costType;
    public int buyType;
    public int goodsId;
    public int num;
    public string giftContent;
    public Mall()
    {

    }
    public override void Read(ReceiveMsg rm)
    {
        mallId = rm.ReceiveInt();
        // name is read as a string right after the int mallId, so the reader must consume exactly
        // that string before cost is taken.
        name = rm.ReceiveString();
        cost = rm.ReceiveInt();
        costType = rm.ReceiveInt();
        buyType = rm.ReceiveInt();
        goodsId = rm.ReceiveInt();
        num = rm.ReceiveInt();
        giftContent = rm.ReceiveString();
    }
    public override void Write(Message msg)
    {
        msg.Send(mallId);
        msg.Send(name);
        msg.Send(cost);
        msg.Send(costType);
        msg.Send(buyType);
        msg.Send(goodsId);
        msg.Send(num);
        msg.Send(giftContent);
    }
}
/// <summary>
/// A bonus int followed by a list read with ReceiveList(typeof(SingleMission)). Each element's
/// layout comes from that type's own Read.
/// </summary>
public class Mission : Complex
{
    public int bonus;
    public List<SingleMission> missionList;
    public Mission()
    {

    }
    public override void Read(ReceiveMsg rm)
    {
        bonus = rm.ReceiveInt();
        missionList = (System.Collections.Generic.List<SingleMission>)rm.ReceiveList(typeof(SingleMission));
    }
    public override void Write(Message msg)
    {
        msg.Send(bonus);
        msg.Send(missionList);
    }
}
/// <summary>
/// Four ints and nothing nested, so the record's layout is fixed.
/// </summary>
public class MyInfo : Complex
{
    public int maxChapter;
    public int maxSection;
    public int maxConWin;
    public int pvpRank;
    public MyInfo()
    {

    }
    public override void Read(ReceiveMsg rm)
    {
        maxChapter = rm.ReceiveInt();
        maxSection = rm.ReceiveInt();
        maxConWin = rm.ReceiveInt();
        pvpRank = rm.ReceiveInt();
    }
    public override void Write(Message msg)
    {
        msg.Send(maxChapter);
        msg.Send(maxSection);
        msg.Send(maxConWin);
        msg.Send(pvpRank);
    }
}
/// <summary>
/// Two strings come first after noticeId, then two longs and two ints. Each string must be consumed
/// in full before startTime is read with ReceiveLong.
/// </summary>
public class Notice : Complex
{
    public int noticeId;
    public string title;
    public string body;
    public long startTime;
    public long endTime;
    public int delaySecond;
    public int xtype;
    public Notice()
    {

    }
    public override void Read(ReceiveMsg rm)
    {
        noticeId = rm.ReceiveInt();
        title = rm.ReceiveString();
        body = rm.ReceiveString();
        // startTime and endTime both use ReceiveLong, so the peer must write them as longs and not
        // as ints.
        startTime = rm.ReceiveLong();
        endTime = rm.ReceiveLong();
        delaySecond = rm.ReceiveInt();
        xtype = rm.ReceiveInt();
    }
    public override void Write(Message msg)
    {
        msg.Send(noticeId);
        msg.Send(title);
        msg.Send(body);
        msg.Send(startTime);
        msg.Send(endTime);
        msg.Send(delaySecond);
        msg.Send(xtype);
    }
}
/// <summary>
/// Empty Read and Write: a Notify adds nothing to a message and reads nothing from one.
/// </summary>
public class Notify : Complex
{
    public Notify()
    {

    }
    public override void Read(ReceiveMsg rm)
    {
    }
    public override void Write(Message msg)
    {
    }
}
/// <summary>
/// Four ints. SectionDefine reads one of these through ReceiveObj, between step and
/// fillingStrategy.
/// </summary>
public class NpcFighter : Complex
{
    public int fighterId;
    public int att1;
    public int att2;
    public int hp;
    public NpcFighter()
    {

    }
    public override void Read(ReceiveMsg rm)
    {
        fighterId = rm.ReceiveInt();
        att1 = rm.ReceiveInt();
        att2 = rm.ReceiveInt();
        hp = rm.ReceiveInt();
    }
    public override void Write(Message msg)
    {
        msg.Send(fighterId);
        msg.Send(att1);
        msg.Send(att2);
        msg.Send(hp);
    }
}
/// <summary>
/// A bool is read first, then two ints and an int list. ReceiveBool and Send with a bool must agree
/// on how a bool is laid out, or fighterId is read from the wrong place.
/// </summary>
public class OppFighter : Complex
{
    public bool canFight;
    public int fighterId;
    public int level;
    public List<int> skills;
    public OppFighter()
    {

    }
    public override void Read(ReceiveMsg rm)
    {
        canFight = rm.ReceiveBool();
        fighterId = rm.ReceiveInt();
        level = rm.ReceiveInt();
        skills = (System.Collections.Generic.List<int>)rm.ReceiveList(typeof(int));
    }
    public override void Write(Message msg)
    {
        msg.Send(canFight);
        msg.Send(fighterId);
        msg.Send(level);
        msg.Send(skills);
    }
}
/// <summary>
/// playerId is a long and name a string, ahead of three ints.
/// </summary>
public class OppPlayer : Complex
{
    public long playerId;
    public string name;
    public int head;
    public int rank;
    public int gold;
    public OppPlayer()
    {

    }
    public override void Read(ReceiveMsg rm)
    {
        playerId = rm.ReceiveLong();
        name = rm.ReceiveString();
        head = rm.ReceiveInt();
        rank = rm.ReceiveInt();
        gold = rm.ReceiveInt();
    }
    public override void Write(Message msg)
    {
        msg.Send(playerId);
        msg.Send(name);
        msg.Send(head);
        msg.Send(rank);
        msg.Send(gold);
    }
}
/// <summary>
/// orderId is a long at the front, followed by three strings with the int sendType between token
/// and address.
/// </summary>
public class OrderInfo : Complex
{
    public const int SEND_TYPE_SMS = 1;
    public long orderId;
    public string token;
    public int sendType;
    public string address;
    public string content;
    public OrderInfo()
    {

    }
    public override void Read(ReceiveMsg rm)
    {
        orderId = rm.ReceiveLong();
        token = rm.ReceiveString();
        sendType = rm.ReceiveInt();
        address = rm.ReceiveString();
        content = rm.ReceiveString();
    }
    public override void Write(Message msg)
    {
        msg.Send(orderId);
        msg.Send(token);
        msg.Send(sendType);
        msg.Send(address);
        msg.Send(content);
    }
}
/// <summary>
/// Two bools come after the four ints, then the two scores.
/// </summary>
public class PVPBattleAward : Complex
{
    public int exp;
    public int gold;
    public int rank;
    public int level;
    public bool isWin;
    public bool isFirst;
    public int selfScore;
    public int enemyScore;
    public PVPBattleAward()
    {

    }
    /// <summary>
    /// isWin and isFirst use ReceiveBool. Every other field here uses ReceiveInt.
    /// </summary>
    public override void Read(ReceiveMsg rm)
    {
        exp = rm.ReceiveInt();
        gold = rm.ReceiveInt();
        rank = rm.ReceiveInt();
        level = rm.ReceiveInt();
        isWin = rm.ReceiveBool();
        isFirst = rm.ReceiveBool();
        selfScore = rm.ReceiveInt();
        enemyScore = rm.ReceiveInt();
    }
    public override void Write(Message msg)
    {
        msg.Send(exp);
        msg.Send(gold);
        msg.Send(rank);
        msg.Send(level);
        msg.Send(isWin);
        msg.Send(isFirst);
        msg.Send(selfScore);
        msg.Send(enemyScore);
    }
}
/// <summary>
/// The element type of BattleAward.goods and PlayerExtra.packList. packId is a long at the front,
/// followed by six ints.
/// </summary>
public class Pack : Complex
{
    public long packId;
    public int packOrder;
    public int goodsId;
    public int goodsCount;
    public int goodsType;
    public int level;
    public int status;
    public Pack()
    {

    }
    public override void Read(ReceiveMsg rm)
    {
        packId = rm.ReceiveLong();
        packOrder = rm.ReceiveInt();
        goodsId = rm.ReceiveInt();
        goodsCount = rm.ReceiveInt();
        goodsType = rm.ReceiveInt();
        level = rm.ReceiveInt();
        status = rm.ReceiveInt();
    }
    public override void Write(Message msg)
    {
        msg.Send(packId);
        msg.Send(packOrder);
        msg.Send(goodsId);
        msg.Send(goodsCount);
        msg.Send(goodsType);
        msg.Send(level);
        msg.Send(status);
    }
}
/// <summary>
/// Empty Read and Write, so no bytes are taken or added for this record.
/// </summary>
public class ParseableResponse : Complex
{
    public ParseableResponse()
    {

    }
    public override void Read(ReceiveMsg rm)
    {
    }
    public override void Write(Message msg)
    {
    }
}
/// <summary>
/// Three longs (playerId, lastEnergyRecoverTime and serverTime) are interleaved with ints and the
/// name string. Each long must keep its ReceiveLong slot, or every later field is misread.
/// </summary>
public class Player : Complex
{
    public long playerId;
    public string name;
    public int energy;
    public int engeryRecover;
    public long lastEnergyRecoverTime;
    public int head;
    public int exp;
    public int level;
    public int diamond;
    public int gold;
    public int levelMaxExp;
    public long serverTime;
    public Player()
    {

    }
    public override void Read(ReceiveMsg rm)
    {
        playerId = rm.ReceiveLong();
        name = rm.ReceiveString();
        energy = rm.ReceiveInt();
        engeryRecover = rm.ReceiveInt();
        lastEnergyRecoverTime = rm.ReceiveLong();
        head = rm.ReceiveInt();
        exp = rm.ReceiveInt();
        level = rm.ReceiveInt();
        diamond = rm.ReceiveInt();
        gold = rm.ReceiveInt();
        levelMaxExp = rm.ReceiveInt();
        serverTime = rm.ReceiveLong();
    }
    public override void Write(Message msg)
    {
        msg.Send(playerId);
        msg.Send(name);
        msg.Send(energy);
        msg.Send(engeryRecover);
        msg.Send(lastEnergyRecoverTime);
        msg.Send(head);
        msg.Send(exp);
        msg.Send(level);
        msg.Send(diamond);
        msg.Send(gold);
        msg.Send(levelMaxExp);
        msg.Send(serverTime);
    }
}
/// <summary>
/// Three ints, then a SectionInfo list and a SkillInfo list. PlayerExtra reads one of these through
/// ReceiveObj, between packList and fighters.
/// </summary>
public class PlayerExtend : Complex
{
    public int maxChapter;
    public int maxSection;
    public int maxFloor;
    public List<SectionInfo> careerInfo;
    public List<SkillInfo> skillList;
    public PlayerExtend()
    {

    }
    public override void Read(ReceiveMsg rm)
    {
        maxChapter = rm.ReceiveInt();
        maxSection = rm.ReceiveInt();
        maxFloor = rm.ReceiveInt();
        careerInfo = (System.Collections.Generic.List<SectionInfo>)rm.ReceiveList(typeof(SectionInfo));
        skillList = (System.Collections.Generic.List<SkillInfo>)rm.ReceiveList(typeof(SkillInfo));
    }
    public override void Write(Message msg)
    {
        msg.Send(maxChapter);
        msg.Send(maxSection);
        msg.Send(maxFloor);
        msg.Send(careerInfo);
        msg.Send(skillList);
    }
}
/// <summary>
/// Combines four lists and one nested record, then two strings at the end. Every nested reader must
/// consume exactly its own bytes, or sysVer and sectionDefineVersion come from the wrong place.
/// </summary>
public class PlayerExtra : Complex
{
    public List<Pack> packList;
    public PlayerExtend playerExtend;
    public List<PlayerFighter> fighters;
    public List<Mall> mallSellInfo;
    public List<Buff> buffs;
    public string sysVer;
    public string sectionDefineVersion;
    public PlayerExtra()
    {

    }
    public override void Read(ReceiveMsg rm)
    {
        packList = (System.Collections.Generic.List<Pack>)rm.ReceiveList(typeof(Pack));
        // The single nested PlayerExtend is read through ReceiveObj, unlike the lists around it,
        // and cast to the requested type.
        playerExtend = (PlayerExtend)rm.ReceiveObj(typeof(PlayerExtend));
        fighters = (System.Collections.Generic.List<PlayerFighter>)rm.ReceiveList(typeof(PlayerFighter));
        mallSellInfo = (System.Collections.Generic.List<Mall>)rm.ReceiveList(typeof(Mall));
        buffs = (System.Collections.Generic.List<Buff>)rm.ReceiveList(typeof(Buff));
        sysVer = rm.ReceiveString();
        sectionDefineVersion = rm.ReceiveString();
    }
    public override void Write(Message msg)
    {
        msg.Send(packList);
        msg.Send(playerExtend);
        msg.Send(fighters);
        msg.Send(mallSellInfo);
        msg.Send(buffs);
        msg.Send(sysVer);
        msg.Send(sectionDefineVersion);
    }
}
/// <summary>
/// isActive travels as an int through ReceiveInt, not through ReceiveBool as OppFighter.canFight
/// does. The class constants ACTIVE and NOT_ACTIVE are 1 and 0.
/// </summary>
public class PlayerFighter : Complex
{
    public const int ACTIVE = 1;
    public const int NOT_ACTIVE = 0;
    public int fighterId;
    public int isActive;
    public PlayerFighter()
    {

    }
    public override void Read(ReceiveMsg rm)
    {
        fighterId = rm.ReceiveInt();
        isActive = rm.ReceiveInt();
    }
    public override void Write(Message msg)
    {
        msg.Send(fighterId);
        msg.Send(isActive);
    }
}
/// <summary>
/// Empty Read and Write, so this record contributes nothing either way.
/// </summary>
public class PlayerInfo : Complex
{
    public PlayerInfo()
    {

    }
    public override void Read(ReceiveMsg rm)
    {
    }
    public override void Write(Message msg)
    {
    }
}
/// <summary>
/// Three ints. prob is an int here, while PvpAievent carries its four prob fields as floats.
/// </summary>
public class PvpAevent : Complex
{
    public int fighterId;
    public int skillId;
    public int prob;
    public PvpAevent()
    {

    }
    public override void Read(ReceiveMsg rm)
    {
        fighterId = rm.ReceiveInt();
        skillId = rm.ReceiveInt();
        prob = rm.ReceiveInt();
    }
    public override void Write(Message msg)
    {
        msg.Send(fighterId);
        msg.Send(skillId);
        msg.Send(prob);
    }
}
/// <summary>
/// Three ints followed by four floats read with ReceiveFloat. Write passes the float fields so the
/// same four values reach the Message in the same order.
/// </summary>
public class PvpAievent : Complex
{
    public int fighterId;
    public int minLevel;
    public int maxLevel;
    public float aProb;
    public float bProb;
    public float cProb;
    public float dProb;
    public PvpAievent()
    {

    }
    public override void Read(ReceiveMsg rm)
    {
        fighterId = rm.ReceiveInt();
        minLevel = rm.ReceiveInt();
        maxLevel = rm.ReceiveInt();
        aProb = rm.ReceiveFloat();
        bProb = rm.ReceiveFloat();
        cProb = rm.ReceiveFloat();
        dProb = rm.ReceiveFloat();
    }
    public override void Write(Message msg)
    {
        msg.Send(fighterId);
        msg.Send(minLevel);
        msg.Send(maxLevel);
        msg.Send(aProb);
        msg.Send(bProb);
        msg.Send(cProb);
        msg.Send(dProb);
    }
}
/// <summary>
/// Four ints, the element type of PvpConfig.bEventConfig.
/// </summary>
public class PvpBevent : Complex
{
    public int level;
    public int iceProb;
    public int chainProb;
    public int ironProb;
    public PvpBevent()
    {

    }
    public override void Read(ReceiveMsg rm)
    {
        level = rm.ReceiveInt();
        iceProb = rm.ReceiveInt();
        chainProb = rm.ReceiveInt();
        ironProb = rm.ReceiveInt();
    }
    public override void Write(Message msg)
    {
        msg.Send(level);
        msg.Send(iceProb);
        msg.Send(chainProb);
        msg.Send(ironProb);
    }
}
/// <summary>
/// Four lists back to back. A fault in any element reader misplaces every list that follows it.
/// </summary>
public class PvpConfig : Complex
{
    public List<PvpAevent> aEventConfig;
    public List<PvpBevent> bEventConfig;
    public List<PvpAievent> aiEventConfig;
    public List<PvpOppbuff> oppBuffConfig;
    public PvpConfig()
    {

    }
    public override void Read(ReceiveMsg rm)
    {
        aEventConfig = (System.Collections.Generic.List<PvpAevent>)rm.ReceiveList(typeof(PvpAevent));
        bEventConfig = (System.Collections.Generic.List<PvpBevent>)rm.ReceiveList(typeof(PvpBevent));
        aiEventConfig = (System.Collections.Generic.List<PvpAievent>)rm.ReceiveList(typeof(PvpAievent));
        oppBuffConfig = (System.Collections.Generic.List<PvpOppbuff>)rm.ReceiveList(typeof(PvpOppbuff));
    }
    public override void Write(Message msg)
    {
        msg.Send(aEventConfig);
        msg.Send(bEventConfig);
        msg.Send(aiEventConfig);
        msg.Send(oppBuffConfig);
    }
}
/// <summary>
/// One int level followed by three floats, the element type of PvpConfig.oppBuffConfig.
/// </summary>
public class PvpOppbuff : Complex
{
    public int level;
    public float generalBuff;
    public float superBuff;
    public float bloodBuff;
    public PvpOppbuff()
    {

    }
    public override void Read(ReceiveMsg rm)
    {
        level = rm.ReceiveInt();
        generalBuff = rm.ReceiveFloat();
        superBuff = rm.ReceiveFloat();
        bloodBuff = rm.ReceiveFloat();
    }
    public override void Write(Message msg)
    {
        msg.Send(level);
        msg.Send(generalBuff);
        msg.Send(superBuff);
        msg.Send(bloodBuff);
    }
}
/// <summary>
/// Empty Read and Write; nothing is taken from a ReceiveMsg or added to a Message.
/// </summary>
public class ScoreEntity: Complex
{
    public ScoreEntity()
    {

    }
    public override void Read(ReceiveMsg rm)
    {
    }
    public override void Write(Message msg)
    {
    }
}
/// <summary>
/// The largest record, with twenty fields: nine scalars, three nested records through ReceiveObj,
/// two int lists, then six more scalars. Read and Write must list all twenty in the same order.
/// </summary>
public class SectionDefine : Complex
{
    public const int TYPE_TIME = 1;
    public const int TYPE_STEP = 2;
    public const int TYPE_FIGHT = 4;
    public int chapterId;
    public int sectionId;
    public int doorType;
    public int doorPos;
    public int floor;
    public int type;
    public string goal;
    public int second;
    public int step;
    public NpcFighter npcFighter;
    public FillingStrategy fillingStrategy;
    public ForceLayout forceLayout;
    public List<int> starScore;
    public List<int> defaultSkillList;
    public int extraSkillCount;
    public string version;
    public int color;
    public int difficulty;
    public int boxId;
    public int unlockStar;
    public SectionDefine()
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
        // goal is one of only two strings here. It sits between the ints type and second.
        goal = rm.ReceiveString();
        second = rm.ReceiveInt();
        step = rm.ReceiveInt();
        // Each ReceiveObj consumes one whole nested record: NpcFighter, FillingStrategy, then
        // ForceLayout with its two lists. The next read begins only after ForceLayout's exit list
        // ends.
        npcFighter = (NpcFighter)rm.ReceiveObj(typeof(NpcFighter));
        fillingStrategy = (FillingStrategy)rm.ReceiveObj(typeof(FillingStrategy));
        forceLayout = (ForceLayout)rm.ReceiveObj(typeof(ForceLayout));
        // starScore and defaultSkillList are both int lists, read back to back before
        // extraSkillCount.
        starScore = (System.Collections.Generic.List<int>)rm.ReceiveList(typeof(int));
        defaultSkillList = (System.Collections.Generic.List<int>)rm.ReceiveList(typeof(int));
        extraSkillCount = rm.ReceiveInt();
        version = rm.ReceiveString();
        color = rm.ReceiveInt();
        difficulty = rm.ReceiveInt();
        boxId = rm.ReceiveInt();
        unlockStar = rm.ReceiveInt();
    }
    public override void Write(Message msg)
    {
        msg.Send(chapterId);
        msg.Send(sectionId);
        msg.Send(doorType);
        msg.Send(doorPos);
        msg.Send(floor);
        msg.Send(type);
        msg.Send(goal);
        msg.Send(second);
        msg.Send(step);
        msg.Send(npcFighter);
        msg.Send(fillingStrategy);
        msg.Send(forceLayout);
        msg.Send(starScore);
        msg.Send(defaultSkillList);
        msg.Send(extraSkillCount);
        msg.Send(version);
        msg.Send(color);
        msg.Send(difficulty);
        msg.Send(boxId);
        msg.Send(unlockStar);
    }
}
/// <summary>
/// sectionId then star. This is the element type of ChapterInfo.sections and
/// PlayerExtend.careerInfo.
/// </summary>
public class SectionInfo : Complex
{
    public int sectionId;
    public int star;
    public SectionInfo()
    {

    }
    public override void Read(ReceiveMsg rm)
    {
        sectionId = rm.ReceiveInt();
        star = rm.ReceiveInt();
    }
    public override void Write(Message msg)
    {
        msg.Send(sectionId);
        msg.Send(star);
    }
}
/// <summary>
/// Empty Read and Write, so a Server record occupies no bytes on the wire.
/// </summary>
public class Server : Complex
{
    public Server()
    {

    }
    public override void Read(ReceiveMsg rm)
    {
    }
    public override void Write(Message msg)
    {
    }
}
/// <summary>
/// row and column ints, then a gridInfo string. This is the element type of ForceLayout.gridList.
/// </summary>
public class SingleGrid : Complex
{
    public int row;
    public int column;
    public string gridInfo;
    public SingleGrid()
    {

    }
    public override void Read(ReceiveMsg rm)
    {
        row = rm.ReceiveInt();
        column = rm.ReceiveInt();
        gridInfo = rm.ReceiveString();
    }
    public override void Write(Message msg)
    {
        msg.Send(row);
        msg.Send(column);
        msg.Send(gridInfo);
    }
}
