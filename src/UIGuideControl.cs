/*
 * Opens the guide panel prefab, links its UIGuideView back to this controller and initialises it.
 */
using UnityEngine;

public class UIGuideControl : BaseController {
    public override void DoInit ()
    {
        GameObject obj = UIManager.instance.ShowPanel("Guide/Prefab_Guide", "001");
        view = obj.GetComponent<UIGuideView>();

        view.controller = this;
        view.InitView();
    }
}
