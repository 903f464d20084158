/*
 * Opens the luck-draw panel and links its LuckDrawView back to itself. It holds the onBack
 * callback and the SkillData the view fills in. DoMoveBack returns to the previous module through
 * UIManager and destroys the panel.
 */
using UnityEngine;

public class LuckDrawController : BaseController
{
    public delegate void OnBack(int skill);
    public                     LuckDrawController.OnBack onBack = null;
    public                     LuckDrawView      view;
    public                     SkillData         skillData;

    public override void DoInit()
    {

        GameObject obj = UIManager.instance.ShowPanel("Prefab_LuckDraw");
        view = obj.GetComponent<LuckDrawView>();
        view.luckDrawCon = this;
        view.InitView();
    }
    /// <summary>
    /// Depends on DoInit having run, since view is only assigned there.
    /// </summary>
    public override void DoShow(BaseController subMoudle)
    {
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
}
