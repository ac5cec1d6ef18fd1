// Stand-in for the Unity engine's Time and Screen, written for this project: a fixed 1/30 s step per frame, FixedUpdate on steps of fixedDeltaTime, a 640 x 960 portrait screen.
using System;

namespace UnityEngine
{
	public static class Time
	{
		static float s_TimeScale = 1f;
		static float s_DeltaTime;
		static bool s_InFixedStep;

		// Inside FixedUpdate, deltaTime is the fixed step, as in Unity.
		public static float deltaTime
		{
			get { return s_InFixedStep ? fixedDeltaTime : s_DeltaTime; }
			private set { s_DeltaTime = value; }
		}

		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float fixedTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float realtimeSinceStartup { get { return unscaledTime; } }
		public static int frameCount { get; private set; }

		public static float timeScale
		{
			get { return s_TimeScale; }
			set
			{
				if (value < 0f || float.IsNaN(value))
					throw new ArgumentException("Time.timeScale is out of range");
				s_TimeScale = value;
			}
		}

		internal static void Reset()
		{
			s_TimeScale = 1f;
			deltaTime = 0f;
			unscaledDeltaTime = 0f;
			time = 0f;
			fixedTime = 0f;
			fixedDeltaTime = 0.02f;
			unscaledTime = 0f;
			frameCount = 0;
		}

		internal static void Advance()
		{
			unscaledDeltaTime = EngineHost.FrameTime;
			deltaTime = EngineHost.FrameTime * s_TimeScale;
			time += deltaTime;
			unscaledTime += unscaledDeltaTime;
			frameCount++;
		}

		// The next fixed step due by the frame's time, if any: Unity runs FixedUpdate once per step.
		internal static bool NextFixedStep()
		{
			s_InFixedStep = fixedTime + fixedDeltaTime <= time;
			if (s_InFixedStep)
				fixedTime += fixedDeltaTime;
			return s_InFixedStep;
		}
	}

	public enum ScreenOrientation
	{
		Unknown = 0,
		Portrait = 1,
		PortraitUpsideDown = 2,
		LandscapeLeft = 3,
		LandscapeRight = 4,
		AutoRotation = 5
	}

	public static class Screen
	{
		public static int width { get { return 640; } }
		public static int height { get { return 960; } }
		public static float dpi { get { return 326f; } }
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
	}
}
