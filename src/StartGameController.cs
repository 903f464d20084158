/*
 * Shows the start-game panel, initializes its StartGameView, and only after that links the view
 * back to this controller.
 */
using UnityEngine;

public class StartGameController : BaseController
{
    public override void DoInit()
    {
        GameObject instance = UIManager.instance.ShowPanel("StartGame/Prefab_UIStartGame", "001");
        this.view = instance.GetComponent<StartGameView>();
        this.view.InitView();

        this.view.controller = this;

    }        
}
