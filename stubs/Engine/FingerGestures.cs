// Stand-in for the FingerGestures plug-in: the game subscribes to OnFingerSwipe, but no gesture
// is detected here (it reads no input), so no swipe is ever raised.
using UnityEngine;

public class FingerGestures : MonoBehaviour {
	public enum SwipeDirection { Right, Left, Up, Down }

	public delegate void SwipeEventHandler (int fingerIndex, Vector2 startPos, SwipeDirection direction, float velocity);

	public static event SwipeEventHandler OnFingerSwipe;
}
