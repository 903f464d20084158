/*
 * Holds the widgets of the achievement detail popup. UIAchievementItemView fills them in and hooks
 * up the close button.
 */
using UnityEngine;

public class UIShowAchievementInfo : MonoBehaviour
{
    public UILabel lblTitleName;

    public UISprite spriteIcon;

    public UILabel lblContent;

    public UILabel lblAward;

    public GameObject closeBtnObj;
}
