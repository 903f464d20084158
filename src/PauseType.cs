/// <summary>
/// Same members and values as FightingType: PVE 0, PVP 1, as a separate type.
/// </summary>
public enum PauseType {
    PVE,
    PVP
}
