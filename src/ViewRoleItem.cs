using UnityEngine;
using System;

/// <summary>
/// Role icon with three states (locked, open, select); clicks toggle between open and select.
/// </summary>
public class ViewRoleItem : MonoBehaviour {
	
	public UISprite spIcon;

	public UISprite spLight;
	public UISprite spIGray;
	public UISprite spLock;
	public UISprite spSelect;

	public SkillItemModel model;
	private Action<int,RoleItemState> callback;

	private int index;

	private RoleData data;

	public SkillItemState state;
	public string iconName;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void InitView(RoleData data,int index,Action<int,RoleItemState> callback){

		this.data = data;

		changeItemState (data);

		this.index = index;
		this.callback = callback;
	}

	/// <summary>
	/// Only locked, open and select update the sprites; any other state leaves them unchanged.
	/// </summary>
	public void changeItemState(RoleData model) {
		spIcon.spriteName = model.iconName;
		if (model.state == RoleItemState.locked ) {
			spLight.gameObject.SetActive(false);
			spIGray.gameObject.SetActive(true);
			spLock.gameObject.SetActive(true);
			spSelect.gameObject.SetActive(false);
		}else if(model.state == RoleItemState.open ){
			spLight.gameObject.SetActive(true);
			spIGray.gameObject.SetActive(false);
			spLock.gameObject.SetActive(false);
			spSelect.gameObject.SetActive(false);
		}else if(model.state == RoleItemState.select){
			spLight.gameObject.SetActive(true);
			spIGray.gameObject.SetActive(false);
			spLock.gameObject.SetActive(false);
			spSelect.gameObject.SetActive(true);
		}
	}



	/// <summary>
	/// A locked item ignores clicks; otherwise the state toggles before the callback receives the
	/// new state.
	/// </summary>
	private void EventSkillIcon(){
		if(data.state == RoleItemState.locked){
			return;
		}
		if(data.state == RoleItemState.open){
			data.state = RoleItemState.select;
		}else if(data.state == RoleItemState.select){
			data.state = RoleItemState.open;
		}

		callback (index,data.state);
	}

	private void ClickSkill(){
		EventSkillIcon ();
	}
}
