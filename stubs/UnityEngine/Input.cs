// Stand-in for Unity's Input and Screen (the engine isn't available here): the keys, mouse, scroll
// wheel, location and device orientation come from the host (Engine.Click, Key, SetLocation, Turn...);
// the held mouse button also reads as one touch. The screen is 1280x720, turned by the orientation.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Pause = 19, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127,
		Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
		KeypadEnter = 271, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306,
		Mouse0 = 323, Mouse1, Mouse2
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended }

	public struct Touch
	{
		public Vector2 position { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }

	public struct LocationInfo
	{
		public float latitude { get; internal set; }
		public float longitude { get; internal set; }
	}

	public enum LocationServiceStatus { Stopped, Initializing, Running }

	public class LocationService
	{
		internal LocationInfo data;
		bool started;
		// The device's fix: zero until the host sets one.
		public LocationInfo lastData { get { return data; } }
		// The service here runs as soon as it is started, with the host's fix if it has given one.
		public LocationServiceStatus status { get { return started ? LocationServiceStatus.Running : LocationServiceStatus.Stopped; } }
		public void Start() { started = true; }
	}

	public class Gyroscope
	{
		public float updateInterval;
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		internal static Vector3 mouse, lastMouse;
		internal static float scroll;
		internal static LocationService loc = new LocationService();
		internal static Gyroscope gyroscope = new Gyroscope();
		internal static DeviceOrientation orientation = DeviceOrientation.LandscapeLeft;

		internal static void Reset()
		{
			held.Clear(); down.Clear(); up.Clear();
			mouse = lastMouse = Vector3.zero;
			scroll = 0;
			loc = new LocationService();
			gyroscope = new Gyroscope();
			orientation = DeviceOrientation.LandscapeLeft;
		}

		public static Vector3 mousePosition { get { return mouse; } }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		internal static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		internal static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }

		static float Keys(KeyCode minus, KeyCode plus) { return (GetKey(plus) ? 1 : 0) - (GetKey(minus) ? 1 : 0); }

		// Mouse axes are the mouse motion this frame at Unity's default sensitivity (0.1 a pixel).
		public static float GetAxis(string axisName)
		{
			switch (axisName)
			{
				case "Mouse X": return (mouse.x - lastMouse.x) * 0.1f;
				case "Mouse Y": return (mouse.y - lastMouse.y) * 0.1f;
				case "Mouse ScrollWheel": return scroll;
				case "Horizontal": return Keys(KeyCode.LeftArrow, KeyCode.RightArrow);
				case "Vertical": return Keys(KeyCode.DownArrow, KeyCode.UpArrow);
			}
			throw new ArgumentException("Input Axis " + axisName + " is not setup.");
		}
		// The project's buttons "Up" and "Down" are the arrow keys.
		public static bool GetButton(string buttonName)
		{
			switch (buttonName)
			{
				case "Up": return GetKey(KeyCode.UpArrow);
				case "Down": return GetKey(KeyCode.DownArrow);
			}
			throw new ArgumentException("Input Button " + buttonName + " is not setup.");
		}

		// The left mouse button, while pressed (and on the frame it is released), is one touch.
		public static Touch[] touches
		{
			get
			{
				if (!GetMouseButton(0) && !GetMouseButtonUp(0)) return new Touch[0];
				TouchPhase phase = GetMouseButtonDown(0) ? TouchPhase.Began : GetMouseButtonUp(0) ? TouchPhase.Ended
					: mouse != lastMouse ? TouchPhase.Moved : TouchPhase.Stationary;
				return new[] { new Touch { position = mouse, phase = phase } };
			}
		}
		public static int touchCount { get { return touches.Length; } }

		public static LocationService location { get { return loc; } }
		public static Gyroscope gyro { get { return gyroscope; } }
		public static DeviceOrientation deviceOrientation { get { return orientation; } }
	}

	public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }

	public static class Screen
	{
		const int Long = 1280, Short = 720;
		static bool portrait;
		static ScreenOrientation orient = ScreenOrientation.LandscapeLeft;
		public static bool autorotateToPortrait = true, autorotateToPortraitUpsideDown = true, autorotateToLandscapeLeft = true, autorotateToLandscapeRight = true;

		public static int width { get { return portrait ? Short : Long; } }
		public static int height { get { return portrait ? Long : Short; } }

		public static ScreenOrientation orientation
		{
			get { return orient; }
			set
			{
				orient = value;
				if (value == ScreenOrientation.Portrait || value == ScreenOrientation.PortraitUpsideDown) portrait = true;
				else if (value == ScreenOrientation.LandscapeLeft || value == ScreenOrientation.LandscapeRight) portrait = false;
				else if (value == ScreenOrientation.AutoRotation) FollowDevice();
			}
		}

		// With AutoRotation the screen turns to the device's orientation when that one is allowed.
		internal static void FollowDevice()
		{
			if (orient != ScreenOrientation.AutoRotation) return;
			switch (Input.orientation)
			{
				case DeviceOrientation.Portrait: if (autorotateToPortrait) portrait = true; break;
				case DeviceOrientation.PortraitUpsideDown: if (autorotateToPortraitUpsideDown) portrait = true; break;
				case DeviceOrientation.LandscapeLeft: if (autorotateToLandscapeLeft) portrait = false; break;
				case DeviceOrientation.LandscapeRight: if (autorotateToLandscapeRight) portrait = false; break;
			}
		}

		internal static void Reset()
		{
			portrait = false;
			orient = ScreenOrientation.LandscapeLeft;
			autorotateToPortrait = autorotateToPortraitUpsideDown = autorotateToLandscapeLeft = autorotateToLandscapeRight = true;
		}
	}
}
