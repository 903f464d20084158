/*
 * Wraps a single MessagerView dialog and forwards each Show, ShowContent and Finish call to it.
 * The view is created lazily under the UI root the first time it is needed. When no root exists,
 * calls log a message or do nothing.
 */
using UnityEngine;

public class MessageController {

    MessagerView _view;
	// Use this for initialization
	public MessageController () {
	}

    public void ShowContent(string content)
    {
        if (view != null)
        {
            view.ShowContent(content); 
        }
        else
        {
            Debug.Log(" MessagerView is null");
        }
    }

    public void Finish()
    {
        if (view != null)
        {
            view.Finish();
        }
    }
	
    public void Show(string content)
    {
        // Passes an empty title, which the view replaces with its default title text.
        Show(string.Empty, content, null);
    }
    public void Show(string content,System.Action actionOK)
    {
        Show(string.Empty, content, actionOK );
    }
	public void Show(string title,string content,System.Action actionOK)
	{
	    if(view!=null)
	    {
	        view.Show(title, content, actionOK);
	    }else{
            Debug.Log(" MessagerView is null");
	    }
	}
    public void Show(string title, string content, System.Action actionOK, System.Action actionCanel)
    {
        if (view != null)
        {
            view.Show(title, content, actionOK, actionCanel);
        }
        else
        {
            Debug.Log(" MessagerView is null");
        }
    }

    public MessagerView view {
        get {
            // MessagerView is a UnityEngine.Object, so once Finish destroys it this check becomes
            // true and the next access builds a fresh dialog.
            if (_view == null)
            {
                GameObject root = UIManager.getGameObject();
                // With no UI root the property returns null and no dialog is created.
                if (root == null) {
					return null;
				}
                GameObject prefab = Resources.Load("PrefabLight/Moudle/Messager/Prefab_messager") as GameObject;
                _view = NGUITools.AddChild(root, prefab).GetComponent<MessagerView>();
            }
            return _view; 
        }
    }
}
