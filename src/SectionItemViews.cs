/*
 * Shows one door variant of a slot and forwards section data and stars to it.
 */
using UnityEngine;
using System.Collections.Generic;

// 用于管理一个关卡门
public class SectionItemViews : MonoBehaviour
{
    public List<SctionItemView> list;
    public SctionItemView currSctionItemView;
    private TinySectionDefine tinySD;
    public int Stars
    {
        set
        {
            // A star count set before TinySD is dropped.
            if (currSctionItemView != null)
            {
                currSctionItemView.Starts = value;
            }
        }
    }

   

    public TinySectionDefine TinySD
    {
        set
        {
            SctionItemView item=null;
            // doorType 5 or more indexes the list by doorType, so 6 uses list[6]; otherwise
            // chapter 1 uses list[0].
            if (value.doorType >= 5)
            {
                item = list[value.doorType];
            }else
            {
                item = list[value.chapterId-1];
            }           
            currSctionItemView = item;
            item.gameObject.SetActive(true);           
            item.TinySD = value;
        }
    }
   
}
