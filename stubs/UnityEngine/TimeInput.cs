// Stand-in for the engine's Time, Input and Debug (not the engine's code): time moves by a fixed step per frame,
// input is what the host queued for the next frame, Debug writes to the console.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		internal const float fixedStep = 0.02f;
		internal static double timeAsDouble;

		/// <summary>Scales deltaTime and time (0 stops them).</summary>
		public static float timeScale = 1f;

		/// <summary>0.02 s times timeScale.</summary>
		public static float deltaTime { get; private set; }
		public static float time { get { return (float)timeAsDouble; } }
		internal static int frameCount;

		internal static void Advance()
		{
			frameCount++;
			deltaTime = fixedStep * timeScale;
			timeAsDouble += (double)fixedStep * timeScale;
		}

		internal static void Reset()
		{
			timeScale = 1f;
			deltaTime = 0f;
			timeAsDouble = 0;
			frameCount = 0;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32
	}

	/// <summary>The user's input for the current frame, queued by the host for the next one.</summary>
	public static class Input
	{
		private static readonly List<KeyCode> queuedKeys = new List<KeyCode>(), keys = new List<KeyCode>();
		private static readonly List<Touch> queuedTouches = new List<Touch>(), touchList = new List<Touch>();
		private static readonly List<int> queuedButtons = new List<int>(), buttons = new List<int>();

		public static void QueueKey(KeyCode key) { queuedKeys.Add(key); }

		public static void QueueTouch(Touch touch) { queuedTouches.Add(touch); }

		public static void QueueMouseDown(int button) { queuedButtons.Add(button); }

		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }

		public static bool GetMouseButtonDown(int button) { return buttons.Contains(button); }

		public static int touchCount { get { return touchList.Count; } }

		public static Touch GetTouch(int index) { return touchList[index]; }

		internal static void BeginFrame()
		{
			Move(queuedKeys, keys);
			Move(queuedTouches, touchList);
			Move(queuedButtons, buttons);
		}

		internal static void EndFrame()
		{
			keys.Clear();
			touchList.Clear();
			buttons.Clear();
		}

		internal static void Reset()
		{
			EndFrame();
			queuedKeys.Clear();
			queuedTouches.Clear();
			queuedButtons.Clear();
		}

		private static void Move<T>(List<T> from, List<T> to)
		{
			to.Clear();
			to.AddRange(from);
			from.Clear();
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }

		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }

		public static void LogError(object message) { Console.WriteLine("Error: " + message); }

		public static void Log(object message, Object context) { Log(message); }

		public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
	}
}
