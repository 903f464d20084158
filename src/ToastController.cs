/*
 * Queues toasts and shows them one at a time. Show appends a model and tries to display the head
 * of the queue. ShowFirstModel acts only when nothing is showing, and it gives the view ShowBack,
 * which drops the finished model and shows the next one.
 */
using UnityEngine;
using System.Collections.Generic;

public class ToastInfoModel
{
	public string content;
	public ToastDirection direction;
}

public class ToastController
{
	/// <summary>
	/// Set only after a view is created, so a failed view creation leaves the queue able to retry.
	/// </summary>
	bool isShowing = false;

	List<ToastInfoModel> _listToast;
	public List<ToastInfoModel> listToast {
		get {
			if (_listToast == null) {
				_listToast = new List<ToastInfoModel> ();
			}
			return _listToast;
		}
	}

	/// <summary>
	/// 检查是否有需要显示的toast
	/// </summary>
	public void CheckDelayToast(){
		// Retries models left queued, for example when no UI root existed at the time they were
		// added.
		if (listToast.Count > 0){
			Debug.Log("ToastController  CheckToast");
			ShowFirstModel ();
		}
	}
	public void Show(string content){
		Show (content, ToastDirection.down);
	}

	public void Show(string content,ToastDirection direction)
	{
		ToastInfoModel model = new ToastInfoModel ();
		model.content = content;
		model.direction = direction;
		listToast.Add (model);
		ShowFirstModel ();
	}

	void ShowFirstModel()
	{
		if (!isShowing && listToast.Count > 0) {
			ToastView view = getNewView ();

			if(view==null){
				Debug.Log("toast  --  view  is  null"+listToast.Count);
				// Returns with the model still queued and isShowing still false.
				return;
			}
			isShowing = true;
			view.Show (listToast [0], ShowBack);
		}

	}
	void ShowBack(ToastInfoModel model)
	{
		// The model is removed by reference, so the one shown is the one removed even if others
		// were added meanwhile.
		listToast.Remove (model);
		isShowing = false;
		ShowFirstModel ();

	}
	/// <summary>
	/// 创建新的 toast 视图
	/// </summary>
	/// <returns>The new view.</returns>
	public ToastView getNewView(){
		GameObject root = UIManager.getGameObject();
        if (root == null) {
			return null;
		}
        GameObject prefab = Resources.Load("PrefabLight/Moudle/Messager/Prefab_Toast") as GameObject;
        return NGUITools.AddChild(root, prefab).GetComponent<ToastView>();
	}
}
