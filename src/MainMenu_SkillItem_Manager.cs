/*
 * Fills up to three skill slots. When a slot is clicked, its icon and description appear in a tip
 * that hides itself two seconds later. Clicking again while a hide is pending cancels the old
 * timer, so the two seconds restart from the latest click.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class MainMenu_SkillItem_Manager : MonoBehaviour {
	public List<MainMenu_SkillItem> items;
	public GameObject goTip;//Sprite Icon   Lable Desc

	public UISprite spSkillIcon;
	public UILabel lbSkillDec;

	private int itemParseState ;//0  hidden   2delay hide


	private TweenAlpha ta;
	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void InitView(List<UISkillItem> list){
		for (int i = 0; i < list.Count; i++) {
			// Stops at the fourth entry, so only slots 0 to 2 are filled, and items must hold at
			// least min(list.Count, 3) slots.
			if(i>2){
				UnityEngine.Debug.Log("count  is  >3");
				break;
			}
			items[i].InitView(list[i],ItemClickBack);
		}
	}

	private void ItemClickBack(UISkillItem item){
		UnityEngine.Debug.Log ("-------");
		spSkillIcon.spriteName = item.IconName;
		lbSkillDec.text = item.Desc;

		if (itemParseState == 2) {
			CancelInvoke("ItemParse2");
		} 
		ItemParse1();

	}

	private void ItemParse1(){
		itemParseState = 2;
		goTip.SetActive (true);
		Invoke ("ItemParse2",2f);


	}

	private void ItemParse2(){
		goTip.SetActive (false);
		itemParseState = 0;
		
	}

}
