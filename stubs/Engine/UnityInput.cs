// Stand-in for the Unity engine's input and device classes: Input, Touch, TouchPhase, KeyCode, Screen, Handheld.
// Nothing is pressed or touched unless a test sets the state here; the state stays until the test changes it or calls Input.Reset().
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode { None = 0, Escape = 27, A = 97, B = 98 }

	public static class Input
	{
		public static Vector3 mousePosition { get; set; }
		public static Vector3 acceleration { get; set; }
		public static Touch[] touches { get; set; } = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		// Mouse buttons 0..2: held, pressed this frame, released this frame.
		public static readonly bool[] mouseButton = new bool[3], mouseButtonDown = new bool[3], mouseButtonUp = new bool[3];
		public static bool GetMouseButtonDown(int button) { return mouseButtonDown[button]; }
		public static bool GetMouseButtonUp(int button) { return mouseButtonUp[button]; }

		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
		public static bool anyKey { get { return keys.Count > 0 || mouseButton[0] || mouseButton[1] || mouseButton[2]; } }

		public static void Reset()
		{
			mousePosition = acceleration = Vector3.zero;
			touches = new Touch[0];
			for (int i = 0; i < 3; i++) mouseButton[i] = mouseButtonDown[i] = mouseButtonUp[i] = false;
			keys.Clear(); keysDown.Clear(); keysUp.Clear();
		}
	}

	public static class Screen
	{
		public static int width { get; set; } = 640;
		public static int height { get; set; } = 960;
	}

	public static class Handheld
	{
		public static void Vibrate() { }   // no phone to shake
	}
}
