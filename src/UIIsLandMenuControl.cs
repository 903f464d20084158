/*
 * A controller that shows the island panel, links it with its view and with the IsLandMenu
 * singleton, initialises the view and adds the top module. DoinitBack does the same with InitBack,
 * and when it is passed true it also opens the level-intro and skill-select windows together.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIIsLandMenuControl : BaseController
{

	
	UILandView getView()
	{
		return view as UILandView;
	}
	
	public override void DoInit ()
	{
		GameObject go = UIManager.instance.ShowPanel ("Prefab_IsLand");
		view = go.GetComponent<UILandView> ();
		view.controller = this;
		IsLandMenu.GetInstance ().instanceControl = this;
		view.InitView();
		UIManager.instance.CreateTopMoudle (go); 
	}
	
	//再次加载视图
	public override void DoinitBack (object obj)
	{
        Debug.Log("再次加载");
		GameObject go = UIManager.instance.ShowPanel ("Prefab_IsLand");
		view = go.GetComponent<UILandView> ();
		view.controller = this;
		IsLandMenu.GetInstance ().instanceControl = this; 
        getView().InitBack();
		UIManager.instance.CreateTopMoudle (go); 
        Debug.Log("obj ----11");
        if(obj != null)
		{
            Debug.Log("obj ----22");
			// A non-null obj must be a boxed bool; anything else makes this cast throw an
			// InvalidCastException.
			bool isSwitch = (bool)(obj);
            Debug.Log("obj ----333"+isSwitch);
			if(isSwitch)
			{
				List<BaseController> list = new List<BaseController>();
				list.Add(new UILevelIntroControl());
				list.Add(new UISkillSelectController());
                Debug.Log("obj ----44");
				UIManager.instance.NextMoudleForWinMoudles(list);
                Debug.Log("obj ----55");
			}
		}
		
	}
	
	
	
}
