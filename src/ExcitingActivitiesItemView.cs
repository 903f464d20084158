/*
 * Builds one gift-pack card with the box sprite, the price, the first reward's count drawn as a
 * row of digit sprites, and one skill cell for each further reward. InitView parses the pack's
 * giftContent string, passes the first entry's number to InitNum and the remaining entries to
 * skill-cell prefabs. InitNum reuses its digit sprites when the digit count is unchanged and
 * rebuilds them otherwise, then repositions the grid a moment later. ClickBuy hands this card's
 * Mall to the callback given to InitView.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class ExcitingActivitiesItemView : MonoBehaviour 
{
    public UIGrid gridDiamod;
    public UIGrid gridSkill;
    public UILabel lbPrice;
    public UISprite spBox;

    /// <summary>
    /// Digit sprites, most significant first. InitNum rebuilds this list, and Clear destroys its
    /// objects and sets it to null.
    /// </summary>
    List<UISprite> spNums;


    void Start() 
    {
	
	}
    void Update() 
    {
	
	}

    private Mall mall;
    private Action<Mall> back;
    public void InitView(Mall m,Action<Mall> buyEventBack) 
    {
        mall = m;
        back = buyEventBack;
        spBox.spriteName = "box_" + m.goodsId;
        lbPrice.text = "¥" + m.cost;

        // Entry 0 is shown as the digit row and entries from index 1 on become skill cells, so
        // giftContent needs at least one entry.
        List<MaillContentModel> mList = Analytical(m.giftContent);
        InitNum(mList[0].num);

        GameObject skillItemPrefab = Resources.Load("PrefabLight/Moudle/ExcitingActivities/Prefab_ExcitingActivitiesItemSkillItem") as GameObject;
        for (int i = 1; i < mList.Count; i++)
        {
            GameObject tempObj = NGUITools.AddChild(gridSkill.gameObject, skillItemPrefab);
            ExcitingActivitiesItemSkillItemView tempView = tempObj.GetComponent<ExcitingActivitiesItemSkillItemView>();
            tempView.InitView(mList[i]);
        }

        gridSkill.Reposition();
    }

    /// <summary>
    /// Splits on ';' into entries and each entry on ',' into type, skill id and count, so
    /// "0,12,3;1,45,2" gives two models with counts 3 and 2. Each entry needs three fields with a
    /// numeric third, or the indexing or int.Parse throws.
    /// </summary>
    private List<MaillContentModel> Analytical(string str)
    {
        List<MaillContentModel> modeList = new List<MaillContentModel>();

        string[] entries = str.Split(new char[] { ';' } );
        foreach (string s in entries)
        {
            //ostype,itemid,num
            string[] fields = s.Split(new char[] {','});
            MaillContentModel m = new MaillContentModel();
            m.type = fields[0];
            m.skillid = fields[1];
            m.num = int.Parse(fields[2]);
            modeList.Add(m);
        }
        return modeList;
    }


    /// <summary>
    /// Number of digits currently shown. It starts at 0, so the first non-zero number always builds
    /// new sprites.
    /// </summary>
    private int lastCount;
    private void InitNum(int num)
    {
        //一次性计算位数
        int count = getNumCount(num);

        // getNumCount(0) is 0, so zero gets its own branch, which builds a single '0' digit.
        if (num == 0)
        {
            Clear();
            Debug.Log("---num" + lastCount);
            spNums = new List<UISprite>();
            GameObject tempNumPrefab = Resources.Load("PrefabLight/Moudle/Section/Prefab_Section_TotalStar_Num") as GameObject;
            UISprite temp = NGUITools.AddChild(gridDiamod.gameObject, tempNumPrefab).GetComponent<UISprite>();
            temp.spriteName = "no_y_0";
            spNums.Add(temp);
            lastCount = 1;
        }
        //如果之前没产生过，或者位数不一样，都要重新产生对象
        else if (lastCount == count)
        {

            for (int i = 0; i < spNums.Count; i++)
            {
                spNums[i].spriteName = "no_y_" + getNumSingleValue(num, i);
            }
        }
        else
        {
            Clear();
            spNums = new List<UISprite>();

            for (int i = 0; i < count; i++)
            {
                GameObject tempNumPrefab = Resources.Load("PrefabLight/Moudle/Section/Prefab_Section_TotalStar_Num") as GameObject;
                UISprite temp = NGUITools.AddChild(gridDiamod.gameObject, tempNumPrefab).GetComponent<UISprite>();
                temp.spriteName = "no_y_" + getNumSingleValue(num, i);
                spNums.Add(temp);
            }
            lastCount = count;
        }

        // Reposition is delayed because Destroy only removes the old digit objects at the end of
        // the frame, and repositioning now would still lay them out.
        Invoke("updateGird", 0.01f);
    }

    /// <summary>
    /// 延迟刷新
    /// </summary>
    private void updateGird()
    {
        gridDiamod.Reposition();
    }

    private void Clear() {
        if (spNums != null && spNums.Count > 0)
        {
            foreach (UISprite s in spNums)
            {
                if (s.gameObject != null)
                {
                    Destroy(s.gameObject);
                }
            }
            spNums=null;
        }
        
    }

    /// <summary>
    /// 获取各个位上的值
    /// </summary>
    /// <param name="num"></param>
    /// <param name="index"></param>
    /// <returns></returns>
    private int getNumSingleValue(int num, int index)
    {
        int count = getNumCount(num);
        int plusOffset = count - 1 - index + 1;
        int temp = num-(num/((int)Math.Pow(10, plusOffset)))*((int)Math.Pow(10, plusOffset));
        plusOffset -= 1;
        temp = temp / ((int)Math.Pow(10, plusOffset));
        return temp;
    }
    /// <summary>
    /// Counts decimal digits by repeated division, so 352 gives 3 and 0 gives 0.
    /// </summary>
    private int getNumCount(int num)
    {
        int count = 0;
        while (num != 0)
        {
            num = num / 10;
            count++;
        }
        return count;
    }


    /// <summary>
    /// Passes the Mall stored by InitView to the buy callback.
    /// </summary>
    private void ClickBuy() {
        back(mall);
    }
}
