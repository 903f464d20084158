/*
 * Builds and updates the grid of role-head buttons and marks one of them as selected. A button
 * click becomes the clicked item's position, which is passed to the callback given to InitView.
 * The first InitView creates one prefab instance per model; later calls reuse those items in
 * place.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class MainMenu_RoleItem_Manager : MonoBehaviour {
	public UIGrid grid;

	private List<MainMenu_RoleItem> items;
	private Action<int> back;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void InitView(List<UIRoleModel> list,Action<int> back,int index){
		grid.Reposition ();
		this.back = back;
		if (items == null) {
			Create (list,index);
		} else {
			Refresh(list,index);
		}




	}

	/// <summary>
	/// Reuses items by position, so list must not be longer than the set of items Create made. Any
	/// items beyond list.Count keep their old data.
	/// </summary>
	private void Refresh(List<UIRoleModel> list,int index){
		for (int i = 0; i < list.Count; i++) {
			MainMenu_RoleItem item = items[i];
			item.InitView(list[i],ClickItemBack,i);

			if(i == index){
				item.ChangeState(true);
			}else{
				item.ChangeState(false);
			}
		}
		grid.Reposition ();
	}
	
	private void Create(List<UIRoleModel> list,int index){
		
		items = new List<MainMenu_RoleItem>();
		for (int i = 0; i < list.Count; i++) {
			GameObject go = AddItem(grid.gameObject);
			MainMenu_RoleItem item = go.GetComponent<MainMenu_RoleItem>();
			item.InitView(list[i],ClickItemBack,i);

			if(i == index){
				item.ChangeState(true);
			}else{
				item.ChangeState(false);
			}

			items.Add(item);
		}
		grid.Reposition ();
	}


	/// <summary>
	/// Clears every frame, then shows only the one at index, which must be within items.
	/// </summary>
	public void changeIndex(int index){
		for (int i = 0; i < items.Count; i++) {
			items[i].ChangeState(false);
		}
		items [index].ChangeState (true);
	}

	private void ClickItemBack(MainMenu_RoleItem clickitem){
		back (clickitem.ItemIndex);
	}


	public void ClickItem(GameObject go){
	}

	private GameObject AddItem(GameObject go){
		var prefab = Resources.Load("PrefabLight/Moudle/UIMainMenu/Prefab_BtnRoleHead") as GameObject;

		if (prefab != null) {
			return NGUITools.AddChild(go,prefab);
			
		} else {
			return null;
		}
	}

}
