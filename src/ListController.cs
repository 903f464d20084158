/*
 * Controller for the opponent list panel. DoInit shows the panel, binds its ListView back to this
 * controller and lets the view request data. GetList is the reply handler for the opponent
 * request: it sorts by rank, stores the result in Global.CURR_RANKING and sets view.isGet so the
 * view redraws on its next Update. DoinitBack rebuilds the panel and, when passed true, opens the
 * PvP skill window on top.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ListController : BaseController
{
    public delegate void Back(object obj);
    public Back onBack = null;
    public Back onChallenge = null;
    public ListView                     view;
    public PVPFighterModel currFighterData = null;
    public override void DoInit()
    {
        GameObject obj = UIManager.instance.ShowPanel("List/Prefab_List", "001");
        view = obj.GetComponent<ListView>();
        view.listController = this;
        view.InitView();
    }
    public override void DoinitBack(object obj)
    {
        DoInit();
        if(obj != null)
        {
            // The cast throws if obj is anything other than a boxed bool.
            bool isback = (bool)obj;
            if (isback)
            {
                UISkillForPvPController UISkill = new UISkillForPvPController();
                // The skill window gets this controller, so its currFighterData and view stay
                // reachable from there.
                UISkill.dealfatherData(this);
                UIManager.instance.NextMoudleForNewWin(UISkill);
            }
        }
    }
    public override void DoShow(BaseController subMoudle)
    {
		if (view == null)
		{
			DoInit();
			return;
		}
        view.gameObject.SetActive(true);
    }
    public override void DoMoveBack()
    {
        UIManager.instance.BackMoudle(this);
        DoDestory();
    }
    public override void DoDestory()
    {
        GameObject.Destroy(view.gameObject);
    }
    public void SkillSelect()
    {
        UIManager.instance.NextMoudle(new UISkillSelectController());
    }
    public List<UserData> GetDate()
    {
        return null;
    }
    public void TestData(List<SkillExplain> list)
    {
        foreach (SkillExplain user in list)
        {
            Debug.Log(user.explain);
        }
    }
    public void GetList(int id,List<OppPlayer> list,int time)
    {
        list.Sort(new OppPlayerSort());
        Global.CURR_RANKING = new Ranking(id, list, time);
        // The flag is only polled in ListView.Update, so the grid is rebuilt on the next frame and
        // not inside this callback.
        view.isGet = true;
    }
}
public class OppPlayerSort : IComparer<OppPlayer>
{
    public int Compare(OppPlayer x, OppPlayer y)
    {
        // Sorts ascending by rank; for example, ranks 5, 2, 9 come out as 2, 5, 9.
        return x.rank.CompareTo(y.rank);
    }
}
