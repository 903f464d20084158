/*
 * Frees unused assets and forces a garbage collection when the scene wakes. On losing focus it
 * opens the pause page, unless an object tagged NguiInGame exists or the page is already showing.
 */
using UnityEngine;

public class SceneInit : MonoBehaviour
{

    public PagePause pagePause;

    void Awake()
    {
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }
    void OnApplicationFocus(bool focus)
    {
        if (!focus)
        {
            {
                ShowPausePage();
            }
        }
    }
    public void ShowPausePage()
    {
        Debug.Log("ShowPausePage");
        GameObject goNguiIngame = GameObject.FindWithTag("NguiInGame");
        if (goNguiIngame == null)
        {
            if (pagePause.isOnShow == false)
                pagePause.Show();
        }

    }
}
