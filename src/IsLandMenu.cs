/*
 * Keeps chapter and section menu state in one lazily created shared instance. That state covers
 * the page objects, the chosen chapter and section ids, and progress copied from Global.extra when
 * the instance is built. CloneChapterAndSection instantiates both pages under a parent and shows
 * one, and the Show and Hide methods then toggle those instances.
 */
using System.Collections.Generic;
using UnityEngine;

public class IsLandMenu
{
    //章节页面预制
    public GameObject prefabChapter;
    //关卡页面预制
    public GameObject prefabSection;
    //记录章节中的章节数
    public int chapterId;
    //记录关卡页面中的章节数
    public int sectionId;

    public UIIsLandMenuControl instanceControl;

    public int lastTimeChapterId;
    public int lastTimeSectionId;

    /// <summary>
    /// Created on the first GetInstance call; later calls return the same object.
    /// </summary>
    private static IsLandMenu instance = null;

    public int starForThisSection;

    public List<SectionInfo> sectionInfo ;
    public int maxChapter;
    public int maxSection;
    public bool isMaxThan;

    /// <summary>
    /// The progress fields keep their defaults if Global.extra is null when the instance is first
    /// made.
    /// </summary>
    public IsLandMenu()
    {
        if (Global.extra != null)
        {
            sectionInfo = Global.extra.careerInfo;
            maxChapter = Global.extra.maxChapter;
            maxSection = Global.extra.maxSection;
        }
    }
    public static IsLandMenu GetInstance()
    {

        if (instance == null)
        {
            instance = new IsLandMenu();
        }
        return instance;
    }
    

    //type为 0 是开始时为章节主页面而准备，1是为关卡页而准备
    public void CloneChapterAndSection(GameObject parent,int type)
    {
        //将创建出的克隆体作为这个脚本挂载的节点的字物体
        prefabChapter= NGUITools.AddChild(parent, prefabChapter);
        // Both fields now refer to the clones rather than the prefabs, so Show and Hide act on the
        // instances.
        prefabSection = NGUITools.AddChild(parent, prefabSection);

        //将克隆体的位置设为父节点的中心点
        Vector3 center = new Vector3(0, 0, 0);
        prefabSection.transform.localPosition =center;
        prefabChapter.transform.localPosition = center;

        //根据type判断将那一页显示
        if (type == 0)
        {
            // Any type other than 0 shows the section page.
            prefabChapter.SetActive(true);
            prefabSection.SetActive(false);
        }
        else
        {
            prefabChapter.SetActive(false);
            prefabSection.SetActive(true);
        }
        
    }

    public void ShowChapter()
    {
        prefabChapter.SetActive(true);
    }

    public void HideChapter()
    {
        prefabChapter.SetActive(false);
    }

    public void ShowSection()
    {
        prefabSection.SetActive(true);
    }

    public void HideSection()
    {
        prefabSection.SetActive(false);
    }
    //记录下章节Id
    public void GetChapterId(int chaId)
    {
        chapterId = chaId;
    }

    //记录下关卡Id
    public void GetSectionId(int secId)
    {
        sectionId=secId;
    } 
    
    

}
