/*
 * Controls one level door on a floor: its label, stars, animation, icon and button. TinySD
 * configures the door and Starts then sets stars and the animation state, in that order, because
 * Starts reads TinySD. A click sends the floor's head marker to the door or retargets a running
 * move. When the marker arrives, GetSectionData caches the section, then opens the intro at once
 * for a door with stars or after the opening animation's end event.
 */
using UnityEngine;
using Spine;
using System.Linq;
using System.Collections.Generic;

public class SctionItemView : MonoBehaviour
{
    public UISprite[] starList;
    public string animationName;
    public GameObject doorAnimation;
    public SkeletonAnimation ska;
    public UILabel scetionId;
    public UIButton button;
    TinySectionDefine tinySD;
    /// <summary>
    /// Last value given to Starts; GetSectionData uses it to choose between the opening animation
    /// and opening the intro directly.
    /// </summary>
    private int stars = 0;
    ReqBattle reqBattle = new ReqBattle();
    /// <summary>
    /// Set by a click; OnAnimationEvent acts only while it is true.
    /// </summary>
    public bool flag;

    public UISprite ico;
    public bool isGoalDoor;
    public Dictionary<GameObject, GameObject> list;

    /// <summary>
    /// Setting it configures the label, enables the button only up to the player's maxFloor, and
    /// picks animation and icon. doorType 2 in chapter 1 gives "wood" with "ice", and doorType 5 or
    /// 6 gives "animation" with "boss".
    /// </summary>
    public TinySectionDefine TinySD
    {
        get
        {
            return tinySD;
        }

        set
        {
            if (value.sectionId == 51)
            {
                Debug.Log("create sectionid 51");
            }
            ska = doorAnimation.GetComponent<SkeletonAnimation>();
            tinySD = value;
            scetionId.text = value.sectionId.ToString();
            if (value.floor <= Global.playerExtra.playerExtend.maxFloor)
            {
                button.isEnabled = true;
            }
            else
            {
                button.isEnabled = false;
            }
            if (tinySD.doorType < 5)
            {
                if (tinySD.chapterId == 1)
                {
                    ska.AnimationName = "wood";
                }
                else if (tinySD.chapterId == 2)
                {
                    ska.AnimationName = "green";                    
                }
                else
                {
                    ska.AnimationName = "animation";
                   
                }
            }
            else
            {
                ska.AnimationName = "animation";
            }

            string icoSprite = string.Empty;
            // A doorType outside 1 to 6 leaves an empty sprite name.
            switch (tinySD.doorType)
            {
                case 1:
                    icoSprite = "star";
                    break;
                case 2:
                    icoSprite = "ice";
                    break;
                case 3:
                    icoSprite = "lace";
                    break;
                case 4:
                    icoSprite = "fall";
                    break;
                case 5:
                    icoSprite = "boss";
                    break;
                case 6:
                    icoSprite = "boss";
                    break;
            }
            ico.spriteName = icoSprite;
               
        }
    }

    /// <summary>
    /// Needs TinySD assigned first and at least three entries in starList.
    /// </summary>
    public int Starts
    {
        set
        {
            if (TinySD.doorType < 5)
            {
                for (int i = 0; i < 3; i++)
                {
                    starList[i].gameObject.SetActive(false);
                }
                // At most three stars show: a value of 5 lights the first three and 2 lights the
                // first two.
                for (int i = 0; i < value; i++)
                {
                    if (i < 3)
                    {
                        starList[i].gameObject.SetActive(true);
                    }

                }

                // A door with stars gets time scale 10000 and one without gets 0, so a starless
                // door's animation does not advance after Reset.
                if (value > 0)
                {
                    ska.timeScale = 10000;
                }
                else
                {
                    ska.timeScale = 0;
                    if (TinySD.floor > Global.playerExtra.playerExtend.maxFloor)
                    {
                        button.isEnabled = false;
                    }

                }
                ska.loop = false;
                ska.Reset();
            }
            else
            {
                // Doors with doorType 5 or higher show no stars, and only a zero value changes
                // their animation and button.
                for (int i = 0; i < 3; i++)
                {
                    starList[i].gameObject.SetActive(false);
                }
                if (value == 0)
                {
                    ska.timeScale = 0;
                    if (TinySD.floor > Global.playerExtra.playerExtend.maxFloor)
                    {
                        button.isEnabled = false;
                    }
                    ska.loop = false;
                    ska.Reset();

                }
            }
            
            stars = value;
        }
    }

