// Stand-in for the Unity engine's input, screen, camera, log and application services, which
// can't be had here. The host sets the input: axes and touches hold until changed, a key or a
// mouse button set down lasts one frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		Escape
	}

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
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		/// <summary>
		/// The host's hooks.
		/// </summary>
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float> ();
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode> ();
		public static readonly HashSet<int> mouseButtonsDown = new HashSet<int> ();
		public static Touch[] touches { get; set; } = new Touch[0];
		public static Vector3 mousePosition { get; set; }

		public static int touchCount {
			get { return touches.Length; }
		}

		public static float GetAxis (string axisName) {
			return axes.TryGetValue (axisName, out float value) ? value : 0f;
		}

		public static Touch GetTouch (int index) {
			return touches [index];
		}

		public static bool GetKeyDown (KeyCode key) {
			return keysDown.Contains (key);
		}

		public static bool GetMouseButtonDown (int button) {
			return mouseButtonsDown.Contains (button);
		}

		internal static void EndFrame () {
			keysDown.Clear ();
			mouseButtonsDown.Clear ();
		}

		internal static void Clear () {
			EndFrame ();
			axes.Clear ();
			touches = new Touch[0];
			mousePosition = new Vector3 ();
		}
	}

	public static class Screen
	{
		public static int width { get; set; } = 1024;
		public static int height { get; set; } = 576;
	}

	/// <summary>
	/// One world unit a screen pixel, with the same origin.
	/// </summary>
	public class Camera
	{
		public static Camera main { get; } = new Camera ();

		public Vector3 ScreenToWorldPoint (Vector3 position) {
			return new Vector3 (position.x, position.y, 0f);
		}
	}

	public static class Debug
	{
		public static void Log (object message) {
			Console.WriteLine (message);
		}

		public static void DrawRay (Vector3 start, Vector3 dir, Color color) {
		}
	}

	public static class Application
	{
		/// <summary>
		/// Where saved data go; the host may set it.
		/// </summary>
		public static string persistentDataPath { get; set; } = AppContext.BaseDirectory;

		public static void OpenURL (string url) {
			Console.WriteLine ("Open " + url);
		}
	}
}
