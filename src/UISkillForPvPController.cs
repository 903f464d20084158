/*
 * Controller for the PvP skill selection panel. dealfatherData must run before DoInit, because the
 * view's InitView reads model.
 */
using UnityEngine;

public class UISkillForPvPController : BaseController {
    public PVPFighterModel model;

    public void dealfatherData(BaseController parentContrller)
    {
        // A null parent leaves model unset, and a parent that is not a ListController throws on
        // the cast.
        if(parentContrller==null)return;
        ListController listController = (ListController)parentContrller;
        model = listController.currFighterData;
        model.change();
    }

    public override void DoInit()
    {
        GameObject prefab = UIManager.instance.ShowPanel("PvP&PvESkillSeclet/Prefab_SkillSelectForPvP", "001");
        view = prefab.GetComponent<UISkillForPvPView>();
        view.controller = this;
        view.InitView();

    }
}
