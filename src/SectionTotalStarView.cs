/*
 * Shows a whole number as a row of digit sprites under an NGUI grid, one child object per decimal
 * digit. InitView rebuilds the children when the digit count changes and only swaps sprite names
 * when the count stays the same. Zero is a special case that gets a single digit. getInstance
 * loads the view's own prefab under a parent, and after each InitView the grid is repositioned a
 * moment later.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class SectionTotalStarView : MonoBehaviour 
{
	
	public UIGrid gird;
	private List<UISprite> spNums;
	/// <summary>
	/// Digit count of the sprites now shown; InitView compares it with the new count to decide
	/// whether the existing sprites can be reused.
	/// </summary>
	private int lastCount;


	private void Start () {

	}
	
	private void Update () {
	
	}

	public void InitView(int num)
	{
	    int count = getNumCount(num);

        Debug.Log("---num" + lastCount);
        Debug.Log("---num" + count);
        Debug.Log("---num" + (lastCount == count));
        // Zero must be handled first because getNumCount returns 0 for it, and the general branch
        // would then create no sprites at all.
        if(num == 0)
		{
		    Clear();
            Debug.Log("---num" + lastCount);
		    spNums = new List<UISprite>();
		    GameObject prefab = Resources.Load("PrefabLight/Moudle/Section/Prefab_Section_TotalStar_Num") as GameObject;
            GameObject obj = NGUITools.AddChild(gird.gameObject,prefab);
		    UISprite sp = obj.GetComponent<UISprite>();
		    sp.spriteName = "no_y_" + 0;
		    spNums.Add(sp);
            lastCount = 1;
		}
        else if(lastCount == count)
        {
            // The digit count is unchanged, so the existing sprites only get new names, most
            // significant digit first.
            for (int i = 0; i < spNums.Count; i++)
            {
                spNums[i].spriteName = "no_y_" + getNumSingleValue(num, i);
            }
        }else
        {
            Clear();

            spNums = new List<UISprite>();
            for (int i = 0; i < count; i++)
            {

                GameObject prefab = Resources.Load("PrefabLight/Moudle/Section/Prefab_Section_TotalStar_Num") as GameObject;

                GameObject obj = NGUITools.AddChild(gird.gameObject, prefab);
                UISprite sp = obj.GetComponent<UISprite>();
                sp.spriteName = "no_y_" + getNumSingleValue(num, i);
                spNums.Add(sp);
            }
            lastCount = count;
        }
		// Destroyed children only leave the hierarchy at the end of the frame, so the grid is
		// repositioned slightly later rather than at once.
		Invoke("updateGird",0.01f);
		
	}
	private void updateGird()
	{
		gird.Reposition();
	}
	private void Clear()
	{
		if(spNums != null && spNums.Count >0)
		{
			foreach(UISprite sp in spNums)
			{
				if(sp.gameObject != null)
                {
				    GameObject.Destroy(sp.gameObject);
                }
			}
			spNums = null;
		}
	}


	/// <summary>
	/// Returns the digit at index, counted from the most significant. For 352 and index 1: length
	/// becomes 2, preValue = 352 - 3*100 = 52, length drops to 1, and the result is 52/10 = 5.
	/// </summary>
	private int getNumSingleValue(int num, int index)
	{
	    
	    int length = getNumCount(num);
	    length = length - 1 - index + 1;
	    int preValue = num - (num/(int)Math.Pow(10,length))*((int)Math.Pow(10,length));
	    length--;
	    int currValue = preValue/(int)Math.Pow(10, length);
	    return currValue;
	}

    /// <summary>
    /// Counts decimal digits by repeated integer division, so 0 gives 0. For a negative number the
    /// count is still its digit count, because division truncates toward zero.
    /// </summary>
    private int getNumCount(int num)
    {
        int count = 0;
        while(num != 0)
        {
            count ++ ;
            num = num / 10;
        }
        return count;
    }


    public static SectionTotalStarView getInstance(GameObject parent)
    {

        GameObject prefab = Resources.Load("PrefabLight/Moudle/Section/Prefab_Section_TotalStar") as GameObject;
        GameObject obj = NGUITools.AddChild(parent, prefab);
        SectionTotalStarView view = obj.GetComponent<SectionTotalStarView>();

        return view;
    }
}
