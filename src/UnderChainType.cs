/// <summary>
/// 下落星星的“悬浮状态”
/// </summary>
public enum UnderChainType
{
    /// <summary>
    /// notCare is 0 and the default; yes is 1 and no is 2.
    /// </summary>
    notCare,
    yes,
    no
}
