/*
 * A slide-out side panel showing the player's portrait, level, and a head marker on a vertical
 * bar. ShowOrHidePanel toggles isShow and plays the TweenPosition forward or in reverse. A left
 * swipe opens the panel and a right swipe closes it, but only while the section controller is the
 * current UI controller. The portrait sprite is refreshed once a second.
 */
using UnityEngine;

public class SidePanel : MonoBehaviour {
	public UILabel lab;
	
	public UISprite head;
	
	public GameObject headObject;
	
	public UILabel level;
	
	public UISlider slider;
	
	public UISprite BG;
	
	public TweenPosition twPos;
	
	public UISprite button;
	
	public UIScrollView scrollView;
	
	public SectionView sectionView;

    public GameObject arrow;
	public bool isShow = false;
	private float refreshTime=1;
	
	public	void OnChange()
	{
	    if(lab != null)
	    {
	        // Shows the floor counted from the top: with 20 floors and a value of 0.25 the label
	        // reads 20 - 5 + 1 = 16.
	        lab.text = (sectionView.floorViewList.Count - Mathf.RoundToInt(UIProgressBar.current.value * sectionView.floorViewList.Count) + 1).ToString();
	    }
		
	}
	
	void Start()
	{
		
		head.spriteName = "picture_"+Global.USER_DATA.head;
		
		
			

	}
	void Update()
	{   
		// Countdown that refreshes the portrait roughly once per second.
		refreshTime-=Time.deltaTime;
		if(refreshTime<=0)
		{
			 head.spriteName = "picture_"+Global.USER_DATA.head;	
			 refreshTime=1;
		}
	}
	
	public void SetLevel(int lev)
	{
		// Corners 0 and 1 are the bottom-left and top-left corners, so h is the background's
		// height.
		Vector3[] corners  = BG.GetComponent<UIWidget>().localCorners; 
        float h = Mathf.Abs(corners[0].y - corners[1].y);
        float end = BG.transform.localPosition.y - h / 2;
        print("end:" + end + "h:" + h);
        // Places the marker at the bottom of the background plus h * lev / floor count. For
        // example, h 400, lev 5 and 20 floors put it 100 above the bottom.
        headObject.transform.localPosition = new Vector3(headObject.transform.localPosition.x, end+ h*lev/sectionView.floorViewList.Count, 0);
		level.text =lev.ToString();
	}
	
	public void ShowOrHidePanel()
	{
		if(twPos == null)
		{
			twPos = gameObject.GetComponent<TweenPosition>();	
		}
		
		if(isShow)
		{
			twPos.PlayReverse();
			button.transform.localScale = new Vector3(1,1,1);
		}
		else
		{
			// A negative x scale mirrors the button while the panel is open.
			button.transform.localScale = new Vector3(-1,1,1);
			twPos.PlayForward();
				
		}
		isShow = !isShow;

	}

    void OnEnable()
    {
        // Subscribed on enable and removed on disable, so a disabled panel gets no swipes.
        FingerGestures.OnFingerSwipe += OnFingerSwipe;

    }

    void OnDisable()
    {
        FingerGestures.OnFingerSwipe -= OnFingerSwipe;
    }
    void OnFingerSwipe(int fingerIndex, Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity)
    {
        // Controllers are compared by name, so swipes are ignored while another window is on top.
        if (sectionView.controller != null &&  UIManager.instance.getCurUIController().name == sectionView.controller.name)
        {
            if (direction == FingerGestures.SwipeDirection.Left)
            {
                if (!isShow)
                {
                    this.ShowOrHidePanel();
                }
            }
            else if (direction == FingerGestures.SwipeDirection.Right)
            {

                if (isShow)
                {
                    this.ShowOrHidePanel();
                }
            }
        }
    }
}
