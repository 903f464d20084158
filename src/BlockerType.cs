/// <summary>
/// 障碍类型
/// </summary>
public enum BlockerType
{
    /// <summary>
    /// Zero names no member here, so an uninitialised BlockerType is not none.
    /// </summary>
    none = -1,
    iron = 4000,
    ice = 2000,
    chain = 3000,
    /// <summary>
    /// Shares 5000 with fall in StarType, ItemType and StarColorType.
    /// </summary>
    fall = 5000     // 下落星星
}
