/*
 * Lets a new player pick one of six heads and a name. InitView creates six head items, each
 * reporting its 1-based id through ClickItemBack, and changeSelect keeps exactly one of them
 * highlighted. ClickCreateName refuses an empty name and otherwise passes the name and the chosen
 * head id to the main start view.
 */
using UnityEngine;
using System.Collections.Generic;

public class StartGameCreateNameView : MonoBehaviour
{

    public UIInput inputName;

    public StartGameView mainView;

    public UIGrid goGrid;

    public int id;

    List<StartGameHeadItemView> list;
    #region 生命周期函数
    /// <summary>
    /// Use this for initialization
    /// </summary>
    void Start()
    {
        this.InitView();
    }

    /// <summary>
    /// Update is called once per frame
    /// </summary>
    void Update()
    {

    }
    #endregion
    public void InitView()
    {
        // Matches the head that is preselected below, so creating a name without clicking a head
        // uses head 1.
        id = 1;
        GameObject headItemPrefab = Resources.Load("PrefabLight/Moudle/StartGame/Prefab_StartGameHeadItem") as GameObject;
        list = new List<StartGameHeadItemView>();
        for (int i = 0; i < 6; i++)
        {
            

            GameObject go = NGUITools.AddChild(gameObject, headItemPrefab);
            go.transform.parent = goGrid.transform;

            StartGameHeadItemView view = go.GetComponent<StartGameHeadItemView>();
            view.InitView(ClickItemBack, i+1, i == 0);

            list.Add(view);
        }

        

        // The items were reparented under the grid, so this lays all six of them out.
        goGrid.Reposition();

        changeSelect(1);
    }
    void changeSelect(int id)
    {
        for (int i = 0; i < 6; i++)
        {
            list[i].changeState(false);
        }
        // id must be between 1 and 6 because it maps to list index id-1; for example, head 3
        // highlights list[2].
        list[id-1].changeState(true);
    }
    void ClickItemBack(int headId)
    {
        id = headId;

        changeSelect(id);
    }

    void ClickCreateName()
    {

        if (inputName.value.Length == 0)
        {
            GlobalManager.instance.messageController.Show("勇者，请报上你的大名");
            return;
        }


        mainView.EventCreateNameViewCreate(inputName.value, id);
    }

    void ClickRandomName()
    {
        inputName.value = new StartGameNameFont().getNameByRandom();
    }
}
