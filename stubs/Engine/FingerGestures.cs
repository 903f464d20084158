// Stand-in for the FingerGestures plug-in: no gesture is detected here;
// a swipe reaches the OnFingerSwipe subscribers only when a test calls RaiseFingerSwipe.
using UnityEngine;

public class FingerGestures : MonoBehaviour {
	public enum SwipeDirection { Right, Left, Up, Down }

	public delegate void SwipeEventHandler (int fingerIndex, Vector2 startPos, SwipeDirection direction, float velocity);

	public static event SwipeEventHandler OnFingerSwipe;

	public static void RaiseFingerSwipe (int fingerIndex, Vector2 startPos, SwipeDirection direction, float velocity) {
		if (OnFingerSwipe != null) OnFingerSwipe(fingerIndex, startPos, direction, velocity);
	}
}
