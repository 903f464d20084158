/*
 * Sorts items by when they act and picks at random which cube items go on stars. The constructor
 * puts begain, end and cube items into their own lists, drops every other kind, and keeps the
 * fighter list it is given. GetItemListPutOnStar chains the two private helpers in order: a chance
 * roll, then a count roll, then a draw without repeats.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemsData
{
    public List<Item> fighterWork;//英雄道具
    public List<Item> cubeWork;//冰块道具
    public List<Item> begainWork;//前置技能
    public List<Item> endWork;//后置技能

    public ItemsData(List<Item> fighterItems,List<Item> items)
    {
        fighterWork = new List<Item>();
        cubeWork = new List<Item>();
        begainWork = new List<Item>();
        endWork = new List<Item>();
        
        // The new list made above is replaced by the caller's own list, so later changes on either
        // side show in both.
        fighterWork = fighterItems;

        // With null items the three work lists stay empty, but they are not null.
        if (items == null) return;

        for (int i = 0; i < items.Count; i++)
        {
            Item it = items[i];
            if (it.work == ItemWork.begain)
            {
                begainWork.Add(it);
            }
            else if (it.work == ItemWork.end)
            {
                endWork.Add(it);
            }
            else if (it.work == ItemWork.cube)
            {
                cubeWork.Add(it);
            }
            else
            {
            }
        }
    }

    public Item GetFighterItem()
    {
        // An empty fighterWork throws here.
        Item item = fighterWork[0];
        return item;
    }
    private bool IsCanPutOnStar()
    {
        bool result = false;
        int n = cubeWork.Count;
        if (n > 0)
        {
            int ran = Random.Range(0, 100);
            int num = 0;

            // The chance grows with the number of cube items: 30, 40 or 50 percent for one, two or
            // three; with four or more, num stays 0, ran < 0 never holds and nothing is placed.
            switch (n)
            {
                case 1:
                    num = 30;
                    break;
                case 2:
                    num = 40;
                    break;
                case 3:
                    num = 50;
                    break;
            }
            return ran<num;
        }
        return result;
    }

    private int GetNumberPutOnStar()
    {
        int result = 0;
        if (IsCanPutOnStar())
        {
            result = 1;
            int n = cubeWork.Count;
            int ran = Random.Range(0, 100);
            switch(n)
            {
                case 2:
                    // ran <= 20 covers 21 of the 100 values, so two items give a pair 21 percent
                    // of the time once placement passes.
                    if (ran <= 20)
                        result = 2;
                    break;
                case 3:
                    // For three items, ran 0 to 5 gives three (6 percent), 6 to 15 gives two (10
                    // percent), and anything else gives one.
                    if (ran <= 5)
                        result = 3;
                    else if (ran <= 15)
                        result = 2;
                    break;
            }
        }
        return result;
    }

    public List<Item> GetItemListPutOnStar()
    {
        int n = GetNumberPutOnStar();
        if (n == 0)
            return new List<Item>();
        // When every cube item is chosen, cubeWork itself is returned, not a copy.
        if (n == cubeWork.Count)

            return cubeWork;

        List<Item> items = new List<Item>();
        List<Item> tItems = new List<Item>();
        for (int i = 0; i < cubeWork.Count; i++)
            tItems.Add(cubeWork[i]);
        if (n > 0)
        {
            // Draws from a copy so picks never repeat: with three items and n of 2, one index out
            // of three is taken, then one out of the two left.
            for (int i = 0; i < n; i++)
            {
                int ran = Random.Range(0, tItems.Count);
                items.Add(tItems[ran]);
                tItems.RemoveAt(ran);
            }
        }

        return items;
    }

}
