/// <summary>
/// Five background kinds; bgScore is 0 and thus the default value.
/// </summary>
public enum StageBgType {
    bgScore,
    bgPVP,
    bgIce,
    bgChain,
    bgFall
}
