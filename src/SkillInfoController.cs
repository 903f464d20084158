/*
 * Opens the skill info panel, links its SkillInfoView to this controller and fills the view from
 * the static SkillExplain.SkillExplainList that GetData returns.
 */
using UnityEngine;


using System.Collections.Generic;



public class SkillInfoController : BaseController

{

    public SkillInfoController(GameObject parent)

    {

        GameObject prefab = UIManager.instance.ShowPanel("ToolTip/Prefab_SkillsInfo","001");
        view = prefab.GetComponent<SkillInfoView>();



        // The link must come before InitView, since FillData reaches GetData through controller.
        view.controller = this;

        view.InitView();

    }



    public List<SkillExplain> GetData()

    {

        return SkillExplain.SkillExplainList;

    }

}
