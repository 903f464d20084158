/*
 * Records what happened during one stage: the highest combo reached, plus raw lists of used items,
 * removed blockers and removed star color ids, with one entry per event. Each count query scans
 * its list from start to end, so repeated entries are what make a count larger than one.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementInStage {
	public int bestCombo;
	public List<ItemType> itemUsed = new List<ItemType>();
	public List<BlockerType> blockerRemoved = new List<BlockerType>();

	public List<int> starRemoved = new List<int>();

	/// <summary>
	/// Keeps only the maximum seen. For example, 5 then 3 leaves 5, and an equal value changes
	/// nothing.
	/// </summary>
	public void SetBestCombo(int newValue)
	{
		if (newValue > bestCombo) {
			bestCombo = newValue;
		}
	}

	/// <summary>
	/// Counts how many entries in starRemoved equal colorId; for example, [2, 1, 2] with colorId 2
	/// gives 2. An empty list gives 0.
	/// </summary>
	public int GetStarRemovedCount(int colorId)
	{
		int count = 0;
		for (int i = 0; i < starRemoved.Count; i ++ ) {
			if (starRemoved[i] == colorId) {
				count ++;
			}
		}
		return count;
	}

	public int GetItemUsedCount(ItemType type)
	{
		int count = 0;
		for (int i = 0 ; i < itemUsed.Count; i ++) {
			if (itemUsed[i] == type) {
				count ++;
			}
		}
		return count;
	}

	public int GetBlockerRemovedCount(BlockerType type)
	{
		int count = 0;
		for (int i = 0 ; i < blockerRemoved.Count; i ++) {
			if (blockerRemoved[i] == type) {
				count ++;
			}
		}
		return count;
	}
}
