/*
 * Fills one tab's grid on the achievement panel with item prefabs built from the achievement list
 * the server returns. Start subscribes to the new-achievement event, loads the explanation table
 * and sends a query. The GetAchList callback creates the items, repositions the grid and
 * re-enables this tab's button. With achiType 0 the list shows every achievement, reached ones
 * first. Types 1 to 3 keep only ids whose first digit matches. Each of the four tab instances
 * bumps the shared view.count, and once all four have loaded only the All page stays at full
 * scale.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CreateAchievement : MonoBehaviour
{
    /// <summary>
    /// Pages are hidden by shrinking them to a tiny scale, so their objects stay active.
    /// </summary>
    private Vector3 hiddenScale = new Vector3(0.001f, 0.001f, 0.001f);
    private Vector3 shownScale = new Vector3(1, 1, 1);

    public UIAchievementView view;

    public GameObject parentObj;

    public GameObject prefab_AchievementItem;

    /// <summary>
    /// Type 0 lists every achievement. Types 1, 2 and 3 keep ids whose first decimal digit equals
    /// the type.
    /// </summary>
    public int achiType;

    private List<AchievementExplain> achiExplainList;

    private int itemCount;
    /// <summary>
    /// Holds the filtered entries for the current build. It is cleared at the start of each
    /// filtered build.
    /// </summary>
    List<Ach> categoryList = new List<Ach>();
    // Use this for initialization
    public void Start()
    {
        // Every new-achievement push rebuilds this tab's list through RefreshAchievement.
        GlobalManager.instance.eventController.PushNewAchievementEvent += this.RefreshAchievement;
        this.achiExplainList = AchievementExplain.GetAchievementExplainList;
        ReqAch reqAch = new ReqAch();
        // The items are built only when GetAchList is called back with the result.
        reqAch.QueryAch(this.GetAchList);

    }

    /// <summary>
    /// Disables all four tab colliders so the tabs cannot be switched during the rebuild. Each
    /// instance re-enables its own tab in ShowByTabValue once its list has been rebuilt.
    /// </summary>
    private void RefreshAchievement(List<int> list)
    {

        try
        {
            this.view.tabAllObj.GetComponent<BoxCollider>().enabled = false;
            this.view.tabPersonObj.GetComponent<BoxCollider>().enabled = false;
            this.view.tabPveObj.GetComponent<BoxCollider>().enabled = false;
            this.view.tabPvpObj.GetComponent<BoxCollider>().enabled = false;

            if (this.parentObj.transform.childCount > 0)
            {
                // Destroy takes effect at the end of the frame, so childCount and the child
                // indices stay stable during this loop.
                for (int i = 0; i < this.parentObj.transform.childCount; i++)
                {
                    UnityEngine.Object.Destroy(this.parentObj.transform.GetChild(i).gameObject);
                }
            }

            this.achiExplainList = AchievementExplain.GetAchievementExplainList;
            ReqAch reqAch = new ReqAch();
            reqAch.QueryAch(this.GetAchList);
        }
        catch (Exception)
        {
        }
    }


    /// <summary>
    /// The items must exist before Reposition runs, or the grid would lay out an empty or stale
    /// set.
    /// </summary>
    private void GetAchList(List<Ach> achList)
    {
        this.CreateItemByType(achList);

        UIGrid grid = this.parentObj.GetComponent<UIGrid>();
        grid.Reposition();
        this.ShowByTabValue();
    }

    /// <summary>
    /// Scans the whole table, so with duplicate ids the last match wins. It returns null when
    /// nothing matches, and CreateItem then fails on achiExplain.name, so every achId needs an
    /// entry.
    /// </summary>
    private AchievementExplain GetAchievementExplainInfoByAchId(int achId)
    {
        AchievementExplain result = null;
        foreach (AchievementExplain current in this.achiExplainList)
        {
            if (current.id == achId)
            {
                result = current;
            }
        }
        return result;
    }

    /// <summary>
    /// Chooses the tab from this GameObject's name. Any name other than the four cases re-enables
    /// no tab and leaves count unchanged.
    /// </summary>
    private void ShowByTabValue()
    {
        string name = base.gameObject.name;
        switch (name)
        {
            case "AllInfo":
                this.view.tabAllObj.GetComponent<BoxCollider>().enabled = true;
                this.view.count++;
                this.HideOther();
                break;
            case "PersonInfo":
                this.view.tabPersonObj.GetComponent<BoxCollider>().enabled = true;
                this.view.count++;
                this.HideOther();
                break;
            case "PVEInfo":
                this.view.tabPveObj.GetComponent<BoxCollider>().enabled = true;
                this.view.count++;
                this.HideOther();
                break;
            case "PVPInfo":
                this.view.tabPvpObj.GetComponent<BoxCollider>().enabled = true;
                this.view.count++;
                this.HideOther();
                break;
        }
    }

    /// <summary>
    /// count reaches 4 when all four lists have finished their first load. Later rebuilds push it
    /// past 4, so the pages are not reset again.
    /// </summary>
    private void HideOther()
    {
        if (this.view.count == 4)
        {
            this.view.pveObj.transform.localScale = this.hiddenScale;
            this.view.pvpObj.transform.localScale = this.hiddenScale;
            this.view.personObj.transform.localScale = this.hiddenScale;
            this.view.allObj.transform.localScale = this.shownScale;
        }
    }

    /// <summary>
    /// Type 0 sorts the list in place and numbers items from 1. For other types, fewer than 9
    /// filtered items turn off drag scrolling on every child. For example, 5 items cannot be
    /// dragged.
    /// </summary>
    private void CreateItemByType(List<Ach> achList)
    {
        if (this.achiType == 0)
        {
            this.OrderList(achList);
            for (int i = 0; i < achList.Count; i++)
            {
                if (this.achiType == 0)
                {
                    this.CreateItem(achList[i], i + 1, achList.Count - 1 == i);
                }
            }
        }
        else
        {
            this.categoryList.Clear();
            for (int j = 0; j < achList.Count; j++)
            {
                this.CreateOtherItem(achList[j]);
            }
            for (int k = 0; k < categoryList.Count; k++)
            {
                this.CreateItem(this.categoryList[k], k + 1, this.categoryList.Count - 1 == k);
            }
            if (this.categoryList.Count < 9)
            {
                for (int l = 0; l < this.parentObj.transform.childCount; l++)
                {
                    this.parentObj.transform.GetChild(l).GetComponent<UIDragScrollView>().enabled = false;
                }
            }
        }

    }

    private void CreateOtherItem(Ach achInfo)
    {
        // Takes the first character of the decimal id. For example, achId 2051 gives "2", which
        // achiType 2 keeps.
        string category = achInfo.achId.ToString().Substring(0, 1);
        if (category == "1" && this.achiType == 1)
        {
            this.categoryList.Add(achInfo);
        }
        if (category == "2" && this.achiType == 2)
        {
            this.categoryList.Add(achInfo);
        }
        if (category == "3" && this.achiType == 3)
        {
            this.categoryList.Add(achInfo);
        }
    }

    /// <summary>
    /// index is 1-based. The item name "Achievement|&lt;id&gt;" is parsed when the item is clicked.
    /// status 0 means not reached: the name gets a different color tag and the icon becomes the
    /// lock sprite.
    /// </summary>
    private void CreateItem(Ach ach, int index, bool isLast)
    {
        GameObject itemObj = NGUITools.AddChild(this.parentObj, this.prefab_AchievementItem);

        UIAchievementItemView itemView = itemObj.GetComponent<UIAchievementItemView>();
        itemView.achInfo = ach;
        itemObj.name = "Achievement|" + ach.achId;

        AchievementExplain achiExplain = itemView.achiExplain = this.GetAchievementExplainInfoByAchId(ach.achId);
        if (ach.status == 0)
        {
            this.ShowFrameWhenMiss(index, itemView, isLast);
        }
        else
        {
            this.ShowFrameWhenReach(index, itemView, isLast);
        }
        UILabel nameLabel = itemObj.transform.FindChild("Name").GetComponent<UILabel>();
        string text;
        if (ach.status == 0)
        {
            text = "[647782]" + achiExplain.name + "[-]";
        }
        else
        {
            text = "[ffffff]" + achiExplain.name + "[-]";
        }
        nameLabel.text = text;
        UISprite iconSprite = itemObj.transform.FindChild("icon").GetComponent<UISprite>();
        string spriteName;
        if (ach.status == 0)
        {
            spriteName = "lock";
        }
        else
        {
            spriteName = achiExplain.iconName;
        }
        iconSprite.spriteName = spriteName;
        this.itemCount++;
    }

    /// <summary>
    /// The last item and every third item (index 3, 6, 9) get frame3, and the rest get frame2. For
    /// example, with 7 items, items 3, 6 and 7 use frame3. ShowFrameWhenReach follows the same rule
    /// with frame1 and frame0.
    /// </summary>
    private void ShowFrameWhenMiss(int index, UIAchievementItemView item, bool isLast)
    {
        if (isLast || index % 3 == 0)
        {
            item.frame3.SetActive(true);
        }
        else
        {
            item.frame2.SetActive(true);
        }
    }

    private void ShowFrameWhenReach(int index, UIAchievementItemView item, bool isLast)
    {
        if (isLast || index % 3 == 0)
        {
            item.frame1.SetActive(true);
        }
        else
        {
            item.frame0.SetActive(true);
        }
    }

    /// <summary>
    /// Bubble sort into descending status. Items swap only on a strict less-than, so equal statuses
    /// keep their order. For example, statuses [0,1,0,1] become [1,1,0,0].
    /// </summary>
    void OrderList(List<Ach> achList)
    {
        for (int i = 1; i < achList.Count; i++)
        {
            for (int j = 0; j < achList.Count - i; j++)
            {
                if (achList[j].status < achList[j + 1].status)
                {
                    Ach temp = achList[j];
                    achList[j] = achList[j + 1];
                    achList[j + 1] = temp;
                }
            }
        }
    }
}
