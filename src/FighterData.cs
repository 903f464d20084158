/*
 * Groups one fighter's role data with its skill list and its buff list. The parameterized
 * constructor stores the lists it is given without copying them.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 角色技能 数据
/// </summary>
public class FighterData {
	
	//代表着角色自己
	public RoleData roleData;
	public List<SkillData> skillList;
	public List<SkillData> buffList;

	public FighterData() {

	}

	public FighterData(RoleData roleData, List<SkillData> skillList, List<SkillData> buffList)
	{
		this.roleData = roleData;
		this.skillList = skillList;
		this.buffList = buffList;
	}
}
