/*
 * Shows the PVP fight history: Init asks ReqPVP for the log list and passes FillData as the
 * callback, which adds one record item prefab under the grid for each log.
 */
using System.Collections.Generic;
using UnityEngine;

public class FightingRecordView : MonoBehaviour {

    public FightingRecordController controller;

    public GameObject grid;

    public void Init()
    {
        ReqPVP req = new ReqPVP();
        req.QueryPvpHistory(FillData);
    }

    public void FillData(List<TinyPvpLog> list)
    {
        if (list != null)
        {
            foreach (TinyPvpLog log in list)
            {
                GameObject item = NGUITools.AddChild(grid, (GameObject)Resources.Load("PrefabLight/Moudle/List/Prefab_FightingRecordItem"));
                FightingRecordItem recordItem = item.GetComponent<FightingRecordItem>();
                recordItem.tinyPvpLog = log;
            }
        }
        // Runs even when the list is null, so the grid is still laid out and is simply empty.
        grid.GetComponent<UIGrid>().Reposition();
    }

    /// <summary>
    /// Close this instance.
    /// </summary>
    public void Close()
    {
        Destroy(this.gameObject);
    }

}
