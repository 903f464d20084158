/// <summary>
/// Members are grouped by use, not by number; item ids span 6001 to 6047.
/// </summary>
public enum ItemType {
    none = 0,


    // 食物
    pizza = 6004,
    chicken = 6005,
    burger = 6006,

    // 1-9 power 
    battery = 6007,
    thunder = 6008,
    nuclear = 6009,

    // 攻击道具
    baseball = 6001,
    mace = 6002,
    ninja = 6003,

    // 卡通专用
    poison = 6013,
    injector = 6014,
    dart = 6015,
    fist = 6016,
    nunchakus = 6017,
    hammer = 6018,


    // special
    magnet = 6010,   //磁力
    cleaner = 6011,   //清洁工
    jammer = 6012,   //干扰器

    //special：元素瓶炸弹
    bomb_vertical = 6038,
    bomb_horizontal = 6037,
    bomb_cross = 6039,
    bomb_same = 6040,
    bomb_round = 6041,

    //special：道具
    missile = 6042,   //导弹
    primer = 6043,   //引爆器
    painter = 6044,   //喷漆
    ufo = 6046,   // 太空船
    refresh = 6047,   // 重新洗牌
    add_step = 6022,   // 增加步数
    add_time = 6028,   // 增加时间
    /// <summary>
    /// The only negative value here, outside the 6001 to 6047 block.
    /// </summary>
    frozen_time = -3,   // 冻结时间
    double_integral = 6034,       //双倍积分卡
    perfect = 6045,


    // 下落星星
    fall = 5000,
}
