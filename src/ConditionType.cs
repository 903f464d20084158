/// <summary>
/// 通关条件类型
/// </summary>
public enum ConditionType
{
    /// <summary>
    /// Implicit values 0 to 5; they do not equal BlockerType numbers.
    /// </summary>
    none,
    ice,
    chain,
    fall,
    npc,
    score
}
