/// <summary>
/// pve is 0 and thus the default value; pvp is 1.
/// </summary>
public enum SkillPriceType {
    pve,
    pvp,
}
