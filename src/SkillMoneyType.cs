public enum SkillMoneyType {
    /// <summary>
    /// gold 0 and diamond 1, the same layout as moneyType's coin and diamond.
    /// </summary>
    gold,
    diamond
}
