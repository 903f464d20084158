/*
 * Shows a countdown as four digit sprites (tens and units of minutes and seconds) plus a clipped
 * progress bar, driven by a TimerCountDown component. SetTime must run first: it stores the full
 * duration, adds a new TimerCountDown, subscribes OnOver and OnTimeChange, and leaves the
 * countdown paused. Each change redraws the digits and bar. When time runs out, OnOver
 * unsubscribes both handlers and raises OnTimeOver.
 */
using UnityEngine;

public class BannerTimer : MonoBehaviour {
	public EventHander OnTimeOver;
	public tk2dSprite minTen;
	public tk2dSprite minUni;
	public tk2dSprite secTen;
	public tk2dSprite secUni;
	
	public TimerCountDown countDown;

	public tk2dClippedSprite gress;

	public int totalSec;
	int fullSec;

	public delegate void EventHander();
	// Use this for initialization
	void Start () {
	
	}

	public void SetTime(int seconds){
		totalSec = fullSec = seconds;
		countDown = gameObject.AddComponent<TimerCountDown>();
		countDown.totalSeconds = seconds;
		countDown.OnOver +=new TimerCountDown.EventHander(OnOver);
		countDown.OnChange +=OnTimeChange;
		countDown.Pause();
	}

	// Update is called once per frame
	void Update () {
	
	}
	

	public void StartCountDown(){
	}

	public void OnOver(){
		countDown.OnOver -=new TimerCountDown.EventHander(OnOver);
		countDown.OnChange -=OnTimeChange;
		if(OnTimeOver!=null){
			OnTimeOver();
		}
	}

	/// <summary>
	/// totalSec follows the remaining seconds; the progress bar is the remaining share of fullSec.
	/// </summary>
	public void OnTimeChange(System.TimeSpan timeSpan,int remainingSec){
		totalSec = remainingSec;
		minTen.SetSprite("no_w_"+timeSpan.Minutes/10);
		minUni.SetSprite("no_w_"+timeSpan.Minutes%10);
		secTen.SetSprite("no_w_"+timeSpan.Seconds/10);
		secUni.SetSprite("no_w_"+timeSpan.Seconds%10);
		// The test is an exact match, so the notice prefab and vibration happen only on the change
		// that reports exactly 20 seconds.
		if(totalSec==20){
			GameObject prefab = null;
			GameTool.LoadPrefabAsGameObject(ref prefab,"noticeTime",null);
			prefab.transform.position = new Vector3(0,0,-230);
			Handheld.Vibrate();
		}
		if(gress!=null){
			Rect r = new Rect();
			r.width = (float)remainingSec/fullSec;
			r.x = 0;
			r.height = 1;
			// For example, fullSec 60 and remainingSec 15 give width 0.25 and x 0.75, so the bar
			// keeps only its right quarter.
			r.x = 1 - r.width;
			gress.ClipRect = r;
		}
	}
}
