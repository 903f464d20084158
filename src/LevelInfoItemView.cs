//描述：获取信息并显示

using System;
using UnityEngine;

public class LevelInfoItemView : MonoBehaviour
{
    #region 对象声明

    //关卡目标图标
    public UISprite spriteIcon;
    //关卡目标说明
    public UILabel lblDis;
    //解锁条件
    public UILabel lblCondition;
    //总星数
    public UILabel lblTotalStar;

    //左侧星星特效
    public GameObject starObj1;
    public GameObject starObj2;

    #endregion

    #region 方法声明

    void Start () 
    {
        // The text is split on '%' into description, icon name, condition and total stars. It must
        // have at least four parts, or the indexing throws.
        string str = UILevelIntroView.ShowInfo();
        string disStr = str.Split('%')[0];
        string iconStr = str.Split('%')[1];
        lblCondition.text = str.Split('%')[2];
        lblTotalStar.text = str.Split('%')[3];

        // Shifts the first star right for a two-digit unlockStar. A value of 100 or more leaves
        // its position unchanged.
        if (Global.CURR_SECTION_DEFINE.unlockStar < 10)
        {
            starObj1.transform.localPosition = new Vector3(34.5f, 2.5f, 0);
        }
        else if (Global.CURR_SECTION_DEFINE.unlockStar >= 10 && Global.CURR_SECTION_DEFINE.unlockStar <= 99)
        {
            starObj1.transform.localPosition = new Vector3(40f, 2.5f, 0);
        }


        // All three branches set the same position, so starObj2 always ends at (62, 1.98) whatever
        // the count.
        int useTotalStar = UILevelIntroView.GetUseTotalStar();
        if (useTotalStar < 10)
        {
            starObj2.transform.localPosition = new Vector3(62f, 1.98f, 0);
        }
        else if (useTotalStar >= 10 && useTotalStar <= 99)
        {
            starObj2.transform.localPosition = new Vector3(62f, 1.98f, 0);
        }
        else
        {
            starObj2.transform.localPosition = new Vector3(62f, 1.98f, 0);
        }

        // Labels that hold only spaces are hidden as well as empty ones.
        if (string.IsNullOrEmpty(lblCondition.text.Replace(" ", string.Empty)))
        {
            lblCondition.gameObject.SetActive(false);
            
        }
        if (string.IsNullOrEmpty(lblTotalStar.text.Replace(" ", string.Empty)))
        {
            lblTotalStar.gameObject.SetActive(false);
        }

        spriteIcon.spriteName = iconStr;
        lblDis.text = disStr;
    }
    #endregion
}
