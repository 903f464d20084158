/// <summary>
/// Pairs a section definition with a star count and floor number; the parameterless constructor
/// leaves the definition null and both numbers zero.
/// </summary>
public class SectionModel
{
    public TinySectionDefine tinySectionDefine;

    public int star;

    public int floor;

    public SectionModel()
    {
    }

    public SectionModel(TinySectionDefine tinySectionDefine, int star, int floor)
    {
        this.tinySectionDefine = tinySectionDefine;
        this.star = star;
        this.floor = floor;
    }
}
