/*
 * Same-color bomb animation. Start sends one glow from the source star to each target star, each
 * glow taking 0.5 s, and starts a TimeDelay of the same length. When the delay fires, OnOver marks
 * the source and every target, runs the base cleanup and destroys this object.
 */
using UnityEngine;
using System.Collections.Generic;

public class BombSame : UpLayerAnimation
{
	public List<Star> starsDest;
	public Star starSrc;
	TimeDelay timeDelay;

	void Start ()
	{
		float delay = 0.5f;
		for (int i = 0; i < starsDest.Count; i++) {

			GameObject prefab = null;
			GameTool.LoadPrefabAsGameObject (ref prefab, "glowBase", null);
			GlowBase glow = prefab.GetComponent<GlowBase> ();
			glow.transform.position = starSrc.transform.position + new Vector3 (0, 0, 10);
			glow.targetStar = starsDest [i];
			glow.moveTime = delay;
		}

		timeDelay = gameObject.AddComponent<TimeDelay> ();
		timeDelay.delaySeconds = delay;
		timeDelay.OnTimeUpEvent += OnOver;
	}

	void OnOver (object obj)
	{
		// Unhooks first, so a repeated timer event cannot run the marking twice.
		timeDelay.OnTimeUpEvent -= OnOver;

		starSrc.RemoveGoItem ();
		starSrc.Mark ();
		for (int i = 0; i < starsDest.Count; i++) {

			// Only targets that hold a bomb_same item lose that item; every target is still
			// marked.
			if (starsDest [i].IsItemType (ItemType.bomb_same)) {
				starsDest [i].RemoveGoItem ();
			}
			starsDest [i].Mark ();
		}
		
		base.OnDestroy ();
		DestroyObject (gameObject);
	}
}
