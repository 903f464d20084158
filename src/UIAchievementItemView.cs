/*
 * Represents one achievement cell. Clicking it opens a detail popup filled from achInfo and
 * achiExplain, and the popup's close button destroys that popup. CreateAchievement sets both
 * fields and the object name before the cell can be clicked.
 */
using UnityEngine;

public class UIAchievementItemView : MonoBehaviour
{
    public Ach achInfo;

    public GameObject prefabAchievementItemObj;
    public GameObject parentObj;

    public AchievementExplain achiExplain;

    public GameObject frame0, frame1, frame2, frame3;
    GameObject achievementItem;
    UIShowAchievementInfo showAchInfo;

    void OnClick()
    {
        gameObject.GetComponent<BoxCollider>().enabled = false;
        // Expects a name such as "Achievement|2051", which gives 2051. A name without '|' followed
        // by a number throws here.
        int achId = int.Parse(gameObject.name.Split('|')[1]);
        // The popup is parented four levels above this cell and placed at y = 240.
        achievementItem = NGUITools.AddChild(transform.parent.parent.parent.parent.gameObject, prefabAchievementItemObj);
        achievementItem.transform.localPosition = new Vector3(0, 240, 0);
        showAchInfo = achievementItem.GetComponent<UIShowAchievementInfo>();
        showAchInfo.lblTitleName.text = "[2cb7f0]" + achiExplain.name + "[-]";
        // An unreached achievement shows progress as now/goal, and a reached one shows only the
        // goal.
        if (achInfo.status == 0)
        {
            showAchInfo.lblContent.text = "[f4b42f]" + achiExplain.description1 + "[-]" + " [2cb7f0]" + achInfo.now + "/" + achInfo.goal + "[-]" + " [f4b42f]" + achiExplain.description2 + "[-]";
        }
        else
        {
            showAchInfo.lblContent.text = "[f4b42f]" + achiExplain.description1 + "[-]" + " [2cb7f0]" + achInfo.goal + "[-]" + " [f4b42f]" + achiExplain.description2 + "[-]";
        }
        string award = "";
        // The reward shows diamonds when gold is 0 and gold otherwise. For example, gold 0 with
        // diamond 50 gives "50" followed by the diamond word.
        if (achiExplain.gold == 0)
        {
            award = achiExplain.diamond + "钻石";
        }
        else
        {
            award = achiExplain.gold + "金币";
        }
        showAchInfo.lblAward.text = "[f4b42f]" + "奖励：" + "[-]" + " [ef6011]" + award +"[-]";
        showAchInfo.spriteIcon.spriteName = achiExplain.iconName;
        gameObject.GetComponent<BoxCollider>().enabled = true;

        UIEventListener.Get(showAchInfo.closeBtnObj).onClick += BtnClick;
    }



    /// <summary>
    /// Destroys whichever popup achievementItem currently refers to.
    /// </summary>
    void BtnClick(GameObject obj)
    {
        Destroy(achievementItem);
    }


}
