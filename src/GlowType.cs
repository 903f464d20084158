/// <summary>
/// Here stealAndUseItem is 1 and destroyItem 2, unlike AiEvent's 4 and 3.
/// </summary>
public enum GlowType {
    None,

    stealAndUseItem,    //  偷道具&使用道具
    destroyItem,    // 销毁道具

    addChain,   // 加链条障碍		
    addIronBlock,   // 加铁块障碍

    addIce      //  加冰块

}
