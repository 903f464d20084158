/*
 * Builds the scrolling tower of floors for the section map. GetTinySectionConfig pairs each
 * configured tiny section with the player's stars. AddFloor groups the sections by floor, sorts
 * the highest floor first, adds padding floors and one FloorView with doors per real floor, and
 * places the head marker. Update waits for loaded and the scroll bar's startFinish, then runs a
 * single setup pass that scrolls to the head and may auto-walk to a door. UpdateItem re-binds
 * recycled floor rows and moves the head between them. Global.headCurrFloor and Global.headCurrX
 * carry the head position between visits, with -1 and -99999 meaning that nothing is stored.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;

public class SectionView : BaseView
{
    public static bool isTouch = true;
    public int maxSection;
    public int floorNum;
    public GameObject grid;
    public GameObject[] floors;
    public UIScrollView scrollView;
    public UISlider slider;
    public MyWrapContent myWrapCotent;
    public SidePanel sidePanel;
    public float testint;
    public HeadMove headMove;
    public GameObject head;
    public GameObject prefab_gofinger;
    public List<FloorView> floorViewList;
    public bool loaded;
    public GameObject nextSectionMask;
    public SctionItemView siv;
    private int cuurFloor;
    private UIPanel mPanel;
    public float floorHeght = 370;
    /// <summary>
    /// The order of this list matters. A doorType of 5 or more indexes it directly, and lower door
    /// types index it by chapterId - 1.
    /// </summary>
    public List<string> doorNameList = new List<string> { "Prefab_Door1", "Prefab_Door2", "Prefab_Door3", "Prefab_Door4", "Prefab_Door5", "Prefab_DoorBoss", "Prefab_DoorChapter" };
    /// <summary>
    /// toFloor and toSectionId must both be non-negative for NextSecMoveHead to walk the head to a
    /// door.
    /// </summary>
    public int toFloor = -1;
    public int toSectionId = -1;
    private string resPath = "PrefabLight/Moudle/Section/";
    private ReqBattle reqBattle = new ReqBattle();
    private List<SectionModel> slist = new List<SectionModel>();
    public List<IGrouping<int, SectionModel>> glist;
    private int headCurrFloor = 1;
    public static void SetTouch()
    {
        isTouch = true;
    }


    /// <summary>
    /// The UIPanel is looked up lazily from the scroll view and cached on first use.
    /// </summary>
    public UIPanel MPanel
    {
        get
        {
            if (mPanel == null)
            {
                mPanel = scrollView.gameObject.GetComponent<UIPanel>();
            }
            return mPanel;
        }
    }

    public void Start()
    {
        // The gesture prefab is instantiated only so that initView runs, and is then destroyed
        // right away.
        FingerGesturesInitializer fg = (Instantiate(prefab_gofinger) as GameObject).GetComponent<FingerGesturesInitializer>();
        fg.initView();
        Destroy(fg.gameObject);
        isTouch = true;
        cuurFloor = Global.playerExtra.playerExtend.maxFloor;
        // Maps the max floor onto a 0-1 range of 100 floors; floor 25 gives 0.25.
        slider.value = cuurFloor / 100.0f;
        slider.onDragFinished += delegate()
        {
            // After a drag, the floor is derived from the real floor count instead of from 100.
            cuurFloor = Mathf.RoundToInt(slider.value * floorViewList.Count);
        };

        Debug.Log("sectionView star over");
    }

    /// <summary>
    /// Guards loaded, which AddFloor sets and Update clears.
    /// </summary>
    private static object loadedLock = new object();
    public override void InitView()
    {
        GetTinySectionConfig();
    }
    public void GetTinySectionConfig()
    {

        UnityEngine.Object doorPrefab = null;
        GameObject doorObj = null;

		// Each door prefab is loaded, then an instance is created and destroyed at once; none of
		// the instances is kept.
		foreach(string doorName in doorNameList)
		{
			doorPrefab = Resources.Load(resPath+doorName);
			doorObj = Instantiate(doorPrefab) as GameObject;
			Destroy(doorObj);
		}
        // When no tiny-section config exists, nothing is built and loaded stays false, so the
        // setup pass in Update never runs.
        if (Global.SYS_CONFIG.tinySection != null)
        {

            List<TinySectionDefine> sysSections = Global.SYS_CONFIG.tinySection;
            slist.Clear();
            IEnumerable<SectionStar> userStars = Screening(sysSections);
            foreach (var item in sysSections)
            {
                // Sections without a career record get 0 stars. If several records share a
                // sectionId, the first one wins.
                var uStar = userStars.Where(a => (a.tinySectionDefine.sectionId == item.sectionId)).FirstOrDefault();
                if (uStar != null)
                {
                    slist.Add(new SectionModel(item, uStar.star, item.floor));
                }
                else
                {
                    slist.Add(new SectionModel(item, 0, item.floor));
                }
            }
            AddFloor();
        }
    }

    /// <summary>
    /// Yields one SectionStar for every pair of config entry and career record that share a
    /// sectionId.
    /// </summary>
    private List<SectionStar> Screening(List<TinySectionDefine> tsd)
    {
        List<SectionStar> list = new List<SectionStar>();

        foreach (var item in tsd)
        {
            foreach (var ss in Global.playerExtra.playerExtend.careerInfo)
            {
                if (item.sectionId == ss.sectionId)
                {
                    list.Add(new SectionStar(item, ss.star, item.floor));
                }
            }
        }

        return list;
    }
    /// <summary>
    /// Sorts in descending key order. For keys 3 and 5, result is -2, so the method returns 1 and 5
    /// comes first.
    /// </summary>
    private static int comparator(IGrouping<int, SectionModel> a, IGrouping<int, SectionModel> b)
    {
        int result = a.Key - b.Key;
        if (result < 0)
            return 1;
        else if (result > 0)
            return -1;
        return 0;

    }
    public void AddFloor()
    {
        GameObject floorgo = Resources.Load(resPath+"Prefab_Floor 1") as GameObject;
        GameObject floorbg = Resources.Load(resPath+"FloorBg") as GameObject;
        GameObject floorLadder = Resources.Load(resPath + "aldder") as GameObject;
        GameObject floorback_bg = Resources.Load(resPath + "back_bg") as GameObject;
        GameObject floormask = Resources.Load(resPath + "Mask") as GameObject;
        IEnumerable<IGrouping<int, SectionModel>> groupByLocation =
          from SectionModel in slist
          group SectionModel by SectionModel.floor;
        glist = new List<IGrouping<int, SectionModel>>(groupByLocation);
        glist.Sort(new Comparison<IGrouping<int, SectionModel>>(comparator));

        // With fewer than 4 real floors, 9 - count padding floors are added, for example 7 for 2
        // floors; otherwise 6 padding floors with Floor -1. Padding floors get no model and are
        // never put into floorViewList.
        if (glist.Count() < 4)
        {
			for(int i = 0;i < 9-glist.Count();i++)
			{
				GameObject go = NGUITools.AddChild(grid, floorgo);
				FloorView fv_t = go.GetComponent <FloorView>();
				fv_t.Create(floorbg, floorLadder, floorback_bg, floormask, null);
			}

        }
        else
        {
            for (int i = 0; i < 6; i++)
            {
                GameObject go = NGUITools.AddChild(grid, floorgo);
                FloorView fv_t = go.GetComponent<FloorView>();
                fv_t.Floor = -1;
                fv_t.Create(floorbg, floorLadder, floorback_bg, floormask, null);
            }
        }
        foreach (var item in glist)
        {

            GameObject go = NGUITools.AddChild(grid, floorgo);
            FloorView fv = go.GetComponent<FloorView>();
			fv.sectionView = this;
			// Each real floor follows the panel's clipping movement, and its OnCreate event routes
			// back to CreatFloor for rebuilding.
			MPanel.onClipMove += fv.OnMove;
            fv.OnCreate += this.CreatFloor;
            fv.Create(floorbg, floorLadder, floorback_bg, floormask, item);
            // With no stored head floor, the head goes on the floor equal to the player's max
            // floor; otherwise it goes on the stored floor. A stored X replaces the default X in
            // both cases.
            if(Global.headCurrFloor == -1)
            {
                if (fv.Floor == Global.playerExtra.playerExtend.maxFloor)
                {
                    GameObject headGO = NGUITools.AddChild(go, head);
                    headMove = headGO.GetComponent<HeadMove>();
                    if(Global.headCurrX != -99999)
                    {
                        headMove.defaultX = Global.headCurrX;
                    }
                    
                    headMove.currFloor = fv.Floor;
                    headMove.sv = this;
                    headGO.transform.localPosition = new Vector3(headMove.defaultX, headMove.floorY, 0);
                }


            }else if (fv.Floor == Global.headCurrFloor)
            {
                GameObject headGO = NGUITools.AddChild(go, head);
                headMove = headGO.GetComponent<HeadMove>();
                if (Global.headCurrX != -99999)
                {
                    headMove.defaultX = Global.headCurrX;
                }
                headMove.currFloor = fv.Floor;
                headMove.sv = this;
                headGO.transform.localPosition = new Vector3(headMove.defaultX, headMove.floorY, 0);
            }
			

            floorViewList.Add(fv);
            foreach (var tinysection in item)
            {
                // The door of the item held in siv is skipped, so it is not added a second time.
                if (siv != null && siv.TinySD.sectionId == tinysection.tinySectionDefine.sectionId)
                {
                    continue;
                }

                GameObject doorgo = null;
            	if(tinysection.tinySectionDefine.doorType >= 5)
				{
					doorgo = Resources.Load(resPath + doorNameList[tinysection.tinySectionDefine.doorType ]) as GameObject;	
				}
				else
				{
					doorgo = Resources.Load(resPath + doorNameList[tinysection.tinySectionDefine.chapterId - 1]) as GameObject;	
				}
                
                fv.AddSectionItem(tinysection, doorgo);
            }

        }
        // With fewer real floors than maxFloor, the head falls back to floorViewList[0], which is
        // the highest floor because of the descending sort.
        if(floorViewList.Count < Global.playerExtra.playerExtend.maxFloor && Global.headCurrFloor == -1)
        {

            GameObject go = NGUITools.AddChild(floorViewList[0].gameObject, head);
            headMove = go.GetComponent<HeadMove>();
            if (Global.headCurrX != -99999)
            {
                headMove.defaultX = Global.headCurrX;
            }
            headMove.currFloor = floorViewList[0].Floor;
            headMove.sv = this;
            go.transform.localPosition = new Vector3(headMove.defaultX, headMove.floorY, 0);
        }
        grid.GetComponent<UIGrid>().Reposition();
        // loaded is set only after the grid has been repositioned, so Update sees a finished
        // layout.
        lock (loadedLock)
        {
            loaded = true;
        }
    }

    /// <summary>
    /// Rebuilds a recycled FloorView from the glist group whose key matches its Floor, choosing
    /// door prefabs with the same rules as AddFloor.
    /// </summary>
    public void CreatFloor(FloorView fv)
    {
        GameObject floorbg = Resources.Load(resPath + "FloorBg") as GameObject;
        GameObject floorLadder = Resources.Load(resPath + "aldder") as GameObject;
        GameObject floorback_bg = Resources.Load(resPath + "back_bg") as GameObject;
        GameObject floormask = Resources.Load(resPath + "Mask") as GameObject;
        IGrouping<int, SectionModel> model = glist.Where(a => (a.Key == fv.Floor)).FirstOrDefault();
        fv.Create(floorbg, floorLadder, floorback_bg, floormask, model);
        foreach (var st in model)
        {
            
            if(siv!= null && siv.TinySD.sectionId == st.tinySectionDefine.sectionId){
                continue;
            }
            GameObject go = null;
			if(st.tinySectionDefine.doorType >= 5)
			{
				go = Resources.Load(resPath + doorNameList[st.tinySectionDefine.doorType ]) as GameObject;	
			}
			else
			{
				go = Resources.Load(resPath + doorNameList[st.tinySectionDefine.chapterId - 1]) as GameObject;	
			}
			fv.AddSectionItem(st, go);

        }
    }
    private void Update()
    {



        // This block runs once per load, because it clears loaded at its end.
        if (loaded && scrollView.verticalScrollBar.startFinish)
        {
            // A new total-star view is instantiated each time this block runs.
            SectionTotalStarView totalStarView = SectionTotalStarView.getInstance(this.gameObject);
            totalStarView.InitView(UILevelIntroView.GetUseTotalStar());

            int headFloor = 0;
            if(Global.headCurrFloor == -1)
            {
                headFloor = Global.playerExtra.playerExtend.maxFloor;
            }
            else
            {
                headFloor = Global.headCurrFloor;
            }
            // Example with head floor 10 and 20 floors: p = 10/21 ≈ 0.476, the correction is
            // 0.024*20*(-0.003) ≈ -0.0014, so t ≈ 0.525. The value is inverted because higher
            // floors come first in the grid.
            float p = (float)headFloor / (float)(floorViewList.Count+1);
            float t = 1 - (p + (0.5f - p) * floorViewList.Count * (-0.003f));
            t = Mathf.Clamp(t, 0, 1);

            scrollView.verticalScrollBar.value = t;
            scrollView.OnScrollBar();
            scrollView.UpdatePosition();

            sidePanel.SetLevel(Global.playerExtra.playerExtend.maxFloor);
            StartCoroutine(NextSecMoveHead());

            ////新功能解锁 test
			if(Global.CURR_SECTIONDATA != null && Global.USER_DATA != null)
			{
            	// The key is the user id followed by the section id. An empty value means the
            	// chapter unlock has not been shown yet; for a section with doorType 6 it is shown
            	// once and then marked "done".
            	string strUnLockChap = PlayerPrefs.GetString(Global.USER_DATA.id.ToString() +　Global.CURR_SECTIONDATA.sectionId);
                Debug.Log("strUnLockChap:" + strUnLockChap);
				if(strUnLockChap == string.Empty)
				{
					if(Global.SYS_CONFIG.tinySection.Where(a => a.sectionId == Global.CURR_SECTIONDATA.sectionId).FirstOrDefault()?.doorType == 6)
					{
                        Debug.Log("UnLockChap.Create();");
						UnLockChap.Create();
						PlayerPrefs.SetString(Global.USER_DATA.id.ToString() +　Global.CURR_SECTIONDATA.sectionId,"done");
					}
				}
			}

            if (((SectionController)controller).LoadFinish != null)
            {
                ((SectionController)controller).LoadFinish();
            }
            lock (loadedLock)
            {
                loaded = false;
            }
        }

        // A mouse press closes an open side panel when it lands left of x = 7 in this view's space
        // and outside the arrow sprite's half-width and half-height bounds.
        if(Input.GetMouseButtonDown(0))
        {
            Vector3 viewPos = this.transform.InverseTransformPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition));
            Vector3 checkPos = sidePanel.arrow.transform.InverseTransformPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition));
            UISprite sp = sidePanel.arrow.GetComponent<UISprite>();
            if (sidePanel.isShow && viewPos.x < 7.0f && (checkPos.x > (sp.width / 2) || checkPos.x < (-sp.width / 2) || checkPos.y > (sp.height / 2) || checkPos.y < (-sp.height / 2)))
            {
                sidePanel.ShowOrHidePanel();
            }
                
        }
    }
    IEnumerator NextSecMoveHead()
    {
        // The delay lets the scroll position settle, and the mask is active only while the door
        // lookup runs.
        yield return new WaitForSeconds(0.2f);
        nextSectionMask.SetActive(true);
        Debug.Log("tofloor:"+toFloor+"todoor:"+toSectionId);
		if(toSectionId >= 0 && toFloor >= 0)
		{
			FindDoorAndKnock();
			
		}
		nextSectionMask.SetActive(false);
    }

    /// <summary>
    /// Finds the grid child whose FloorView is on toFloor, then the child tagged "door" on it whose
    /// section matches toSectionId.
    /// </summary>
    void FindDoorAndKnock()
    {
        foreach (Transform t in grid.transform)
        {

            FloorView fv = t.gameObject.GetComponent<FloorView>();
            if (fv == null)
            {
                continue;
            }
            if (fv.Floor == toFloor)
            {
                if(fv == null)
                {
                    Debug.Log("floor is null");
                }

                Transform door = null;
                foreach (Transform child in fv.grid.transform)
                {

                    if (child.gameObject.tag == "door" && child.gameObject.GetComponent<SctionItemView>().TinySD.sectionId == toSectionId)
                    {
                        door = child;
                        Debug.Log("get floorgame:" + door.gameObject.name);
                        break;
                    }
                }
                if(door != null)
                {
                    AutoKnockDoor(door, fv);
                }
            }
        }
    }


    void AutoKnockDoor(Transform door,FloorView fv)
    {
       
        // siv is kept, so AddFloor and CreatFloor skip this door when they rebuild.
        siv = door.gameObject.GetComponent<SctionItemView>();
        siv.flag = true;
        Debug.Log("sctionItemView:" + siv.gameObject.name);
        Global.headCurrFloor = fv.Floor;
        headMove.startMove(fv, 0, siv);
    }

    public void Close()
    {

        controller.DoMoveBack();
    }

    void ClickActivity()
    {
        // Any pending door target is dropped before the activity window opens.
        if(headMove.isMove && headMove.tagetDoor != null )
        {
            headMove.tagetDoor = null;
        }
        UIManager.instance.NextMoudleForNewWin(new ExcitingActivitiesController());
    }

	public void UpdateItem(GameObject go, int wrapIndex, int realIndex)
	{
		// Wrap indices are shifted by 7, and rows that still come out negative are left unbound.
		realIndex += 7;
		if (realIndex < 0)
		{
			return;
		}


		go.GetComponent<FloorView>().Floor = realIndex;

		go.GetComponent<FloorView>().SetData(slist, realIndex);
		cuurFloor = realIndex;
		  
		// When a recycled row still holds the head but now shows another floor, the head is moved
		// under the scroll view and hidden with alpha 0.
		Transform headTran=go.transform.FindChild("Head");
		if(headTran!=null && headTran.gameObject.GetComponent<HeadMove>().currFloor!=realIndex)
		{
			if(headMove.isMove)
			{
				headMove.tagetFloor = null;
			}
					
			headMove.gameObject.transform.parent=scrollView.gameObject.transform;
			headMove.gameObject.GetComponent<UIPanel>().alpha=0;
		}

		// The row that shows the head's floor takes the head back, visible, at its default
		// position.
		if(realIndex == headMove.currFloor)
		{
			
			headMove.gameObject.transform.parent=go.transform;
			headMove.gameObject.GetComponent<UIPanel>().alpha=1;
			headMove.gameObject.transform.localPosition=new Vector3(headMove.defaultX,headMove.floorY,0);

		}
				

		// Floors above the max floor get no click handler. A click on another floor starts a move
		// with an x of (mouse x - 250) * 2, so x 300 gives 100; during a move, the click only
		// retargets it.
		if(realIndex > Global.playerExtra.playerExtend.maxFloor)
		{
			UIEventListener.Get(go).onClick=null;
		}
		else
		{
			UIEventListener.Get(go).onClick = delegate(GameObject mygo)
			{
				Debug.Log("mousePosition:" + Input.mousePosition);
				if(!headMove.isMove)
				{
					headMove.startMove(go.GetComponent<FloorView>(),(Input.mousePosition.x - 250) * 2,null);
				}
				else
				{
					headMove.tagetFloor = go.GetComponent<FloorView>();
				}
				
				
			};
		}
	
	}
}
