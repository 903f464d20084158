/*
 * Opens the personal info panel and binds its view to this controller before the view fills itself
 * in.
 */
using UnityEngine;

public class PersonalInfoController : BaseController {

	public PersonalInfoController()
	{
		GameObject panel = UIManager.instance.ShowPanel("PersonalInfo/Prefab_PersonalInfo","001");
		view = panel.GetComponent<PersonalInfoView>();
		
		view.controller = this;
		
		view.InitView();
	}
}
