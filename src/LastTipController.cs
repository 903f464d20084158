/*
 * Opens the LastTip panel for one tip type. DoInit links the view and controller and copies the
 * type over before InitView runs, because InitView reads that type.
 */
using UnityEngine;

public class LastTipController : BaseController
{

    public LastTipType lastTipType;

    public LastTipController(LastTipType type)
    {
        lastTipType = type;
    }
    public LastTipController()
    {
    }

    public override void DoInit()
    {
        GameObject win = UIManager.instance.ShowPanel("LastTip/Prefab_LastTip", "001");
        LastTipView lastTipWin = win.GetComponent<LastTipView>();
        lastTipWin.lastTipType = lastTipType;
        view = lastTipWin;
        lastTipWin.controller = this;
        lastTipWin.InitView();
    }
}
