/*
 * Queues toast messages in a static list shared by every controller instance and shows them one at
 * a time. Show appends a model and tries to display the head of the queue. ShowFirstModel builds a
 * view from a prefab under the UI root and passes it the head model, with ShowBack as the
 * callback. ShowBack removes that model, clears the busy flag and shows the next one.
 * CheckDelayToast restarts display for models still queued. The busy flag is per instance, while
 * the queue is static.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ToastTaskContrller  {
 
    /// <summary>
    /// Set while a view is on screen, so further Show calls only enqueue until ShowBack runs.
    /// </summary>
    private bool isShowing;
    private static List<ToastTaskModel> _listToast;
    public static List<ToastTaskModel> listToast {
        get {
            if (_listToast == null) {
                _listToast = new List<ToastTaskModel>();
            }
            return _listToast;
        }
    }
    public ToastTaskContrller() {
       
    }

    public void CheckDelayToast() {
        Debug.Log("检查是否有没显示的toast  listToast.Count:" + listToast.Count);
        if (listToast.Count > 0) {
            ShowFirstModel();
        }

    }

    public void Show(string content,string title) {
        ToastTaskModel model = new ToastTaskModel();
        model.content = content;
        model.title = title;
       
        listToast.Add(model);
        ShowFirstModel();
    }
    
    private void ShowFirstModel() {
        if (!isShowing && listToast.Count > 0) {
            ToastTaskView view = getNewView();
            // With no UI root the model stays queued and isShowing stays false, so a later Show or
            // CheckDelayToast can retry.
            if (view == null) {
                return;
            }
            isShowing = true;
            view.Show(listToast[0],ShowBack);
        }

    }

    void ShowBack(ToastTaskModel model){
        // Removes the first entry equal to the model the view finished with.
        listToast.Remove(model);
        isShowing = false;
        ShowFirstModel();
    }

  
    public ToastTaskView getNewView() {
        GameObject root = UIManager.getGameObject();
        if (root == null) {
            return null;
        }
        GameObject prefab = Resources.Load("PrefabLight/Moudle/Messager/Prefab_ToastTask") as GameObject;
        GameObject go = NGUITools.AddChild(root,prefab);
        return go.GetComponent<ToastTaskView>();
    }
}
