/// <summary>
/// GEM 2, COIN 3, HEART 4; the default 0 names no member.
/// </summary>
public enum ShopType
{
	COIN = 3,
	GEM = 2,
	HEART = 4,
}
