/// <summary>
/// Plain data for one achievement entry with a lock flag.
/// </summary>
public class AchievementModel
{
    public int id;

    public bool isLock;

    public string name;

    public string info;
}
