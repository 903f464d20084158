/*
 * Describes one achievement with its texts, icon and gold and diamond rewards, and serves the full
 * list, which is loaded from XML on first access and then cached.
 */
using System.Collections.Generic;

public class AchievementExplain
{
    public int id;

    public string name;

    public string iconName;

    public string quantity;

    public string description;

    public string description1;

    public string description2;

    public int gold;

    public int diamond;

    private static List<AchievementExplain> achivementExplainList;

    public static List<AchievementExplain> GetAchievementExplainList
    {
        get
        {
            // A null load result leaves the field null, so the next access tries the load again.
            if (achivementExplainList == null)
            {
                achivementExplainList = XmlUtils.LoadByStreamingAssetsPath<List<AchievementExplain>>("AchievementExplain");
            }
            return achivementExplainList;
        }
    }
}
