/*
 * Opens and reopens the section map screen. DoInit shows the section panel and links its
 * SectionView to this controller. DoinitBack does the same when returning from another screen,
 * reading a tag that can hold a floor and section to go to or ask for the skill-select chain.
 * DoShow and DoHide switch SectionView's static touch flag.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class SectionController : BaseController
{

    /// <summary>
    /// -1 means no target; DoinitBack resets both before parsing its tag.
    /// </summary>
    public int sectionId = -1;
    public int floor = -1;

    public Action LoadFinish;

    public SectionController() : base()
    {

    }

    public SectionController(int floor, int sectionId)
    {
        this.floor = floor;
        this.sectionId = sectionId;
    }

    override public void DoInit()
    {
        	Debug.Log("-------------DoInit----");
		GameObject sectionPanel = UIManager.instance.ShowPanel("Section/Prefab_Section","001");
		UIManager.instance.CreateTopMoudle(sectionPanel);
		view = sectionPanel.GetComponent<SectionView>();
		view.controller = this;
		view.InitView();
    }

    override public void DoinitBack(System.Object obj)
    {
        Debug.Log("-------------DoinitBack----");
        GameObject sectionPanel = UIManager.instance.ShowPanel("Section/Prefab_Section", "001");
        UIManager.instance.CreateTopMoudle(sectionPanel);
        floor  = -1;
        sectionId = -1;
        if (obj != null)
        {
            // A non-string object makes this cast throw.
            string strTag = (string)obj;
            if (strTag.StartsWith("LevelIntro"))
            {
                Debug.Log("levelIntro:" + strTag);
            
                // A tag such as "LevelIntro.3.12" gives floor 3 and sectionId 12; missing or
                // non-numeric parts throw.
                string[] strs = strTag.Split('.');
                floor = int.Parse(strs[1]);
                sectionId = int.Parse(strs[2]);
            }
            else if (strTag == "UISkillSelect")
            {
                // Reopens the level intro and then skill selection, in that order.
                List<BaseController> list = new List<BaseController>();
                list.Add(new UILevelIntroControl());
                list.Add(new UISkillSelectController());
                UIManager.instance.NextMoudleForWinMoudles(list);
            }
        }

        // The targets are stored on the view before InitView runs.
        SectionView sectionView = sectionPanel.GetComponent<SectionView>();
        sectionView.toFloor = floor;
        sectionView.toSectionId = sectionId;
        view = sectionView;
        view.controller = this;
        view.InitView();
    }

    public override void DoShow(BaseController subMoudle)
    {
        base.DoShow(subMoudle);

        SectionView.SetTouch();
        Debug.Log("doShow!!");
    }

    public override void DoHide(Boolean isHide)
    {
        base.DoHide(isHide);
        SectionView.isTouch = false;
    }
}
