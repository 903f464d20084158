/*
 * Controller for the result screen. DoInit shows the balance prefab, binds its UIBalance view and
 * sets the controller's name. DoMoveBack tells UIManager to go back and then destroys the view.
 */
using System;
using UnityEngine;

public class UIBalanceControl : BaseController
{
	public UIBalanceControl()
	{
	}

	public override void DoInit()
	{
        GameObject gameObject = UIManager.instance.ShowPanel("Prefab_Balance");
		this.view = gameObject.GetComponent<UIBalance>();
		this.view.controller = this;
		this.view.InitView();
		this.name = typeof(UIBalanceControl).ToString();
	}

	public override void DoDestory()
	{
        UnityEngine.Object.Destroy(this.view.gameObject);
	}

	public override void DoMoveBack()
	{
		// UIManager handles going back while the view still exists, and the view is destroyed
		// afterwards.
		UIManager.instance.BackMoudle(this);
		this.DoDestory();
	}
}
