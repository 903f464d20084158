/// <summary>
/// Plain data for one shop entry: position, count and shop type.
/// </summary>
public class ShopModel
{
    public int index;

    public int num;

    public ShopType type;
}
