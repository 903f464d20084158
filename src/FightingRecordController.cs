/*
 * In its constructor, creates the fight-record panel from its prefab under the UI root, links its
 * view back to this controller and initialises it.
 */
using UnityEngine;

public class FightingRecordController : BaseController 
{
    public FightingRecordView view;
    public FightingRecordController()
    {
        GameObject prefab = NGUITools.AddChild(UIManager.instance.gameObject, Resources.Load("PrefabLight/Moudle/List/Prefab_FightingRecord") as GameObject);
        view = prefab.GetComponent<FightingRecordView>();
        view.controller = this;
        view.Init();
    }
}
