/*
 * Opens the system settings panel and binds its view to this controller before the view fills
 * itself in.
 */
using UnityEngine;

public class UISystemSettingController : BaseController {
	public UISystemSettingController()
	{
		GameObject panel = UIManager.instance.ShowPanel("SystemSetting/Prefab_SystemSetting","001");
		view = panel.GetComponent<UISystemSettingView>();	
		view.controller = this;	
		view.InitView();
	}
}
