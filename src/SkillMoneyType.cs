public enum SkillMoneyType {
    /// <summary>
    /// gold 0 and diamond 1.
    /// </summary>
    gold,
    diamond
}
