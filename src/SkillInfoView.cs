/*
 * Lists every skill explanation as a SkillItem row in a scroll view, taking the list from its
 * SkillInfoController.
 */
using UnityEngine;


using System.Collections.Generic;



public class SkillInfoView : BaseView

{

    public UIScrollView scrollView;

    public GameObject grid;

    public GameObject skillInfoItem;

    UIProgressBar progressBar;



    public override void InitView()

    {     

        FillData();
    }

    public void FillData()

    {

        List<SkillExplain> list = ((SkillInfoController)controller).GetData();

        // A null list leaves the grid empty.
        if (list != null)

        {

            foreach (SkillExplain e in list)

            {

                GameObject itemview = NGUITools.AddChild(grid, skillInfoItem);
                SkillItem si = itemview.GetComponent<SkillItem>();
                si.Name = e.name;
                si.Ico = e.resName;
                si.Info = e.explain;

            }

        }



    }



    void Start()

    {

        // Sets the vertical scroll bar to value 0 with full alpha when Unity starts the component.
        scrollView.verticalScrollBar.value = 0;

        scrollView.verticalScrollBar.alpha = 1;

    }

    public void Close()

    {

        // Destroying the panel's GameObject closes it.
        Destroy(gameObject);

    }



}
