/// <summary>
/// PVE is 0, so an unset fighting type reads as PVE.
/// </summary>
public enum FightingType {
    PVE,
    PVP
}
