/*
 * Drives the player's head marker across a stacked section map, one floor at a time, toward a
 * chosen floor and door. startMove records the target and calls MoveHead, which picks the next
 * leg. A far target gets a jump to a floor near it, a nearby one gets a two-tween climb or descent
 * by a ladder, and a target on the same floor gets a horizontal tween. Each climb or descent
 * updates currFloor, reparents the marker and calls MoveHead again until the floors match. The
 * same-floor leg raises OnMoveFinish, which Start wires to OnFinish, and that clears isMove and
 * starts entering the door's section.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using Spine;
using Event = Spine.Event;

public class HeadMove : MonoBehaviour
{
    /// <summary>
    /// Floor number the marker stands on. It changes by one per climb or descent, which also copy
    /// it to Global.headCurrFloor, or directly by a jump.
    /// </summary>
    public int currFloor;
    /// <summary>
    /// Copied from tagetFloor.Floor on every MoveHead call, so a target changed during a move is
    /// picked up at the next leg.
    /// </summary>
    public int tofloor;
    /// <summary>
    /// Duration in seconds of each TweenPosition leg, and the speed argument of the iTween helpers.
    /// </summary>
    public float speed = 0.3f;
    /// <summary>
    /// Local x where a jump places the marker, and the x passed on when a same-floor leg finds the
    /// target floor changed. startMove sets it to the requested x and OnFinish to the final x.
    /// </summary>
    public float defaultX = 50f;
    /// <summary>
    /// Local y that a descent ends at after reparenting to the lower floor; a jump also lands here.
    /// </summary>
    public float floorY = -49f;
    /// <summary>
    /// Local y that a climb reaches on the current floor before the marker is reparented to the
    /// floor above.
    /// </summary>
    public float floorTopY = 127f;
    /// <summary>
    /// Ladder x positions read only by the iTween helpers; the tween path reads ladder x from each
    /// floor's adderLeft and adderRight.
    /// </summary>
    public float leftLadderX = 50f;
    public float rightLadderX = 200f;

    public float floorHeight = 50;

    public float nowY;
    public float nowX;

    /// <summary>
    /// True from startMove until the chain ends. While it is true, door clicks retarget the running
    /// move instead of starting a new one.
    /// </summary>
    public bool isMove;
    public SctionItemView tagetDoor;
    public GameObject headBg;

    /// <summary>
    /// Seconds left until Update reloads the head sprite.
    /// </summary>
    private float headRefreshTime = 1;
    private object moveLock = new object();
    public Action OnMoveFinish;
    public FloorView tagetFloor;
    public SectionView sv;
    public UISprite headIco;
    public UIPanel headPanel;
    public GameObject headobj;

    /// <summary>
    /// Set when the marker reaches a door and its section starts opening; startMove does nothing
    /// while it is set, and the door clears it once the level intro is shown.
    /// </summary>
    public bool isAnimPlay;

    /// <summary>
    /// Starts an iTween move of this GameObject to (x, y, 0) at speed; the helpers below build on
    /// it.
    /// </summary>
    void Move(float x, float y)
    {
        Hashtable args = new Hashtable();
        args.Add("speed", speed);
        args.Add("position", new Vector3(x, y, 0));
        iTween.MoveTo(gameObject, args);
    }

    void MoveY(float y)
    {
        Move(nowX, y);
    }

    void MoveX(float x)
    {
        Move(x, nowY);
    }

    // 移动到上梯子
    void MoveToUpPoint(int floor)
    {
        // Even floors climb at the right ladder and odd floors at the left, so floor 2 uses
        // rightLadderX and floor 3 uses leftLadderX.
        if (floor % 2 == 0)
        {
            MoveX(rightLadderX);
        }
        else
        {
            MoveX(leftLadderX);
        }
    }

    // 移动到下梯子
    void MoveToDownPoint(int floor)
    {
        // Descent uses the parity of the floor above: from floor 3 this checks floor 4, which is
        // even, so the right ladder is used.
        MoveToUpPoint(floor + 1);
    }

    void MoveUp()
    {
        Move(nowX, nowY + floorHeight);
    }

    void MoveDown()
    {
        Move(nowX, nowY - floorHeight);
    }

    /// <summary>
    /// One ladder move plus one floorHeight step per floor crossed; from 1 to 3 it climbs at floors
    /// 1 and 2. The second loop runs only when the destination is below.
    /// </summary>
    void MoveToFloor(int nowFloor, int destFloor)
    {
        for (; nowFloor < destFloor; ++nowFloor)
        {
            MoveToUpPoint(nowFloor);
            MoveUp();
        }

        for (; nowFloor > destFloor; --nowFloor)
        {
            MoveToDownPoint(nowFloor);
            MoveDown();
        }
    }

    void MoveToPoint(int nowFloor, int destFloor, int destX)
    {
        MoveToFloor(nowFloor, destFloor);
        MoveX(destX);
    }

	// Use this for initialization
    void Start()
    {

        // Centres the head background, routes OnMoveFinish to OnFinish and shows the current head
        // sprite.
        headBg.transform.localPosition = Vector3.zero;
        OnMoveFinish += () => { OnFinish(); };
        headIco.spriteName = "picture_" + Global.USER_DATA.head;
    }

    public void startMove(FloorView taget, float x, SctionItemView door)
    {
        // While a door's opening sequence runs, clicks are ignored until the door clears
        // isAnimPlay.
        if(isAnimPlay) return;
        lock (moveLock)
        {
            isMove = true;
        }
        tagetDoor = door;
        // With a door, the door's local x replaces the passed x, so the marker stops in front of
        // it.
        if (tagetDoor != null)
        {
            x = tagetDoor.transform.localPosition.x;
            Debug.Log("door:" + door.TinySD.sectionId);
            Debug.Log(" door Name:" + door.gameObject.name);
        }
        Debug.Log("star move!");
        if (taget != null)
        {
            Debug.Log("tagetFloor:" + taget.Floor);
        }
        // Target and x are stored before MoveHead, which reads tagetFloor and, for jumps,
        // defaultX.
        tagetFloor = taget;
        defaultX = x;
        Debug.Log("moveHead before!");
        MoveHead(x);
    }

    void Update()
    {
        // Counts down by frame time and reloads the sprite about once a second, so a changed
        // Global.USER_DATA.head shows within a second.
        headRefreshTime -= Time.deltaTime;
        if (headRefreshTime <= 0)
        {
            headIco.spriteName = "picture_" + Global.USER_DATA.head;
            headRefreshTime = 1;
        }
    }

    /// <summary>
    /// Returns the longest run of consecutively numbered active floors in sv.floors. Active floors
    /// 1, 2, 3, 5, 6 form runs [1,2,3] and [5,6], so the result is [1,2,3]. On equal lengths the
    /// earlier run is kept, because only a strictly longer run replaces it.
    /// </summary>
    public List<FloorView> screeningList()
    {
        List<FloorView> flist = new List<FloorView>();
        foreach (GameObject floors in sv.floors)
        {
            if (floors.active)
            {
                flist.Add(floors.GetComponent<FloorView>());
            }
        }

        //floor的顺序
        flist.Sort(
            delegate(FloorView a, FloorView b)
            {
                // Ascending floor order puts consecutive numbers next to each other.
                return a.Floor.CompareTo(b.Floor);
            }
        );

        List<FloorView> maxList = new List<FloorView>();
        //筛选的list
        int lastFloorNum = -1;
        List<FloorView> tempList = new List<FloorView>();
        foreach (FloorView fv in flist)
        {
            int fNow = fv.Floor;
            // A gap or a repeated number closes the current run. Because lastFloorNum starts at
            // -1, a first floor of 0 joins the empty initial run.
            if (fNow != lastFloorNum + 1)
            {
                if (tempList.Count > maxList.Count)
                {
                    maxList = tempList;
                }
                tempList = new List<FloorView>();

            }
            tempList.Add(fv);
            lastFloorNum = fNow;
        }

        // The loop never closes the last run, so it is compared here; an empty sv.floors gives an
        // empty list.
        if (tempList.Count > maxList.Count)
        {
            maxList = tempList;
        }

        return maxList;
    }

    /// <summary>
    /// Plans and starts the next leg, and every climb or descent calls it again on finish until the
    /// floors match. From floor 10 to floor 2 the gap is 8, so the marker jumps to floor 6,
    /// descends four single floors, then moves along floor 2.
    /// </summary>
    public void MoveHead(float x)
    {

        // A missing or inactive target ends the move without any animation.
        if (tagetFloor == null || !tagetFloor.gameObject.active)
        {
            isMove = false;
            return;
        }
        tofloor = tagetFloor.Floor;
        // Positive means the target is below and negative means it is above.
        int floorDiff = currFloor - tofloor;
        Debug.Log("tf :" + floorDiff);

        //maxList是过滤过后的floorViewList
        List<FloorView> maxList = sv.floorViewList;
        // At six or more floors away, the marker is reparented onto the floor four short of the
        // target and planning restarts there. If that floor is not in sv.floorViewList, no leg is
        // started.
        if (Mathf.Abs(floorDiff) >= 6)
        {
            FloorView jumpFloor = null;
            if (floorDiff > 0)
            {
                //向下
                jumpFloor = maxList.Where(p => p.Floor == tofloor + 4).FirstOrDefault();
            }
            if (floorDiff < 0)
            {
                jumpFloor = maxList.Where(p => p.Floor == tofloor - 4).FirstOrDefault();
            }
            if (jumpFloor != null)
            {
                gameObject.GetComponent<UIPanel>().alpha = 1;
                Debug.Log("from:" + currFloor + "to:" + jumpFloor.Floor);
                currFloor = jumpFloor.Floor;
                transform.parent = jumpFloor.gameObject.transform;
                // The marker lands at defaultX on the jump floor's floorY before the recursive
                // call plans the rest.
                transform.localPosition = new Vector3(defaultX, floorY, 0);

                MoveHead(x);
            }
            Debug.Log("大于六的情况 !");
        }
        else
        {
            if (floorDiff > 0)
            {
                DownMoveFirst(maxList, x);
            }
            else if (floorDiff < 0)
            {
                UpMoveFirst(maxList, x);
            }
            else if (floorDiff == 0)
            {
                MoveInCurrFloor(x);
            }
        }
    }
    /// <summary>
    /// First leg of a one-floor descent: it slides along the current floor to the ladder x of the
    /// floor below, and DownMoveSecond then moves it down. If the floor below is not in slist,
    /// isMove is cleared.
    /// </summary>
    private void DownMoveFirst(List<FloorView> slist, float x)
    {
        if (currFloor != tofloor)
        {
            FloorView lowerFloor;
            lock(moveLock){
                lowerFloor = slist.Where(p => p.Floor == currFloor - 1).FirstOrDefault();
            }
            if (lowerFloor != null)
            {
                float ladderX = 0;
                // With both ladders active the right one wins because it is checked last; with
                // neither active the marker heads to x = 0.
                if (lowerFloor.adderLeft.gameObject.active)
                {
                    ladderX = lowerFloor.adderLeft.transform.localPosition.x;
                }
                if (lowerFloor.adderRight.gameObject.active)
                {
                    ladderX = lowerFloor.adderRight.transform.localPosition.x;
                }
                TweenPosition tp = gameObject.AddComponent<TweenPosition>();
                tp.from = transform.localPosition;
                tp.to = new Vector3(ladderX, transform.localPosition.y, 0);
                tp.duration = speed;
                tp.AddOnFinished(delegate
                {
  
                    lock (moveLock)
                    {
                        DownMoveSecond(slist, x);
                    }
                });
                tp.PlayForward();      
            }
            else
            {
                isMove = false;
                Debug.Log("向下! out ");
                return;
            }
        }
    }
    /// <summary>
    /// Second leg of a descent: it reparents the marker to the floor below and tweens it to floorY
    /// there, then decrements currFloor and plans the next leg.
    /// </summary>
    private void DownMoveSecond(List<FloorView> slist, float x)
    {
        TweenPosition twnPos = null;
        // Removes the first leftover tween found, normally the horizontal one, before adding a new
        // one.
        twnPos = gameObject.GetComponent<TweenPosition>();
        if (twnPos != null)
        {
            Destroy(twnPos);
        }
        twnPos = gameObject.AddComponent<TweenPosition>();

        FloorView lowerFloor;
        lock (moveLock)
        {
            lowerFloor = slist.Where(p => p.Floor == currFloor - 1).FirstOrDefault();
        }

        // If the floor below is gone by now, MoveHead replans from the unchanged currFloor and
        // isMove is then cleared.
        if (lowerFloor == null)
        {
            MoveHead(x);
            isMove = false;
            return;
        }
        // Unity keeps the world position when the parent changes, so the following localPosition
        // is in the lower floor's coordinates and the tween ends at that floor's floorY.
        gameObject.transform.parent = lowerFloor.gameObject.transform;
        Debug.Log("from:" + currFloor + "to:" + lowerFloor.Floor);
        twnPos.from = transform.localPosition;
        twnPos.to = new Vector3(transform.localPosition.x, floorY, 0);
        twnPos.duration = speed;
        twnPos.AddOnFinished(delegate
        {
            lock (moveLock)
            {
                Destroy(twnPos);
                Debug.Log("vertical over, next:");
                lock (moveLock)
                {
                    Debug.Log("currFloor now as :"+currFloor);
                    // currFloor drops only after the vertical tween ends, so MoveHead sees the
                    // floor the marker now stands on.
                    currFloor = currFloor - 1;
                    Global.headCurrFloor = currFloor;
                    Debug.Log("currFloor-- as :" + currFloor);
                }
                MoveHead(x);
                
            }
        });
        twnPos.PlayForward();
    }
    /// <summary>
    /// Same-floor leg: it slides to x, then replans if the target changed meanwhile, or else
    /// finishes.
    /// </summary>
    private void MoveInCurrFloor(float x)
    {
        TweenPosition twnPos = gameObject.AddComponent<TweenPosition>();
        twnPos.from = gameObject.transform.localPosition;
        twnPos.to = new Vector3(x, transform.localPosition.y, 0);
        twnPos.duration = speed;
        twnPos.AddOnFinished(delegate
        {
            Destroy(twnPos);
            FloorView headFloor = NGUITools.FindInParents<FloorView>(gameObject);

            // A click during the move may have set another floor; the marker replans toward it
            // with defaultX, and the door check corrects x once it gets there.
            if (tagetFloor != null && tagetFloor != headFloor)
            {
                MoveHead(defaultX);
                Debug.Log("tagetFloor");
            }
            else
            {
                if (tagetDoor != null)
                {
                    // A door on this floor at a different x gets one more same-floor leg;
                    // otherwise the move is complete.
                    if (tagetDoor.transform.localPosition.x != transform.localPosition.x)
                    {
                        MoveHead(tagetDoor.transform.localPosition.x);
                        Debug.Log("tagetDoor");
                    }
                    else
                    {
                        if (OnMoveFinish != null)
                        {
                            OnMoveFinish();
                        }
                    }
                }
                else
                {
                    if (OnMoveFinish != null)
                    {
                        OnMoveFinish();
                    }
                }
            }
        });
        Debug.Log("本层移动");
    }

    /// <summary>
    /// One-floor climb. A horizontal tween goes to the current floor's active ladder, and a
    /// vertical tween to floorTopY is delayed by speed. When the vertical tween ends, the marker is
    /// reparented upward, currFloor rises by one and MoveHead plans on.
    /// </summary>
    private void UpMoveFirst(List<FloorView> slist, float x)
    {
        Debug.Log("向上");
        if (currFloor != tofloor)
        {
            Debug.Log("移向上移动");
            // The climb uses the current floor's ladder, while a descent uses the lower floor's
            // ladder. A current floor missing from slist ends the move.
            FloorView fv = slist.Where(p => p.Floor == currFloor).FirstOrDefault();
            if (fv != null)
            {
                Debug.Log("fv2:" + fv.Floor);
                float ladderX = 0;
                if (fv.adderLeft.gameObject.active)
                {
                    ladderX = fv.adderLeft.transform.localPosition.x;
                }
                if (fv.adderRight.gameObject.active)
                {
                    ladderX = fv.adderRight.transform.localPosition.x;
                }
                Debug.Log("tx:" + ladderX);
                TweenPosition twnPos = gameObject.AddComponent<TweenPosition>();
                twnPos.from = transform.localPosition;
                twnPos.to = new Vector3(ladderX, transform.localPosition.y, 0);
                twnPos.duration = speed;

                Debug.Log("start first move!");
                TweenPosition twnPos2 = gameObject.AddComponent<TweenPosition>();
                twnPos2.from = new Vector3(ladderX, transform.localPosition.y, 0);
                twnPos2.to = new Vector3(ladderX, floorTopY, 0);
                twnPos2.duration = speed;
                // The delay equals the first tween's duration, so the climb starts once the marker
                // reaches the ladder.
                twnPos2.delay = speed;
                Debug.Log("start second move!");

                twnPos2.PlayForward();

                twnPos2.AddOnFinished(delegate
                {
                    lock (moveLock)
                    {
                        Destroy(twnPos);
                        Destroy(twnPos2);
                        Debug.Log("end second move!");
                        // With no floor above, the marker stays at floorTopY on the current floor
                        // and the move ends.
                        FloorView upperFloor = slist.Where(p => p.Floor == currFloor + 1).FirstOrDefault();
                        if (upperFloor == null)
                        {
                            Debug.Log("fv3 is null");
                            isMove = false;
                            return;
                        }
                        Debug.Log("set parent");
                        gameObject.transform.parent = upperFloor.gameObject.transform;
                        Debug.Log("from:" + currFloor + "to:" + upperFloor.Floor);
                        currFloor++;
                        Global.headCurrFloor = currFloor;
                        MoveHead(x);
                    }
                });
            }
            else
            {
                isMove = false;
                Debug.Log("up out!");
                return;
            }
        }
    }
    /// <summary>
    /// Vertical half of a climb as its own step. It replaces a tween on the marker with one up to
    /// floorTopY, and its finish does what UpMoveFirst's delayed tween does.
    /// </summary>
    private void UpMoveSecond(List<FloorView> slist,float x)
    {
        Debug.Log("end first move!");
        TweenPosition twnPos = null;
        twnPos = gameObject.GetComponent<TweenPosition>();
        if (twnPos != null)
        {
            Destroy(twnPos);
        }
        twnPos = gameObject.AddComponent<TweenPosition>();
        twnPos.from = transform.localPosition;
        twnPos.to = new Vector3(transform.localPosition.x, floorTopY, 0);
        twnPos.duration = speed;
        Debug.Log("start second move!");
        twnPos.gameObject.SetActive(true);
        twnPos.PlayForward();
        twnPos.AddOnFinished(delegate
        {
            Debug.Log("end second move start");
            lock (moveLock)
            {
                Destroy(twnPos);
                Debug.Log("end second move!");
                FloorView upperFloor = slist.Where(p => p.Floor == currFloor + 1).FirstOrDefault();
                if (upperFloor == null)
                {
                    Debug.Log("fv3 is null");
                    isMove = false;
                    return;
                }
                Debug.Log("set parent");
                gameObject.transform.parent = upperFloor.gameObject.transform;
                Debug.Log("from:" + currFloor + "to:" + upperFloor.Floor);
                currFloor++;
                Global.headCurrFloor = currFloor;
                MoveHead(x);
            }
        });
    }

    /// <summary>
    /// Clears each EventDelegate in the list; an empty list does nothing.
    /// </summary>
    public void ClearEven(List<EventDelegate> list)
    {

        for (int i = 0; i < list.Count; i++)
        {
            list[i].Clear();
        }
    }
    /// <summary>
    /// Runs when the same-floor leg ends. It frees the marker for new moves and records its x, then
    /// opens the gift window or starts entering the target door's section.
    /// </summary>
    public void OnFinish(){
        Debug.Log("move finish!");
        lock (moveLock)
        {
            isMove = false;
        }
        // The final x becomes the new defaultX and is also stored in Global.headCurrX.
        defaultX = gameObject.transform.localPosition.x;
        Global.headCurrX = defaultX;
        // A pending gift takes priority: the flag is reset and the activities window opens instead
        // of the door.
        if(Jump.IsTriggerGift){
            Jump.IsTriggerGift = false;
            UIManager.instance.NextMoudleForNewWin(new ExcitingActivitiesController());
        }
        else if (tagetDoor != null)
        {
            // isAnimPlay blocks new moves until the door shows its level intro, and the door
            // button stays disabled meanwhile.
            isAnimPlay = true;
            SectionDefine sectionData=null;
            if (Global.CHAPTER_DATA != null)
            {
                // A section cached in Global.CHAPTER_DATA is used directly. Otherwise ReqBattle
                // requests it with the door's GetSectionData as callback, and that callback caches
                // it.
                sectionData = Global.CHAPTER_DATA.Where(a => { return a.sectionId == tagetDoor.TinySD.sectionId; }).FirstOrDefault();
            }
            tagetDoor.button.isEnabled = false;
            if (sectionData != null)
            {

                Global.CURR_SECTION_DEFINE = sectionData;
                Global.CURR_SECTIONDATA = new SectionData(sectionData);
                tagetDoor.GetSectionData(sectionData);
            }
            else
            {
                ReqBattle r = new ReqBattle();
                r.QuerySectionDefine(tagetDoor.GetSectionData, tagetDoor.TinySD.chapterId, tagetDoor.TinySD.sectionId);
            }

        }
    }

}
