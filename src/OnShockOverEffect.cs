/// <summary>
/// 星体抖动结束，响应动作
/// </summary>
public enum OnShockOverEffect
{
    /// <summary>
    /// none is 0, so an unset field holds none.
    /// </summary>
    none, // 什么都不做
    flyGlowToPowerBar, // 飞气弹到power条

    flyCoin // 飞金币
}
