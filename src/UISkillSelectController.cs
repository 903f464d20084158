/*
 * Controller for the skill select panel. DoInit opens the panel and links its view, and the event
 * methods either load the stage level or move on to the lucky draw module.
 */
using UnityEngine;

public class UISkillSelectController : BaseController{

    public override void DoInit()
    {
        GameObject prefab = UIManager.instance.ShowPanel("PvP&PvESkillSeclet/Prefab_SkillSelectV1", "001");
        view = prefab.GetComponent<UISkillSelectV1View>();
        view.controller = this;
        view.InitView();
    }

    public void InitView()
    {

    }

    public void InitData()
    {

    }

    public void LoadData()
    {

    }
    private UISkillSelectV1View getView()
    {
        // The as-cast returns null if view is of another type, whereas the direct cast in _view
        // throws.
        return view as UISkillSelectV1View;
    }
    public void EventStartGame()
    {
        // Loads the level given by Global.Stage_Type, replacing the current scene.
        Application.LoadLevel(Global.Stage_Type);
    }
    public void EventLottery()
    {
        UIManager.instance.NextMoudle(new LuckDrawController());
    }

    public UISkillSelectV1View _view
    {
        get { return (UISkillSelectV1View)view; }
    }
}
