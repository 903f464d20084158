/*
 * Keeps the game's screen stack in a static list of BaseController. Index 0 is the root screen and
 * the last entry is the one in front, and navigation methods push, hide, destroy and restore
 * controllers on that list. The list and the pending target name are static, so they outlive this
 * scene object. TurnBackScene or TurnNextMoudle can therefore record a target before a scene load,
 * and InitUIList, run from Start, returns to it or else builds a fresh root. Most navigation calls
 * do nothing unless isInitView is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIManager : MonoBehaviour {


	/// <summary>
	/// Gates Start's setup and, through CheckCurIsMainGame, most navigation methods.
	/// </summary>
	public bool isInitView;
	GameObject goVersion;

	public SoundManager soundManager;


	
	/// <summary>
	/// Static, so the stack survives scene reloads even though the UIManager component is
	/// recreated.
	/// </summary>
	static List<BaseController> UIList;
	/// <summary>
	/// Name of the controller to return to after the next scene load. It is compared against
	/// controller.name and cleared once used.
	/// </summary>
	static string nextSceneName;
	static object nextSceneObject;

	GameObject topMoudle;
	public bool topMoudleIsExit ;

	// Use this for initialization
	void Start () {
		if (isInitView) {
			initView();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void initView() {
		InitUIList ();
		InitVersion();
	}


	/// <summary>
	/// Creates the version panel only once, from the light prefab path that the "001" code selects.
	/// </summary>
	void InitVersion() {
		if(goVersion == null) {
			goVersion = ShowPanel("Other/Prefab_Version","001");
			goVersion.GetComponent<VersionView> ().lbversion.text = Global.version;
		}
	}

	/// <summary>
	/// Re-reads Global.version from PlayerPrefs on every call, so the label reflects a newly saved
	/// version.
	/// </summary>
	public void UpdateVersionView(){
		InitVersion();
		goVersion.GetComponent<VersionView> ().lbversion.text = Global.version;
	}
	
	void InitUIList () {
		
		Debug.Log (nextSceneName + "--是否是从上一个场景跳转过来:" + (nextSceneName == null? "no" : "yes"));

		// Returns to a recorded controller only if it is still on the stack above the root. The
		// search goes from the top down to index 1, and index 0 is never checked.
		if (nextSceneName != string.Empty && nextSceneName != null && UIList != null && UIList.Count > 0) {
			for (int i = UIList.Count - 1; i > 0; i--) {
				BaseController controller  = UIList [i];
				if (controller.name == nextSceneName) {
					ToMoudle (nextSceneName, nextSceneObject);
					// Cleared so that a later scene load does not return to the same controller
					// again.
					nextSceneName = string.Empty;

					AfterCreateFirstModle();
					// Returning here keeps the existing stack instead of building a new root.
					return;
				}
			}
			
		} 
		
		// With no matching target, the stack is rebuilt from scratch. The root is the main menu
		// when a user is logged in and the start screen otherwise.
		if (Global.USER_DATA != null) {
			CreateFirstMoudle (new UIMainMenuController ());
		} else {
			CreateFirstMoudle( new StartGameController() );

		}

		AfterCreateFirstModle ();
	}

	void AfterCreateFirstModle() {
		Debug.Log (" 加载场景完毕的时候触发  after 事件  ");

		WaterLines.CreateWaterLines();

		GlobalManager.instance.toasttaskController.CheckDelayToast ();
	}


	bool CheckCurIsMainGame() {
		return isInitView;
	}
	
	// 退回到最上层的界面
	public static void TurnBackScene(string name,object obj = null) {
		nextSceneName = name;
		nextSceneObject = obj;
	}

	//导航方法
	public void TurnNextMoudle(BaseController nextMoudle , string className){
		UIList.Add (nextMoudle);
		nextSceneName = className;
	}
	
	/// <summary>
	/// Creates the list on first use, destroys everything on it, and then pushes and initializes
	/// the new root.
	/// </summary>
	public void CreateFirstMoudle(BaseController moudle) {

		if (!CheckCurIsMainGame ())
			return;

		if (UIList == null) {
			UIList = new List<BaseController>();
		}

		ClearMoudle();

		UIList.Add (moudle);
		moudle.DoInit ();

	}

	/// <summary>
	/// Destroys controllers from the top down, then the shared top bar. Unity's overloaded null
	/// check treats the destroyed bar as null afterwards.
	/// </summary>
	void ClearMoudle() {
		for (int i = UIList.Count - 1; i >= 0; i --) {
			UIList[i].DoDestory();
			UIList.Remove(UIList[i]);

		}

		if (topMoudle != null) {
			Destroy(topMoudle);
			topMoudleIsExit = false;
		}
	}

	/// <summary>
	/// Hides the current screen with DoHide(false) before pushing and initializing the new one. The
	/// stack must not be empty.
	/// </summary>
	public BaseController NextMoudleForNewMoudle(BaseController nextMoudle) {

		if (!CheckCurIsMainGame ())
			return null;

		getCurUIController().DoHide (false);
		
		UIList.Add (nextMoudle);
		nextMoudle.DoInit ();
		return nextMoudle;
	}

	/// <summary>
	/// Keeps the screen behind visible in window mode via DoHide(true). This method does not check
	/// isInitView.
	/// </summary>
	public BaseController NextMoudleForNewWin(BaseController nextMoudle) {
		getCurUIController().DoHide (true);
		
		UIList.Add (nextMoudle);
		nextMoudle.DoInit ();
		return nextMoudle;
	}
	public BaseController NextMoudle(BaseController nextMoudle) {

		if (!CheckCurIsMainGame ())
			return null;
		
		// A full module always takes the module path. A window opens as an overlay only when the
		// current top is a full module; a window over another window takes the module path.
		if (nextMoudle.type == MoudleType.moulde) {
			return NextMoudleForNewMoudle(nextMoudle);
		} else {

			if(getCurUIController().type == MoudleType.moulde){
				return NextMoudleForNewWin(nextMoudle);
			} else {
				return NextMoudleForNewMoudle(nextMoudle);
			}
		}
	}
	
	//连续多个导航页面
	public void NextMoudleForMoudles(List<BaseController> nextMoudles) {

		if (!CheckCurIsMainGame ())
			return;

		getCurUIController().DoHide (false);
		for (int i = 0; i < nextMoudles.Count; i ++) {
			UIList.Add(nextMoudles[i]);
		}

		
		nextMoudles[nextMoudles.Count - 1].DoInit();
	}

	/// <summary>
	/// Same as NextMoudleForMoudles, except the current screen is not hidden first.
	/// </summary>
	public void NextMoudleForWinMoudles(List<BaseController> nextMoudles) {
		if (!CheckCurIsMainGame ())
			return;

		for (int i = 0; i < nextMoudles.Count; i ++) {
			UIList.Add(nextMoudles[i]);
		}
		
		
		nextMoudles[nextMoudles.Count - 1].DoInit();
	}

	//替换当前界面
	public void GoMoudle(BaseController nextMoudle) {

		if (!CheckCurIsMainGame ())
			return;

		for (int i = UIList.Count - 1; i > 0; i --) {
			UIList[i].DoDestory();
			UIList.RemoveAt(i);
		}

		NextMoudle (nextMoudle);


	}
	
	//回退到指定页面,并没有销毁掉其他页面
	public BaseController ToMoudle(string controllerName, object obj = null) {
		if (!CheckCurIsMainGame ())
			return null;

		Debug.Log (nextSceneName);
		// For example, with a stack of [Main, A, B, C] and the name "A", C and then B are
		// destroyed and A gets DoinitBack(obj). If nothing matches, nothing is removed and null is
		// returned.
		for (int i = UIList.Count - 1; i > 0; i --) {
			BaseController controller  = UIList[i];
			if (controller.name == controllerName) {
				for(int j = UIList.Count - 1; j > i ; j --){
					UIList[j].DoDestory();
					UIList.Remove(UIList[j]);
				}
				controller.DoinitBack(obj);
				return controller;
			}
		}
		return null;

	}

	/// <summary>
	/// Removes entries above index without calling DoDestory. It then calls DoinitBack on
	/// targetMoudle, which is not checked against the entry at index.
	/// </summary>
	public void ToMoudle(BaseController targetMoudle, int index) {
		if (!CheckCurIsMainGame ())
			return;

		for (int i = UIList.Count - 1; i > index;i -- ) {
			UIList.Remove(UIList[i]);
		}
		targetMoudle.DoinitBack(null);
	}

	//返回当前页面
	public void BackMoudle(BaseController subMoudle) {
		if (!CheckCurIsMainGame ())
			return;

		
		subMoudle.DoDestory();
		UIList.Remove(subMoudle);

		if (!isInitView)
			return;

		getCurUIController().DoShow(subMoudle);
	}

	/// <summary>
	/// Pops everything above the root, then shows the root with a null argument. The root must
	/// exist.
	/// </summary>
	public void BackMainMenu() {
		if (!CheckCurIsMainGame ())
			return;

		for (int i = UIList.Count - 1; i > 0; i --) {
			UIList[i].DoDestory();
			UIList.RemoveAt(i);
		}
		UIList[0].DoShow(null);
	}
	
	/// <summary>
	/// The top of the stack is the current screen. An empty stack makes this index -1, so the call
	/// fails.
	/// </summary>
	public BaseController getCurUIController() {
		return UIList[ UIList.Count - 1];
	}

	/// <summary>
	/// Destroys each controller's view but keeps the controllers on the stack, then frees unused
	/// assets and forces a garbage collection.
	/// </summary>
	public void release() {
		foreach (BaseController controller in UIList) {
			if(controller.view != null)
			{
			   Destroy (controller.view);
			   controller.view = null;
			}
		}

		Resources.UnloadUnusedAssets();
		System.GC.Collect ();
	}

	
	/// <summary>
	/// Reuses the existing top bar while the flag is set; otherwise it creates one.
	/// </summary>
	public UICommonTop CreateTopMoudle(GameObject go) {
		if (topMoudleIsExit) {
			return topMoudle.GetComponent<UICommonTop>();
		}else{
			return CreateTopMoudle();
		}
	}



	/// <summary>
	/// Only deactivates the bar. topMoudleIsExit stays true, so CreateTopMoudle later returns this
	/// same inactive bar.
	/// </summary>
	public void DontShowTopMoudle () {
		if(topMoudle != null){
			topMoudle.SetActive(false);
		}
	}


	UICommonTop CreateTopMoudle() {
		topMoudle = ShowPanel ("CommonTop/Prefab_UICommonTop","001");
		topMoudle.GetComponent<UICommonTop> ().InitView ();
		topMoudleIsExit = true;
		return topMoudle.GetComponent<UICommonTop> ();
	}

	//创建面板
	public GameObject ShowPanel(string name , string code) {
		if(code == "001"){
			GameObject obj = Resources.Load("PrefabLight/Moudle/" + name) as GameObject;
			GameObject go = NGUITools.AddChild(this.gameObject, obj);
			return go;
		}else{
			GameObject obj = Resources.Load("Prefab/" + name) as GameObject;
			GameObject go = NGUITools.AddChild(this.gameObject, obj);
			go.transform.localScale  = go.transform.localScale * 0.5f;
			return go;
		}
	}
	
	public GameObject ShowPanel(string name) {
		return ShowPanel (name, string.Empty);
	}

	/// <summary>
	/// Loads from Prefab/ under the given parent and leaves the scale unchanged.
	/// </summary>
	public GameObject ShowPanel(string name, GameObject gameObject) {
		
		GameObject obj = Resources.Load("Prefab/" + name) as GameObject;
		GameObject go = NGUITools.AddChild(gameObject, obj);
		return go;
	}

	static UIManager _instance;
	
	/// <summary>
	/// Finds the scene object named "UIManager" on first use. When it is missing, this returns null
	/// and searches again on the next access.
	/// </summary>
	public static UIManager instance {
		get {
			if (_instance == null) {
				GameObject go = GameObject.Find ("UIManager");

				if(go == null)
				{
					Debug.Log (" UIManager  can't  find  return  null  " );
					return _instance;

				}

				_instance = go.GetComponent<UIManager>();
			}
			
			return _instance;
		}
	}

	/// <summary>
	/// Returns null instead of failing when no UIManager object exists in the scene.
	/// </summary>
	public static GameObject getGameObject()
	{
		if (instance == null) {
			return null;
		}

		return instance.gameObject;
	}

	
	void OnDestroy()
	{
	}
}
