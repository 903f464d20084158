/*
 * Opens the PVE victory panel prefab, binds its UIVitoryView to this controller and initializes
 * it. The static PVP flag is set by that view.
 */
using UnityEngine;

public class UIVitoryControl : BaseController {
	public UIVitoryControl() {}

    public static bool isOpenPVPStyle = false;


    override public void DoInit()
    {
        GameObject go = UIManager.instance.ShowPanel("Victory/Prefab_VitoryPVE", "001");
        view = go.GetComponent<UIVitoryView>();
        view.controller = this;
        view.InitView();
        
    }
}
