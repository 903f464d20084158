/*
 * Lazily instantiates a mask prefab under the UI root and caches its UIMask component in a static
 * field. Show and Hide toggle the whole mask object. Show(bool) toggles only the background sprite
 * and does not activate the object itself. listImask is a static registry of IMask objects,
 * created on the first add.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIMask : MonoBehaviour {

    public UISprite spBg;
    public static List<IMask> listImask;

    private static UIMask _mask;

    public static UIMask mask {
        get {
            if (_mask == null) {
                GameObject root = UIManager.getGameObject();
                // Returns null when there is no UI root, and the static Show and Hide then do
                // nothing.
                if (root == null) {
                    return null;
                }
                GameObject prefab = Resources.Load("PrefabLight/Moudle/Messager/Prefab_Mask") as GameObject;
                GameObject go = NGUITools.AddChild(root, prefab);
                _mask = go.GetComponent<UIMask>();
            }
            return _mask;

        }

    }

    public static void add (IMask mask){
        if (listImask == null) {
            listImask = new List<IMask>();
        }
        listImask.Add(mask);
    }

    public static void delete (IMask mask){
        if (listImask == null) {
            return;
        }
        // Removes every entry equal to the given mask, including duplicates added by repeated add
        // calls.
        listImask.RemoveAll((a)=>{return a.Equals(mask);});
    }

    public static void Show () {
        if (mask != null) {
            mask.gameObject.SetActive(true);
        }
    }

    public static void Show(bool isShowSp)
    {
        if (mask != null)
        {
            mask.spBg.gameObject.SetActive(isShowSp);
        }
    }

    public static void Hide () {
        if (mask != null) {
            mask.gameObject.SetActive(false);
        }
    }
}
