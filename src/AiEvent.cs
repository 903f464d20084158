/// <summary>
/// 一个下落过程中,AI是否有实质性的动作
/// 有的话为响应的动作.可能还会包含几个道具动作
/// </summary>
public enum AiEvent
{
    /// <summary>
    /// Explicit numbers survive reordering, and none at 0 is the default value.
    /// </summary>
    none = 0,
    useItemDirect = 1,
    putBlcokOnStar = 2,
    destroyItem = 3,
    stealAndUseItem = 4
}
