/*
 * Turns a swipe that follows a press on this object into a message to goReceiver. A left swipe
 * sends ClickRight, a right swipe sends ClickLeft, and up or down send ClickUp or ClickDown. Every
 * swipe clears the press flag, so each swipe needs a fresh press to count.
 */
using UnityEngine;

public class RoleTouchEvent : MonoBehaviour {

	public GameObject goReceiver;
	private bool isPress;
	
	void OnEnable()
	{
		// listen to these events.

		FingerGestures.OnFingerSwipe += OnFingerSwipe;
	}
	void OnDisable()
	{
		FingerGestures.OnFingerSwipe -= OnFingerSwipe;
		
	}
	

	
	private void OnFingerSwipe( int fingerIndex, Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity )
	{
		if (isPress) {
			if (FingerGestures.SwipeDirection.Left == direction) {
				goReceiver.SendMessage ("ClickRight");
			} else if (FingerGestures.SwipeDirection.Right == direction) {
				goReceiver.SendMessage ("ClickLeft");
			} else if (FingerGestures.SwipeDirection.Up == direction) {
				goReceiver.SendMessage ("ClickUp");
			} else if (FingerGestures.SwipeDirection.Down == direction) {
				goReceiver.SendMessage ("ClickDown");
			}
		}
		isPress = false;
	}

	private void OnMouseDown(){
		isPress = true;
	}

	private void OnMouseUp(){
	}

	private void OnClick(){
		isPress = false;
	}
}
