/*
 * A skill slot that shows a skill's name and icon and, when clicked, hands the stored skill to the
 * callback. The callback-only InitView leaves the stored skill as it was.
 */
using UnityEngine;
using System;
public class MainMenu_SkillItem : MonoBehaviour {

	public UILabel lbName;
	public UISprite spSkill;
	private UISkillItem skill;
	private Action<UISkillItem> back;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	//skill
	public void InitView(UISkillItem skill,Action<UISkillItem> back){
		this.back = back;
		this.skill = skill;

		lbName.text = skill.Name;
		spSkill.spriteName = skill.IconName;
	}

	public void InitView(Action<UISkillItem> back){
		this.back = back;
	}

	private void ClickItem(){
		UnityEngine.Debug.Log ("-----ClickItem");
		back (skill);
	}


}
