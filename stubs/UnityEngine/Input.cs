// Stand-in for the Unity engine: Input as set by the host (keys, buttons, mouse, touches, acceleration), Touch, KeyCode.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static readonly HashSet<string> held = new HashSet<string>();
		static readonly Dictionary<string, int> downFrame = new Dictionary<string, int>();

		public static Vector3 acceleration { get; set; }
		public static Vector3 mousePosition { get; set; }
		public static Touch[] touches { get; set; } = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		public static void SetKey(KeyCode key, bool down) { Set("key " + key, down); }
		public static bool GetKey(KeyCode key) { return held.Contains("key " + key); }

		public static void SetButton(string buttonName, bool down) { Set("button " + buttonName, down); }
		public static bool GetButtonDown(string buttonName) { return Pressed("button " + buttonName); }

		// A press made between frames shows in the next frame's Down.
		static void Set(string id, bool down)
		{
			if (down ? !held.Add(id) : !held.Remove(id)) return;
			if (down) downFrame[id] = Time.frameCount + 1;
		}

		static bool Pressed(string id)
		{
			int f;
			return downFrame.TryGetValue(id, out f) && f == Time.frameCount;
		}
	}

	public struct Touch
	{
		public Vector2 position { get; set; }
	}

	public enum KeyCode
	{
		None = 0, Return = 13, KeypadEnter = 271, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276
	}
}
