using UnityEngine;

public enum moneyType
{
    /// <summary>
    /// coin 0 and diamond 1, matching SkillMoneyType's gold 0 and diamond 1.
    /// </summary>
    coin,
    diamond
}
