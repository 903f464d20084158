/*
 * Opens the achievement panel prefab through UIManager, links the panel's view to this controller
 * and initializes it.
 */
using UnityEngine;

public class UIAchievementControl : BaseController
{
    public UIAchievementControl()
    {
    }

    public override void DoInit()
    {
        GameObject panel = UIManager.instance.ShowPanel("Achievement/Prefab_Achievements", "001");
        this.view = panel.GetComponent<UIAchievementView>();
        this.view.controller = this;
        this.view.InitView();
    }
}
