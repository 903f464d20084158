/*
 * One role-head button in the main menu's role strip. It shows a gray or light head sprite
 * depending on whether the role is locked, and shows or hides a selection frame. When clicked, it
 * passes itself to the callback given in InitView. InitView must run before a click or
 * ChangeState, because it sets ItemIndex and the callback.
 */
using UnityEngine;
using System;

public class MainMenu_RoleItem : MonoBehaviour {
	public UISprite spRoleImage;
	public UISprite spSelectImage;
	private Action<MainMenu_RoleItem> btnBack;
	private UIRoleModel model;
	public int index__;
	public int ItemIndex;


	// Use this for initialization
	void Start () {


	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void InitView(UIRoleModel model,Action<MainMenu_RoleItem> back,int index){
		UnityEngine.Debug.Log("---------------" + model.id);
		index__ = model.id;
		btnBack = back;
		ItemIndex = index;

		if (model.isLock) {
			spRoleImage.spriteName = model.roleInfo.HeadGray;
		} else {
			spRoleImage.spriteName = model.roleInfo.HeadLight;
		}


		this.model = model;
	}

	/// <summary>
	/// The frame sprite depends only on ItemIndex: positions 0, 3, 4 and 7 each get their own
	/// sprite, and every other position gets the default. The state argument only sets whether the
	/// frame is visible.
	/// </summary>
	public void ChangeState(bool state){
		if (ItemIndex == 0) {
			this.spSelectImage.spriteName = "Check box_04";
		}else if (ItemIndex == 3) {
			this.spSelectImage.spriteName = "Check box_03";
		}else if(ItemIndex == 4){
			spSelectImage.spriteName = "Check box_05";
		}else if(ItemIndex == 7){
			this.spSelectImage.spriteName = "Check box_02";
		}
       else {
			this.spSelectImage.spriteName = "Check box_01";
		}
		
	
		this.spSelectImage.gameObject.SetActive (state);
	}

	private void ClickItem(){
	 


		if (btnBack != null) {
			btnBack(this);
		} else {
			UnityEngine.Debug.Log("this back is null ");
		}

	}



}
