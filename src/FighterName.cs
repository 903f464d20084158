/// <summary>
/// Values are not in declaration order, and no member is 0, so the default value names no fighter.
/// </summary>
public enum FighterName {
    chunli = 1,
    ryu = 2,
    ken = 3,
    sakura = 5,
    morrigan = 7,
    felicia = 6,
    leilei = 4,
}
