using UnityEngine;

public enum moneyType
{
    /// <summary>
    /// The award type codes of MailAward.type: Gem 2, Coin 3, Heart 4 (as ShopType).
    /// </summary>
    Gem = 2,
    Coin = 3,
    Heart = 4
}
