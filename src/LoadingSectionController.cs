/// <summary>
/// Opens the section loading panel prefab under the name "001" and calls Init on its view, which
/// destroys the panel after five seconds.
/// </summary>
public class LoadingSectionController : BaseController {
    #region 系统函数
	public LoadingSectionController () {
        UnityEngine.GameObject obj = UIManager.instance.ShowPanel("Loading/Prefab_LoadingSection", "001");
        LoadingSectionView view = obj.GetComponent<LoadingSectionView>();
        view.Init();
	}
    #endregion
}
