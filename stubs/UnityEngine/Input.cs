// Stand-in for the Unity 4 engine (UnityEngine): input the host sets (keys, mouse, one finger, the Horizontal axis,
// acceleration) and the immediate-mode GUI buttons, read through the engine's calls.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { None, Escape, UpArrow, DownArrow, Menu }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly bool[] buttonHeld = new bool[3], buttonDown = new bool[3], buttonUp = new bool[3];
		static readonly List<Touch> fingers = new List<Touch>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static Vector3 mousePosition;
		public static Vector3 acceleration;
		public static bool multiTouchEnabled;

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetMouseButton(int button) { return buttonHeld[button]; }
		public static bool GetMouseButtonDown(int button) { return buttonDown[button]; }
		public static bool GetMouseButtonUp(int button) { return buttonUp[button]; }
		public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }
		public static int touchCount { get { return fingers.Count; } }
		public static Touch GetTouch(int index) { return fingers[index]; }
		public static Touch[] touches { get { return fingers.ToArray(); } }

		// The host's side: what the player's commands and the tests set.
		public static void PressKey(KeyCode key) { if (held.Add(key)) down.Add(key); }
		public static void ReleaseKey(KeyCode key) { if (held.Remove(key)) up.Add(key); }
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

		/// <summary>Puts one finger (and the mouse's left button) down at a screen point, or moves it there.</summary>
		public static void TouchAt(float x, float y)
		{
			mousePosition = new Vector3(x, y, 0);
			Touch t = new Touch { fingerId = 0, position = new Vector2(x, y), phase = TouchPhase.Began };
			if (fingers.Count > 0) { t.phase = TouchPhase.Moved; fingers[0] = t; }
			else fingers.Add(t);
			if (!buttonHeld[0]) { buttonHeld[0] = true; buttonDown[0] = true; }
		}

		/// <summary>Lifts the finger and the mouse button.</summary>
		public static void Lift()
		{
			if (fingers.Count > 0) { Touch t = fingers[0]; t.phase = TouchPhase.Ended; fingers[0] = t; }
			if (buttonHeld[0]) { buttonHeld[0] = false; buttonUp[0] = true; }
		}

		internal static void EndFrame()
		{
			down.Clear(); up.Clear();
			for (int i = 0; i < 3; i++) { buttonDown[i] = false; buttonUp[i] = false; }
			fingers.RemoveAll(t => t.phase == TouchPhase.Ended);
			for (int i = 0; i < fingers.Count; i++) { Touch t = fingers[i]; t.phase = TouchPhase.Stationary; fingers[i] = t; }
		}

		internal static void Clear()
		{
			held.Clear(); axes.Clear(); fingers.Clear();
			for (int i = 0; i < 3; i++) buttonHeld[i] = false;
			acceleration = Vector3.zero;
			EndFrame();
		}
	}

	/// <summary>Immediate-mode buttons: true while the host holds the button of that label.</summary>
	public static class GUI
	{
		public static string heldButton;
		public static bool Button(Rect position, string text) { return text == heldButton; }
		public static bool RepeatButton(Rect position, string text) { return text == heldButton; }
	}
}
