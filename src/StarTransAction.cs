/// <summary>
/// 哪些类型星星能够转换状态
/// </summary>
public enum StarTransAction
{
    none = 0,
    remove = 1,
    changeColor = 2,
    changePositon = 3,
    becomeBomb = 4,
    /// <summary>
    /// unlockChain and forceRemove carry no explicit values, so they follow becomeBomb as 5 and 6.
    /// </summary>
    unlockChain,
    forceRemove
}
