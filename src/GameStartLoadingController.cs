/*
 * Shows the game-start loading panel, wires its view to this controller and initialises it; Hide
 * forwards to the view.
 */
using UnityEngine;

public class GameStartLoadingController : BaseController 
{
    public new GameStartLoadingView view;

	public GameStartLoadingController()
    {
        GameObject instantiate = UIManager.instance.ShowPanel("Loading/Prefab_GameStartLoading", "001");

        view = instantiate.GetComponent<GameStartLoadingView>();
        view.controller = this;

        view.Init();
    }

    public void Hide()
    {
        view.Hide();
    }
}
