/// <summary>
/// Pairs a section definition with a star count and floor number, all three required by its only
/// constructor.
/// </summary>
public class SectionStar
{
    public TinySectionDefine tinySectionDefine;

    public int star;

    public int floor;

    public SectionStar(TinySectionDefine tinySectionDefine, int star, int floor)
    {
        this.tinySectionDefine = tinySectionDefine;
        this.star = star;
        this.floor = floor;
    }
}
