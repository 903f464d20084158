/// <summary>
/// Per-item task data; the live screen draws rows from SingleMission instead.
/// </summary>
public class UITaskModel
{
    /// <summary>
    /// 成就名称
    /// </summary>
    public string name;

    /// <summary>
    /// 图标名称
    /// </summary>
    public string iconName;

    /// <summary>
    /// 当前数量
    /// </summary>
    public int cur;

    /// <summary>
    /// 最大数量
    /// </summary>
    public int max;

    /// <summary>
    /// 具体内容 描述
    /// </summary>
    public string content;

    /// <summary>
    /// 奖励数量
    /// </summary>
    public int reward;

    /// <summary>
    /// 奖励类型 钻石 金币 
    /// </summary>
    public moneyType type;

    /// <summary>
    /// 该项成就的状态
    /// </summary>
    public TaskState state;

}
