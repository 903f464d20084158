/*
 * DoInit opens the Defeat/Prefab_DefeatPVP panel, links its UIDefeatPVPView back to this
 * controller and initialises it.
 */
using UnityEngine;
using System.Security.Cryptography;


public class UIDefeatPVPControl : BaseController
{
	override public void DoInit()
	{
		GameObject go = UIManager.instance.ShowPanel ("Defeat/Prefab_DefeatPVP", "001");
		view = go.GetComponent<UIDefeatPVPView>();
		view.controller = this;
		view.InitView();
	}

	//入场
	public void In()
	{
	}
	
	
	
	
	
	
	
	
	
	
	
}
