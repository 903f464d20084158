/// <summary>
/// Starts at 1, so the default value 0 matches no named tip.
/// </summary>
public enum LastTipType {
    AddStep = 1,

    AddTime = 2,

    Relive  = 3,
}
