/*
 * A controller that, on DoInit, shows the settings panel prefab, links its UISetView back to
 * itself and lets the view initialise.
 */
using UnityEngine;

public class UISetControl : BaseController {
	public UISetControl()
	{
	}
	private UISetView getView()
	{
		return this.view as UISetView;
	}
	public override void DoInit()
	{
		GameObject panel = UIManager.instance.ShowPanel("Prefab_Set");
		view = panel.GetComponent<UISetView>();
		
		view.controller = this;
		
		view.InitView();

	}

}
