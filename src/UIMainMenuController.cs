/*
 * Drives the main menu. It builds the role list from the system config plus one extra model,
 * restores the selected index saved in PlayerPrefs under the user's id, and pushes the models and
 * index to the view. It also handles role turns, player info changes and role purchases, and saves
 * the index whenever a turn or purchase changes it. DoInit shows the panel before InitData because
 * InitData needs the view.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UIMainMenuController : BaseController {
	public Action OnMainMenuFinish;
	public List<UIRoleModel> models;
	public int curIndex;
	public override void DoInit ()
	{
		initView ();
		InitData ();

		if(OnMainMenuFinish != null){
			OnMainMenuFinish();
		}
	}

	public void InitData(){
		refreshRoleData ();
		
		// Falls back to 0 when the saved index is past the end of models; GetInt also returns 0
		// when nothing has been saved for this key.
		curIndex = PlayerPrefs.GetInt (Global.USER_DATA.id.ToString ());
		if (curIndex >= models.Count) {
			curIndex = 0;
		}

		_view.InitData (models, curIndex);
	}

	private void initView(){
		GameObject panel = UIManager.instance.ShowPanel ("UIMainMenu/Prefab_UIMainMenu", "001");
		view = panel.GetComponent<UIMainMenuView>();
		view.controller = this;
		view.InitView ();
	}

	public UIRoleModel setCurModelByIndex(int index){
		curIndex = index;
		return this.models [index];
	}

	public UIRoleModel curModel{
		get{
			return this.models[this.curIndex];
		}
	}

	private UIMainMenuView _view{
		get{
			return view as UIMainMenuView;
		}
	}

	public override void DoShow(BaseController subMoudle) {
		if (this.view != null) {
			view.gameObject.SetActive(true);
			_view.InitData(models , curIndex);
		}else{
			DoInit();
		}
	}

	public void EventPlayInfoChange(){
	    refreshRoleData();
		_view.changeValue (this.models [this.curIndex]);
	}

	public void EventRoleTurn(int index){
		// A repeat selection returns early, so nothing is saved or redrawn.
		if (index == curIndex) {
			return;
		}
		curIndex = index;
		
		PlayerPrefs.SetInt (Global.USER_DATA.id.ToString (), index);
		_view.selectHelper.changeIndex (index);
		_view.changeValue (this.models [this.curIndex]);
		_view.mgrRoleItem.changeIndex (curIndex);
	}

	public void EventAfterBuyRole(PlayerFighter fighter){
		Global.playerExtra.fighters.Add (fighter);
		refreshRoleData ();
		this.curIndex = getIndexByPlayerId (fighter.fighterId);
		PlayerPrefs.SetInt (Global.USER_DATA.id.ToString (), curIndex);
		this._view.InitData (models, curIndex);
		GlobalManager.instance.messageController.Show ("购买成功");
	}


	/// <summary>
	/// Returns 0, the first model, when no model has the id.
	/// </summary>
	private int getIndexByPlayerId(int id){
		for (int i = 0; i < models.Count; i++) {
			if(id == models[i].id){
				return i;
			}
		}
		return 0;
	}

	public void refreshRoleData(){
		this.models = null;
		List<FighterConst> allFighters = Global.SYS_CONFIG.allFighters;
	    models = UIRoleModel.changeRolesBySystemIndex(allFighters);

		models.Add(UIRoleModel.getRoleModel_Eight());
	}
}
