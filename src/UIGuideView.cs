/*
 * Runs the eight-page gameplay guide. The static GuideHandler decides from the current section and
 * a per-user PlayerPrefs flag whether to open it, and GetIndex picks the starting page. Once open,
 * pages change by buttons or by horizontal swipes. Each page change updates the title and wrapped
 * description text, and a coroutine swaps the Spine animation, the arrow sprites and the page
 * label. CanUsePerfectBegin reads the same flags to report whether the current section's guide has
 * already been seen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine;
public class UIGuideView : BaseView
{

	/// <summary>
	/// Invoked with true when the close button is pressed, just before the view is destroyed.
	/// </summary>
	public static System.Action<bool> CloseGuide;
	public GameObject[] gameobjectArr;
	public UILabel lblTitle;
	public UILabel lblPage;
	public UISprite spriteLeftBtn;
	public UISprite spriteRightBtn;
	public UILabel lblDiscription1;
	public UILabel lblDiscription2;
	public UILabel lblDiscription3;
	/// <summary>
	/// Static so that GetIndex can set the starting page before the view exists; InitView then
	/// opens on that page.
	/// </summary>
	public static int curIndex = 0;
	int totalPage = 8;
	string shadowName = "btn_traingle_2";
	string lightName = "btn_traingle_1";
	public GameObject mainObj;
	/// <summary>
	/// Greatest number of characters per description line; ShowTxtByIndex splits the text across
	/// three labels by this count.
	/// </summary>
	int maxsizeInLine = 14;
	public SkeletonAnimation animation;
	string desTxt = string.Empty;
	public override void InitView() {

		// The panel starts almost at zero scale and grows to full size over one second.
		mainObj.transform.localScale = new Vector3 (0.001f, 0.001f, 0.001f);
		TweenScale.Begin (mainObj, 1, new Vector3 (1, 1, 1));
		StartCoroutine(ShowAndHideObjInArr(curIndex));
		ShowTxtByIndex (curIndex);
	}

	float distancePos = 0;

	Vector3 inputPos = Vector3.zero;

	bool isCanMove = false;

	float timeCount = 0;

	/// <summary>
	/// Swipes are ignored for the first second after the view appears. timeCount only grows until
	/// isCanMove becomes true.
	/// </summary>
	void Update()
	{
		if(!isCanMove)
		{
			timeCount+=Time.deltaTime;
		}
		if(timeCount>=1)
		{
			isCanMove = true;
		}
		if (isCanMove) {
			// Phones read a single touch and ignore multi-touch. Other platforms use the left
			// mouse button, and both measure start x minus end x.
			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
			{
				if (Input.touchCount != 1)
					return;
			
				Touch touch = Input.GetTouch (0);

				if (touch.phase == TouchPhase.Began) {
				
					inputPos = touch.position;

				} else if (touch.phase == TouchPhase.Ended) {
				
					distancePos = inputPos.x - touch.position.x;
					Debug.Log (inputPos.x-touch.position.x);
					DoMoveHandler ();
				}
			
			} else { 
				if (Input.GetMouseButtonDown (0)) {
				
					inputPos = Input.mousePosition;

				} else if (Input.GetMouseButtonUp (0)) {
				
					distancePos = inputPos.x - Input.mousePosition.x;
					DoMoveHandler ();
				}
			}
		}
	}

	/// <summary>
	/// A drag of at least 100 pixels to the left moves to the next page, and one of at least 100
	/// pixels to the right moves back. Shorter drags and drags past either end do nothing.
	/// </summary>
	void DoMoveHandler(){
		if (distancePos >= 100) {
			
			if (curIndex >= totalPage - 1)
				return;  

			curIndex++;
			ShowTxtByIndex (curIndex);

			StartCoroutine (ShowAndHideObjInArr (curIndex));

		} else if (distancePos <= -100) {

			if (curIndex <= 0)
				return;

			curIndex--;
			ShowTxtByIndex (curIndex);

			StartCoroutine (ShowAndHideObjInArr (curIndex));
		}
	}

	void ClickEventHandler (GameObject obj)
	{
		// Plays the button's own Animation component, then acts by the object's name.
		obj.GetComponent<Animation> ().Play ();
		switch (obj.name) {
		case "closeBtn":
			if (CloseGuide != null) {
				CloseGuide (true);
			}
				
			Destroy (this.gameObject);
			break;
		case "leftBtn":
			if (curIndex <= 0)
				return;
			curIndex--;
			ShowTxtByIndex (curIndex);

			StartCoroutine (ShowAndHideObjInArr (curIndex));
			break;
		case "rightBtn":
			if (curIndex >= totalPage - 1)
				return;
				
			curIndex++;
			ShowTxtByIndex (curIndex);

			StartCoroutine (ShowAndHideObjInArr (curIndex ));

			break;
		}
	}

	/// <summary>
	/// Page index 0 plays Spine animation "01" and index 7 plays "08". Each arrow is dimmed at its
	/// end of the range, and the label reads e.g. "1/8".
	/// </summary>
	IEnumerator ShowAndHideObjInArr(int curIndex,int second = 0){

		yield return new WaitForSeconds(second);
        animation.gameObject.SetActive(true);
			ChangeAnimation("0"+(curIndex+1),true,1);
        if (curIndex == 0) {
			spriteLeftBtn.spriteName = shadowName;
		} else {
			spriteLeftBtn.spriteName = lightName;
		}

		if (curIndex == totalPage-1) {
			spriteRightBtn.spriteName = shadowName;
		} else {
			spriteRightBtn.spriteName = lightName;
		}

		lblPage.text = (curIndex + 1) + "/" + totalPage;

    }

	public static bool isShowGuide = false;

	/// <summary>
	/// Clears isShowGuide, then for the listed sections builds the key from user id, "DDPGuide00"
	/// and section number; for user 42 in section 11 that is "42DDPGuide0011". A value of 0 shows
	/// the guide once and stores 1, so it is not shown again.
	/// </summary>
	public static void GuideHandler(){

		long userid = Global.USER_DATA.id;

		isShowGuide = false;
		int section = Global.CURR_SECTIONDATA.sectionId;
		switch (section) {

		case 1:
		case 2:
		case 3:
		case 4:
		case 5:
		case 8:
		case 11:
		case 21:
            Debug.Log(userid + "DDPGuide00" + section);
            GetIndex(section,userid);
            if (PlayerPrefs.GetInt(userid + "DDPGuide00" + section) == 0)
            {
                isShowGuide = true;
                PlayerPrefs.SetInt(userid + "DDPGuide00" + section, 1);
                
                UIManager.instance.NextMoudleForNewWin(new UIGuideControl());
            }
			break;

		}

	}

	/// <summary>
	/// Maps a section to its guide page: sections 1 to 5 go to pages 0 to 4, section 11 to page 5,
	/// section 21 to page 6 and section 8 to page 7. It also creates the flag with value 0 if the
	/// key is missing.
	/// </summary>
	static void GetIndex(int section,long userId){

		switch (section) {

		case 1:
		case 2:
		case 3:
		case 4:
		case 5:
			curIndex = section - 1;
                if (!PlayerPrefs.HasKey(userId + "DDPGuide00" + section))
                {
                    PlayerPrefs.SetInt(userId + "DDPGuide00" + section, 0);
                }
			break;

            case 8:
			curIndex = 7;
                if (!PlayerPrefs.HasKey(userId + "DDPGuide00" + section))
                {
                    PlayerPrefs.SetInt(userId + "DDPGuide00" + section, 0);
                }
			break;

		case 11:
			curIndex = 5;
            if (!PlayerPrefs.HasKey(userId + "DDPGuide00" + section))
            {
                PlayerPrefs.SetInt(userId + "DDPGuide00" + section, 0);
            }
			break;

		case 21:
			curIndex = 6;
            if (!PlayerPrefs.HasKey(userId + "DDPGuide00" + section))
            {
                PlayerPrefs.SetInt(userId + "DDPGuide00" + section, 0);
            }
			break;

		}
	}

	void ShowTitleAndDiscription(){
		
		int section = Global.CURR_SECTIONDATA.sectionId;

	}

	/// <summary>
	/// Pages 0 to 7 set the title and description. Any other index leaves the previous text in
	/// place.
	/// </summary>
	void ShowTxtByIndex(int index){

		switch (index) {
		
		case 0:
			lblTitle.text = "消除方块";
			desTxt = "把红色方块连成一线超过3个时，会将它们一起消除掉";
			break;
		case 1:
			lblTitle.text = "触发炸弹";
			desTxt = "消除了带有炸弹效果的方块时，会将炸弹立即触发";
			break;
		case 2:
			lblTitle.text = "击败敌人";
			desTxt = "消除的方块数量越多越快，敌人的血量会持续的减少，直至被消灭";
			break;
		case 3:
			lblTitle.text = "炸弹生成";
			desTxt = "当一次消除4个或以上的同色方块时，会自动生成一个带有炸弹效果的新方块";
			break;
		case 4:
			lblTitle.text = "冰块";
			desTxt = "方块在消除时，也会将覆盖其上的冰块效果解除";
			break;
        case 7:
                lblTitle.text = "铁块";
                desTxt = "铁块是永远不能被消除的，而且还会挡住里面的方块不被消除";
                break;
            case 5:
			lblTitle.text = "锁链";
			desTxt = "覆盖在方块上的锁链会阻止一次方块本身的消除";
			break;
		case 6:
			lblTitle.text = "降落伞";
			desTxt = "当降落伞落到最底层的时候，会自动爆炸消失";
			break;
		}

		// With 14 characters per line, a 20-character text becomes lines of 14 and 6. From 28
		// characters up, the third label gets the rest, however long it is. Up to 14 characters
		// stays on one line.
		if (desTxt.Length > maxsizeInLine && desTxt.Length < maxsizeInLine * 2) {
		
			lblDiscription1.text = desTxt.Substring (0, maxsizeInLine);
			lblDiscription2.text = desTxt.Substring (maxsizeInLine, desTxt.Length - maxsizeInLine);
			lblDiscription3.text = string.Empty;

		} else if (desTxt.Length >= maxsizeInLine * 2) {
		
			lblDiscription1.text = desTxt.Substring (0, maxsizeInLine);
			lblDiscription2.text = desTxt.Substring (maxsizeInLine, maxsizeInLine);
			lblDiscription3.text = desTxt.Substring (maxsizeInLine * 2, desTxt.Length - maxsizeInLine * 2);
		} else {
			lblDiscription1.text = desTxt;
			lblDiscription2.text = lblDiscription3.text = string.Empty;
		}
	}

	/// <summary>
	/// Returns false only for a listed section whose guide flag is still 0; any other section gets
	/// true. The keys match the ones built in GuideHandler.
	/// </summary>
	public static bool CanUsePerfectBegin(){
		int section = Global.CURR_SECTIONDATA.sectionId;
		long userid = Global.USER_DATA.id;

		switch (section) {

		case 1:
			if (PlayerPrefs.GetInt(userid + "DDPGuide001") == 0)
				return false;

			break;

		case 2:
			if (PlayerPrefs.GetInt(userid + "DDPGuide002") == 0)
				return false;

			break;

		case 3:
			if (PlayerPrefs.GetInt(userid + "DDPGuide003") == 0)
				return false;

			break;

		case 4:
			if (PlayerPrefs.GetInt(userid + "DDPGuide004") == 0)
				return false;

			break;

		case 5:
			if (PlayerPrefs.GetInt(userid + "DDPGuide005") == 0)
				return false;

			break;

		case 8:
			if (PlayerPrefs.GetInt(userid + "DDPGuide008") == 0)
				return false;

			break;

		case 11:
			if (PlayerPrefs.GetInt(userid + "DDPGuide0011") == 0)
				return false;
			break;

		case 21:
			if (PlayerPrefs.GetInt(userid + "DDPGuide0021") == 0)
				return false;
			break;

		}

		return true;
	}

    /// <summary>
    /// Any Spine event on the animation resets it to its start.
    /// </summary>
    public virtual void OnAnimationEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        animation.Reset();
    }

    public void ChangeAnimation(string animationName, bool loop = false, float timeScale = 1f)
    {
        // Unsubscribing first keeps the handler attached only once, however many times the
        // animation is changed.
        animation.state.Event -= this.OnAnimationEvent;
        animation.AnimationName = animationName;
        animation.timeScale = timeScale;
        animation.loop = loop;
        animation.Reset();
        animation.state.Event += this.OnAnimationEvent;
    }

}
