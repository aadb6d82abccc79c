// Stand-in for the Unity engine's Input (no engine here): the host sets the pointer and touches before a frame; presses and releases last one frame.
using System;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
		public int tapCount;
	}

	public static class Input
	{
		static Vector3 s_MousePosition;
		static bool s_Held;
		static bool s_WasHeld;
		static bool s_Down;
		static bool s_Up;
		static Touch[] s_Touches = new Touch[0];

		public static Vector3 mousePosition
		{
			get { return s_MousePosition; }
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && s_Down;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && s_Up;
		}

		public static bool GetButtonDown(string buttonName)
		{
			return Fire1(buttonName) && s_Down;
		}

		public static bool GetButtonUp(string buttonName)
		{
			return Fire1(buttonName) && s_Up;
		}

		static bool Fire1(string buttonName)
		{
			if (buttonName != "Fire1")
			{
				throw new ArgumentException("Input Button " + buttonName + " is not setup.");
			}
			return true;
		}

		public static Touch[] touches
		{
			get { return (Touch[])s_Touches.Clone(); }
		}

		// Stand-in only: where the pointer is and whether it is pressed, from the next frame on.
		public static void SetMouse(Vector3 position, bool held)
		{
			s_MousePosition = position;
			s_Held = held;
		}

		// Stand-in only: the fingers on the screen, from the next frame on, until set again.
		public static void SetTouches(params Touch[] touches)
		{
			s_Touches = touches == null ? new Touch[0] : (Touch[])touches.Clone();
		}

		internal static void BeginFrame()
		{
			s_Down = s_Held && !s_WasHeld;
			s_Up = !s_Held && s_WasHeld;
			s_WasHeld = s_Held;
		}

		internal static void Clear()
		{
			s_MousePosition = Vector3.zero;
			s_Held = false;
			s_WasHeld = false;
			s_Down = false;
			s_Up = false;
			s_Touches = new Touch[0];
		}
	}
}
