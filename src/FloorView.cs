/*
 * Builds and recycles one floor row of the chapter map. Create spawns the background, side adder,
 * bottom strip and lock mask, and makes unlocked floors clickable so they steer
 * sectionView.headMove. OnMove is fed the panel's movement: it tears the row's visuals down once
 * the row leaves a band around the camera, and calls OnCreate when the row comes back. SetData and
 * AddSectionItem place section doors in the six slots of transformList, which are indexed by a
 * door position starting at 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;
public class FloorView : MonoBehaviour
{
	public Transform[] transformList;
	public GameObject sectionItem; 
	public GameObject grid;
	int floor;
	public GameObject bgbar;
	public UILabel laFloor;
	public GameObject adderLeft;
	public GameObject adderRight;
	public SectionView sectionView;


	/// <summary>
	/// The sections of this floor, grouped by floor number; Create reads floor and chapter from its
	/// first element.
	/// </summary>
	IGrouping<int, SectionModel> floorInfo;

	public System.Linq.IGrouping<int,SectionModel> FloorInfo {
		get {
			return floorInfo;
		}
		set {
			floorInfo = value;
		}
	}
	GameObject bg;

	public GameObject addler;

	GameObject bottomBG;

	GameObject mask;
	public bool isShow = false;

	private void OnEnable ()
	{
	}

	/// <summary>
	/// Called by OnMove when a hidden row scrolls back into the visible band, so the owner can
	/// rebuild it.
	/// </summary>
	public System.Action<FloorView> OnCreate; 
	public void Create (GameObject BG, GameObject addler, GameObject botBg, GameObject mask, IGrouping<int, SectionModel> floorInfo)
	{

		bg = NGUITools.AddChild (this.gameObject, BG);
		string bgname= "floor_bg_score";
		// With no sections the row gets only the default background and a mask, and returns before
		// isShow, the click handler and the rect fields are set.
		if (floorInfo == null) {
			bg.GetComponent<UISprite> ().spriteName = bgname;

			this.mask = NGUITools.AddChild (grid, mask);
			return;
		} 



		// The chapter of the first section picks the background sprite; a chapter outside 1 to 5
		// keeps "floor_bg_score".
		switch (floorInfo.FirstOrDefault().tinySectionDefine.chapterId) {
		case 1:
			bgname = "floor_bg_score";
			break;
		case 2:
			bgname = "floor_bg_ice";
			break;
		case 3:
			bgname = "floor_bg_chain";
			break;
		case 4:
			bgname = "floor_bg_parachute";
			break;
		case 5:
			bgname = "floor_1";
			break;
		}
		 
		bg.GetComponent<UISprite> ().spriteName = bgname;

		floor = floorInfo.FirstOrDefault ().floor;
		laFloor.text = floor.ToString ();
		// Odd floors put the adder on the left and even floors on the right, e.g. floor 3 goes
		// left and floor 4 goes right.
		if (floor % 2 == 1) {
		
			this.addler = NGUITools.AddChild (adderLeft, addler);
			adderLeft.SetActive (true);
		} else {
		
			this.addler = NGUITools.AddChild (adderRight, addler);
			adderRight.SetActive (true);
		}

		// Only the first floor gets the bottom strip, placed where bgbar sits.
		if (floor == 1) {
		
			bottomBG = NGUITools.AddChild (this.gameObject, botBg);

			bottomBG.transform.localPosition = bgbar.transform.localPosition;
		}

		// Floors from 1 up to the player's maxFloor get a click handler; any other floor is
		// covered by the mask instead.
		if (floor > 0 && floor <= Global.playerExtra.playerExtend.maxFloor) {

			UIEventListener.Get (bg).onClick = delegate(GameObject goo) {
				Debug.Log ("onClick floor:" + floor + "mousePos:" + Input.mousePosition);
				Debug.Log ("transform.localPosition:" + this.transform.InverseTransformPoint (Camera.main.ScreenToWorldPoint (Input.mousePosition)));
				if (!sectionView.headMove.isMove) {
					// The click point is turned into this floor's local space, and its x becomes
					// the head's target position on the row.
					Vector3 vec = this.transform.InverseTransformPoint (Camera.main.ScreenToWorldPoint (Input.mousePosition));
					sectionView.headMove.startMove (this, vec.x, null);
				} else {
					// If the head is already moving, it is only retargeted to this floor and no
					// new move is started.
					sectionView.headMove.tagetFloor = this;
				}
			};

		}else {
			
			this.mask = NGUITools.AddChild (grid, mask);

		}
		isShow = true;
		GetRect (out center, out min, out max);

		// The row stays alive while it is within half a screen plus 200 of the camera centre; on a
		// 1080-pixel screen that is ±740.
		half = Screen.height / 2f + 200;
	}

	public int Floor {
		get {
			return floor;
		}
		set {
		}
	}

	public float half;

	public Vector3 center;

	public float min;

	public float max;


	/// <summary>
	/// Works from the floor's position in camera space. A shown row that goes past ±half loses its
	/// visuals, and a hidden row that returns inside the band is handed to OnCreate.
	/// </summary>
	public void OnMove (UIPanel p)
	{
		Vector3 pos = Camera.main.transform.InverseTransformPoint (this.transform.position);
		if (isShow) {
			if (pos.y < -half || pos.y > half) {
				MyDestroy (bg);
				MyDestroy (addler);
				MyDestroy (bottomBG);
				MyDestroy (mask);

			
				// Only children tagged "door" are destroyed. The door of sectionView.siv, the
				// current target section, is skipped so that reference stays valid.
				foreach (Transform t in grid.transform) {
					if (t.gameObject.tag == "door") {
					
						if (sectionView.siv != null && (sectionView.siv.TinySD.sectionId == t.gameObject.GetComponent<SctionItemView> ().TinySD.sectionId)) {
						
							continue; 
					
						}
						if (t.gameObject.GetComponent<SctionItemView> ().TinySD.sectionId == 51) {
						
							Debug.Log ("del 51 sectionView.siv:" + sectionView.siv);
						}
						GameObject.Destroy (t.gameObject);
					}
				}
				isShow = false;
			}
		} else {
		
				if (pos.y > -half && pos.y < half && OnCreate != null) {
					OnCreate (this);
					isShow = true;
				}
			
		}
	}

	/// <summary>
	/// Converts the panel's world corners into sectionView's local space. With NGUI's order, corner
	/// 0 is bottom-left and corner 2 is top-right, so center is their midpoint and min and max are
	/// the bottom and top edges widened by 180.
	/// </summary>
	void GetRect (out Vector3 center, out float min, out float max)
	{
	
		Vector3[] corners =sectionView.MPanel.worldCorners;

		for (int i = 0; i < 4; i++) {
			Vector3 v = corners [i];
			v = sectionView.transform.InverseTransformPoint (v);
			corners [i] = v;

		}
		center = Vector3.Lerp (corners [0], corners [2], 0.5f);
			
			min = corners [0].y - 180;
			max = corners [2].y + 180;
				
	}

	void MyDestroy (GameObject go){

		if (go != null) {
			UnityEngine.Object.Destroy (go.gameObject);
		}
		go = null;
	}



	/// <summary>
	/// Uses the same chapter-to-sprite mapping as Create, but sets the sprite on this object's own
	/// UISprite rather than on the spawned background.
	/// </summary>
	public int FloorBG {
		set {
			string bgname = "floor_bg_score";
			switch (value) {
			case 1:
				bgname = "floor_bg_score";
				break;
			case 2:
				bgname = "floor_bg_ice";
				break;
			case 3:
				bgname = "floor_bg_chain";
				break;
			case 4:
				bgname = "floor_bg_parachute";
				break;
			case 5:
				bgname = "floor_1";
				break;
			}
			gameObject.GetComponent<UISprite> ().spriteName = bgname;
		}
	}

	/// <summary>
	/// Fills the section data. 6 doors 
	/// </summary>
	/// <param name="list">List.</param>
	/// <param name="index">Index.</param>
	public void SetData (List<SectionModel> list, int index)
	{
		// Hides every door slot and both adders first, so slots left over from an earlier floor do
		// not stay visible.
		for (int i = 0; i < transformList.Length; i++) {

			transformList [i].gameObject.SetActive (false);  
		}
		adderRight.SetActive (false);
		adderLeft.SetActive (false);

		IEnumerable<SectionModel> floorSections = from a in list where a.tinySectionDefine.floor == index select a;


		// The adder side uses the same odd/even rule as in Create.
		if (index % 2 == 1)
       {
			adderLeft.SetActive (true);
		} else {
			adderRight.SetActive (true);
		}
		foreach (SectionModel tinySection in floorSections) {

			// doorPos starts at 1, so doorPos 3 uses transformList[2].
			SctionItemView item = transformList [tinySection.tinySectionDefine.doorPos - 1].gameObject.GetComponent<SctionItemView> ();

			// Turning the item off and then on fires its OnDisable and OnEnable again before the
			// new data is assigned.
			item.gameObject.SetActive (false);

			item.gameObject.SetActive (true);

			item.TinySD = tinySection.tinySectionDefine;
			item.Starts = tinySection.star;

		}

	}

	/// <summary>
	/// Spawns a door prefab in the grid at the slot position given by the section's doorPos.
	/// </summary>
	public void AddSectionItem (SectionModel sd, GameObject go)
	{
	
		if (sd == null && go != null) {
		
			return;
		}

		GameObject item = NGUITools.AddChild (grid, go);

		Vector3 p = transformList [sd.tinySectionDefine.doorPos - 1].localPosition;
		item.transform.localPosition = p;

		SctionItemView itemView = item.GetComponent<SctionItemView> ();

		itemView.TinySD = sd.tinySectionDefine;

		itemView.Starts = sd.star;

		// The door matching sectionView.toSectionId is stored as siv, which makes OnMove keep it
		// when the row is recycled.
		if (itemView.TinySD.sectionId == sectionView.toSectionId) {
			
			sectionView.siv = itemView;
		}
	}



}
