/*
 * Opens the task reward window, wires its view and items, and passes back as the window's close
 * callback.
 */
using UnityEngine;
using System;

public class WinTaskRewardController : BaseController 
{
    public WinTaskRewardController(Action back)
    {
        GameObject panel = UIManager.instance.ShowPanel("Task/Prefab_WinTaskReward", "001");

        view = panel.GetComponent<WinTaskRewardView>();
        
        view.controller = this;
        view.InitView();
        panel.GetComponent<WinTaskRewardView>().winBack = back;
    }
}
