// Stand-in for the Unity engine's Input, written for this project: the host feeds the pointer (mouse button 0 and one touch) and keys.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3,
		Canceled = 4
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		struct PointerEvent
		{
			public Vector2 position;
			public bool pressed;
		}

		static Queue<PointerEvent> s_PointerQueue = new Queue<PointerEvent>();
		static List<KeyCode> s_KeyQueue = new List<KeyCode>();
		static Vector2 s_Position;
		static Vector2 s_LastFramePosition;
		static bool s_Pressed;
		static bool s_Down;
		static bool s_Up;
		static HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();
		static HashSet<KeyCode> s_KeysHeld = new HashSet<KeyCode>();
		static HashSet<KeyCode> s_KeysUp = new HashSet<KeyCode>();

		public static bool multiTouchEnabled { get; set; } = true;

		// Stand-in only: the pointer at a screen position (pixels, origin bottom-left), pressed or not.
		// A press change is seen by the next frame; a second change queued before it is seen by the frame after.
		public static void SetPointer(Vector2 screenPos, bool pressed)
		{
			s_PointerQueue.Enqueue(new PointerEvent { position = screenPos, pressed = pressed });
		}

		// Stand-in only: the key is down during the next frame (GetKeyDown, GetKey) and up the frame after (GetKeyUp).
		public static void PressKey(KeyCode key)
		{
			s_KeyQueue.Add(key);
		}

		internal static void Reset()
		{
			s_PointerQueue.Clear();
			s_KeyQueue.Clear();
			s_Position = Vector2.zero;
			s_LastFramePosition = Vector2.zero;
			s_Pressed = s_Down = s_Up = false;
			s_KeysDown.Clear();
			s_KeysHeld.Clear();
			s_KeysUp.Clear();
			multiTouchEnabled = true;
		}

		internal static void BeginFrame()
		{
			s_LastFramePosition = s_Position;
			bool changed = false;
			while (s_PointerQueue.Count > 0)
			{
				PointerEvent e = s_PointerQueue.Peek();
				if (e.pressed != s_Pressed)
				{
					if (changed)
						break;
					changed = true;
					if (e.pressed)
					{
						s_Down = true;
						s_LastFramePosition = e.position;
					}
					else
						s_Up = true;
					s_Pressed = e.pressed;
				}
				s_Position = e.position;
				s_PointerQueue.Dequeue();
			}
			foreach (KeyCode k in s_KeysHeld)
				s_KeysUp.Add(k);
			s_KeysHeld.Clear();
			foreach (KeyCode k in s_KeyQueue)
			{
				s_KeysDown.Add(k);
				s_KeysHeld.Add(k);
				s_KeysUp.Remove(k);
			}
			s_KeyQueue.Clear();
		}

		internal static void EndFrame()
		{
			s_Down = false;
			s_Up = false;
			s_KeysDown.Clear();
			s_KeysUp.Clear();
		}

		public static void ResetInputAxes()
		{
			s_Down = false;
			s_Up = false;
			s_KeysDown.Clear();
			s_KeysHeld.Clear();
			s_KeysUp.Clear();
		}

		public static Vector3 mousePosition
		{
			get { return new Vector3(s_Position.x, s_Position.y, 0f); }
		}

		/// <summary>
		/// Only button 0 is ever reported in this stub, so buttons 1 and 2 always read false,
		/// unlike Unity, which reports the right and middle buttons too.
		/// </summary>
		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && s_Down;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && s_Up;
		}

		public static bool GetMouseButton(int button)
		{
			return button == 0 && (s_Pressed || s_Down);
		}

		/// <summary>
		/// The pointer doubles as a touch here: the count is 1 from the frame a press begins
		/// through the frame it is released. In Unity, a mouse makes no touches.
		/// </summary>
		public static int touchCount
		{
			get { return s_Pressed || s_Down || s_Up ? 1 : 0; }
		}

		public static Touch GetTouch(int index)
		{
			if (index != 0 || touchCount == 0)
				throw new ArgumentException("Index out of bounds.");
			Touch t = new Touch();
			t.fingerId = 0;
			t.position = s_Position;
			t.deltaPosition = s_Position - s_LastFramePosition;
			if (s_Down)
				t.phase = TouchPhase.Began;
			else if (s_Up)
				t.phase = TouchPhase.Ended;
			else if (t.deltaPosition != Vector2.zero)
				t.phase = TouchPhase.Moved;
			else
				t.phase = TouchPhase.Stationary;
			return t;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return s_KeysDown.Contains(key);
		}

		public static bool GetKey(KeyCode key)
		{
			return s_KeysHeld.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return s_KeysUp.Contains(key);
		}
	}

	/// <summary>
	/// Only a handful of Unity's key codes are defined, with Unity's numbers.
	/// </summary>
	public enum KeyCode
	{
		None = 0,
		Escape = 27,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Menu = 319
	}
}
