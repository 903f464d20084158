/*
 * Sorts a matched group of cells into a bomb item type. GetBomb collects the distinct x values,
 * the distinct y values and "x,y" position keys. It then tests shapes in a fixed order, and the
 * first match wins: five distinct values on either axis, then a cell with three or more neighbours
 * in the group, then three distinct values on both axes, then four x values, then four y values.
 * If none match, it returns none.
 */
using UnityEngine;
using System.Collections.Generic;

public class VectorTwo{
	public int x;
	public int y;

	public VectorTwo(int x, int y)
	{
		this.x = x;
		this.y = y;
	}
}

public class BombShape {
	

	static bool Five(HashSet<int> xset, HashSet<int> yset)
	{
		return xset.Count >= 5 || yset.Count>=5;
	}
	
	static bool XFour(HashSet<int> xset)
	{
		return xset.Count >= 4;
	}
	
	static bool YFour(HashSet<int> yset)
	{
		return yset.Count >= 4;
	}
	
	static bool Cross(List<VectorTwo> list, HashSet<string> posSet)
	{
		foreach (VectorTwo pair in list)
		{
			// A cell with three or four of its orthogonal neighbours inside the group makes a T or
			// plus shape. For example, (1,1) with (0,1), (2,1) and (1,0) gives bomb_cross.
			int i = NearBlock(posSet, pair.x, pair.y);
			if (i >2)
				return true;
		}
		return false;
	}
	
	/// <summary>
	/// The L shape (0,0),(0,1),(0,2),(1,0),(2,0) has no cell with three neighbours, but spans three
	/// x and three y values, so it yields bomb_round.
	/// </summary>
	static bool Turn(HashSet<int> xset, HashSet<int> yset)
	{
		return xset.Count >= 3 && yset.Count >= 3;
	}

	static int NearBlock(HashSet<string>posSet, int x, int y)
	{
		int i = 0;
		if (Exists(posSet, x - 1, y))
			i++;
		if (Exists(posSet, x + 1, y))
			i++;
		if (Exists(posSet, x, y - 1))
			i++;
		if (Exists(posSet, x, y + 1))
			i++;
		return i;
	}
	
	static bool Exists(HashSet<string> posSet, int x, int y)
	{
		// Keys use the same "x,y" text format that GetBomb builds.
		return posSet.Contains(x + "," + y);
	}

	public static ItemType GetBomb (List<VectorTwo> list)
	{
		HashSet<string> posSet = new HashSet<string>();
		HashSet<int> xset = new HashSet<int>();
		HashSet<int> yset = new HashSet<int>();
		
		foreach (VectorTwo pair in list)
		{
			xset.Add(pair.x);
			yset.Add(pair.y);
			posSet.Add(pair.x + "," + pair.y);
		}
		
		// Five cells in a straight line are caught here first, before the cross and four-in-a-row
		// checks run.
		if (Five(xset, yset))
			return ItemType.bomb_same;
		else if (Cross(list, posSet))
			return ItemType.bomb_cross;
		else if (Turn(xset, yset))
			return ItemType.bomb_round;
		else if (XFour(xset))
			return ItemType.bomb_vertical;
		else if (YFour(yset))
			return ItemType.bomb_horizontal;
		else
			return ItemType.none;
	}

	void demo(){

		List<VectorTwo> list = new List<VectorTwo> ();
		list.Add (new VectorTwo (0, 0));
		list.Add (new VectorTwo (0, 1));
		list.Add (new VectorTwo (0, 2));
		list.Add (new VectorTwo (0, 3));

		list.Add (new VectorTwo (1, 0));
		list.Add (new VectorTwo (1, 1));
		list.Add (new VectorTwo (1, 2));
	}
}
