// Stand-in for UnityEngine.Input, fed by the host each frame: held keys with down/up edges, axes
// from W/S/A/D and the arrows, touches (bottom-left origin) and the accelerometer.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		/// <summary>
		/// Members count up from 0 in this stub, unlike Unity, whose key codes follow character
		/// codes (Backspace is 8, A is 97), so casts between ints and keys differ.
		/// </summary>
		None, Backspace, Tab, Return, Escape, Space,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow, DownArrow, RightArrow, LeftArrow, LeftShift, RightShift, LeftControl, RightControl
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> heldBefore = new HashSet<KeyCode>();
		static readonly List<Touch> current = new List<Touch>();
		static Vector3 tilt;

		internal static void Reset() { held.Clear(); heldBefore.Clear(); current.Clear(); tilt = Vector3.zero; }

		// ---- the host's side
		public static void HoldKey(KeyCode k) { held.Add(k); }
		public static void ReleaseKey(KeyCode k) { held.Remove(k); }
		public static void SetTilt(float x) { tilt = new Vector3(x, 0, -1); }

		/// <summary>Holds one finger at a screen point; deltaPosition is the move since the last call.</summary>
		public static void SetTouch(Vector2 position, TouchPhase phase)
		{
			Vector2 delta = current.Count > 0 ? position - current[0].position : Vector2.zero;
			current.Clear();
			current.Add(new Touch { position = position, deltaPosition = delta, phase = phase });
		}

		public static void ClearTouches() { current.Clear(); }

		internal static void EndFrame()
		{
			heldBefore.Clear();
			heldBefore.UnionWith(held);
			for (int i = 0; i < current.Count; i++)
			{
				Touch t = current[i];
				t.deltaPosition = Vector2.zero;
				current[i] = t;
			}
		}

		// ---- the game's side
		public static bool GetKey(KeyCode k) { return held.Contains(k); }
		public static bool GetKeyDown(KeyCode k) { return held.Contains(k) && !heldBefore.Contains(k); }
		public static bool GetKeyUp(KeyCode k) { return !held.Contains(k) && heldBefore.Contains(k); }

		/// <summary>
		/// This gives -1, 0 or 1 at once, unlike Unity's GetAxis, which eases toward it; an unknown
		/// axis name gives 0 in this stub, where Unity throws an ArgumentException.
		/// </summary>
		public static float GetAxis(string axis)
		{
			float v = 0;
			if (axis == "Vertical")
			{
				if (held.Contains(KeyCode.W) || held.Contains(KeyCode.UpArrow)) v += 1;
				if (held.Contains(KeyCode.S) || held.Contains(KeyCode.DownArrow)) v -= 1;
			}
			else if (axis == "Horizontal")
			{
				if (held.Contains(KeyCode.D) || held.Contains(KeyCode.RightArrow)) v += 1;
				if (held.Contains(KeyCode.A) || held.Contains(KeyCode.LeftArrow)) v -= 1;
			}
			return v;
		}

		public static int touchCount { get { return current.Count; } }
		public static Touch GetTouch(int index) { return current[index]; }
		public static Touch[] touches { get { return current.ToArray(); } }
		public static Vector3 acceleration { get { return tilt; } }
	}
}
