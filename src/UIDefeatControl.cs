/*
 * Opens the PVE defeat panel through UIManager, links its UIDefeatView to this controller and
 * initializes it. getView returns null when view is not a UIDefeatView.
 */
using UnityEngine;

public class UIDefeatControl : BaseController
{
	public UIDefeatControl()
	{
	}

	private UIDefeatView getView()
	{
		return this.view as UIDefeatView;
	}

	public override void DoInit()
	{
        GameObject gameObject = UIManager.instance.ShowPanel("Defeat/Prefab_DefeatPVE", "001");
        this.view = gameObject.GetComponent<UIDefeatView>();
		this.view.controller = this;
		this.view.InitView();
	}
}
