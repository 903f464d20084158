/*
 * Exposes static shortcuts that forward each call unchanged to the TemUserData singleton.
 */
using System.Collections.Generic;
public class MinUserData
{
	public MinUserData()
	{
	}

	public static UserData getCurUserData()
	{
		return TemUserData.instance.getCurUserData();
	}
	
	public static List<RoleData> getRoleList()
	{
		return TemUserData.instance.getRoleList();
	}
	public static List<SkillData> getSixSkillData()
	{
		return TemUserData.instance.getSixSkillData();
	}
}
