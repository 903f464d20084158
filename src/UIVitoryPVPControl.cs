/*
 * Opens the PVP victory panel prefab, binds its UIVitoryPVPView to this controller and initializes
 * it. In does nothing.
 */
using UnityEngine;

public class UIVitoryPVPControl : BaseController {
	public UIVitoryPVPControl() {}
	
    override public void DoInit()
    {
        GameObject go = UIManager.instance.ShowPanel("Victory/Prefab_VitoryPVP", "001");
        view = go.GetComponent<UIVitoryPVPView>();
        view.controller = this;
        view.InitView();
    }

    public void In()
    {

    }
}
