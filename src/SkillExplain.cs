/*
 * Describes one skill by id, name, resource name and text, and exposes the skill list, which is
 * taken from XmlSysConfig on first access and cached in a static field.
 */
using System.Collections.Generic;

/// <summary>
/// 技能说明。
/// </summary>
public class SkillExplain
{
    public int id;

    public string name;

    /** 资源名。 */
    public string resName;

    public string explain;

    private static List<SkillExplain> skillExplainList;

    public static List<SkillExplain> SkillExplainList
    {
        get
        {
            if (skillExplainList == null)
            {
                skillExplainList = XmlSysConfig.SkillExplainList;
            }

            return skillExplainList;
        }
    }
}