    /// <summary>
    /// Caches the skeleton and registers OnClick on the button.
    /// </summary>
    void Start()
    {
        ska = doorAnimation.GetComponent<SkeletonAnimation>();
        button.onClick.Add(new EventDelegate(OnClick));
      
    }


    public void OnClick()
    {
        Debug.Log("aaaa");
        FloorView currentFloorView = NGUITools.FindInParents<FloorView>(gameObject);
        // Doors above the player's maxFloor ignore clicks.
        if (currentFloorView.Floor > Global.playerExtra.playerExtend.maxFloor)
        {
            return;
        }
        flag = true;

        if (!currentFloorView.sectionView.headMove.isMove)
        {
            // startMove replaces this mouse-based x with the door's own x, because a door is
            // passed.
            currentFloorView.sectionView.headMove.startMove(currentFloorView, UnityEngine.Input.mousePosition.x - 250, this);
        }
        else
        {
            // During a move only the targets change; the running chain reads them when its
            // same-floor leg ends.
            currentFloorView.sectionView.headMove.tagetFloor = currentFloorView;
            currentFloorView.sectionView.headMove.tagetDoor = this;

        }
    }

    public void QuerySection(TinySectionDefine TinySD)
    {
        reqBattle.QuerySectionDefine(GetSectionData, TinySD.chapterId, TinySD.sectionId);
    }
    public void GetSectionData(SectionDefine section)
    {
        // Clears the section view's siv, then stores the section as the current one globally.
        NGUITools.FindInParents<FloorView>(gameObject).sectionView.siv = null;
        Debug.Log("section:" + section.sectionId);
        Global.CURR_SECTION_DEFINE = section;
        Global.CURR_SECTIONDATA = new SectionData(section);
        SectionDefine cachedSection = null;
        if (Global.CHAPTER_DATA != null)
        {
            cachedSection=Global.CHAPTER_DATA.Where(a => { return a.sectionId == section.sectionId; }).FirstOrDefault();
        }

        // The section is appended to the cache only if no entry with its sectionId exists.
        if ((Global.CHAPTER_DATA == null) || (cachedSection==null))
        {
            // When CHAPTER_DATA is null the cache is created first.
            if (Global.CHAPTER_DATA == null) Global.CHAPTER_DATA = new List<SectionDefine>();
            Global.CHAPTER_DATA.Add(section);
        }
        else
        {
            cachedSection = section;

        }
        // A door without stars plays its opening animation once at normal speed, and
        // OnAnimationEvent opens the intro. A door with stars opens it immediately and releases
        // the head marker.
        if (stars <= 0)
        {
            Debug.Log("timeScale没有通关，播放动画 ");
            ska.AnimationName = ska.AnimationName;
            ska.loop = false;
            ska.timeScale = 1;
            ska.Reset();
            // The handler is removed before it is added, so a door chosen again opens one intro.
            ska.state.Event -= new Spine.AnimationState.EventDelegate(OnAnimationEvent);
            ska.state.Event += new Spine.AnimationState.EventDelegate(OnAnimationEvent);
        }
        else if (stars > 0)
        {

            Debug.Log("UIManager:通关，播放动画 ");
            UIManager.instance.NextMoudleForNewWin(new UILevelIntroControl());
            FloorView currentFloorView = NGUITools.FindInParents<FloorView>(gameObject);
            currentFloorView.sectionView.headMove.isAnimPlay = false;
            currentFloorView.sectionView.nextSectionMask.SetActive(false);
            button.isEnabled = true;
            if (currentFloorView.sectionView.sidePanel.isShow)
            {
                currentFloorView.sectionView.sidePanel.ShowOrHidePanel();
            }
        }

       


    }

    /// <summary>
    /// On the "end" event of a clicked door's animation, it re-enables the button, opens the level
    /// intro, releases the head marker, hides the next-section mask, closes an open side panel and
    /// freezes the animation again.
    /// </summary>
    public void OnAnimationEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        if (flag)
        {
            if (e.ToString() == "end")
            {
                button.isEnabled = true;
                UIManager.instance.NextMoudleForNewWin(new UILevelIntroControl());
                Debug.Log("OnAnimationEvent:");
                FloorView currentFloorView = NGUITools.FindInParents<FloorView>(gameObject);
                currentFloorView.sectionView.headMove.isAnimPlay = false;
                currentFloorView.sectionView.nextSectionMask.SetActive(false);
                if (currentFloorView.sectionView.sidePanel.isShow)
                {
                    currentFloorView.sectionView.sidePanel.ShowOrHidePanel();
                }
                ska.timeScale = 0;
                ska.loop = false;
                ska.AnimationName = ska.AnimationName;
                ska.Reset();
            }
        }
    }

    
}
