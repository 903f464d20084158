/*
 * Opens the pre-fight loading panel, links its view back to this controller, and starts the view
 * with the chosen fight type.
 */
using UnityEngine;

public class FightingBeforeLoadingController : BaseController {

    public new FightingBeforeLoadingView view;

	public FightingBeforeLoadingController(FightingType fightingType)
    {
        GameObject go = UIManager.instance.ShowPanel("Loading/Prefab_FightingBefore", "001");

        view = go.GetComponent<FightingBeforeLoadingView>();
        view.controller = this;

        view.Init(fightingType);
    }
}
