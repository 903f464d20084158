/// <summary>
/// 星星颜色
/// </summary>
public enum StarColorType
{
    /// <summary>
    /// tu_r below also has value 0, so none and tu_r compare equal.
    /// </summary>
    none = 0,

    //土块
    tu_r = 0,

    tu_1 = 1001, // 火球

    tu_2 = 1002, // 皮卡

    tu_3 = 1003, // 泡泡

    tu_4 = 1004, // 蜜蜂

    tu_5 = 1005, // 太阳

    tu_6 = 1006, // 炸弹

    tu_7 = 1007, // 星星

    fall = 5000 // 下落星星
}
