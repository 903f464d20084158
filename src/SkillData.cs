/*
 * Describes a skill or buff shown for a fighter: its level, icon, name, price, state and flags.
 * Static methods return fixed lists of skill names, skill icon names and buff icon names.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 技能 数据实体类
/// </summary>
public class SkillData {
	
	public int level;
	public string iconName;
	public string skillName;
	public int price;
	public SkillItemState state;
	public bool isBuff;
	public bool isLottery;
	
	public SkillData(){}
	
	//普通技能
	public SkillData(int level,string skillName,string iconName , int price , SkillItemState state , bool isBuff) {
		this.level = level;
		this.iconName = iconName;
		this.skillName = skillName;
		this.price = price;
		this.state = state;
		this.isBuff = isBuff;
	}
	
	//BUFF 加成技能
	public SkillData(int level ,string skillName ,int price , SkillItemState state , bool isBuff) {
		this.level = level;
		this.skillName = skillName;
		this.price = price;
		this.state = state;
		this.isBuff = isBuff;
	}
	
	//根据技能Icon得到对应的技能名
	public static List<string> getSkillName () {
		
		List<string> list = new List<string> ();
		
		list.Add("狼牙棒");
		list.Add("鸡腿");
		list.Add("闪电");
		list.Add("毒药");
		list.Add("拳击手套");
		list.Add("磁铁");
		
		return list;
	}
	
	//根据技能名得到对应的技能Icon
	public static List<string> getIconName () {
		
		List<string> list = new List<string> ();
		
		list.Add("skill_mace");
		list.Add("skill_chicken");
		list.Add("skill_thunder");
		list.Add("skill_poison");
		list.Add("skill_fist");
		list.Add("skill_magnet");
		
		return list;
	}
	
	//根据BUFF技能名得到对应的BUFF技能Icon
	public static List<string> getBuffName () {
		
		List<string> list = new List<string> ();
		
		list.Add("buff_burger");
		list.Add("buff_fist");
		list.Add("buff_taiji");
		
		return list;
	}
	
}
