using UnityEngine;
using System.Linq;

/// <summary>
/// Banner shown when an achievement is reached: shows the achievement's name for the 2.73 s
/// that ServerObjectView leaves between two banners, then goes away.
/// </summary>
public class AchievementAnimation : MonoBehaviour
{
    public int achievementId;
    public UILabel lbName;

    void Start()
    {
        if (AchievementExplain.GetAchievementExplainList != null)
        {
            AchievementExplain explain = AchievementExplain.GetAchievementExplainList.Where(a => a.id == achievementId).FirstOrDefault();
            if (explain != null)
            {
                lbName.text = explain.name;
            }
        }
        Destroy(gameObject, 2.73f);
    }
}
