// Stand-in for the Unity engine: Time (one frame = 1/60 s of unscaled time, scaled by timeScale)
namespace UnityEngine
{
	public class Time
	{
		internal const float FrameSeconds = 1f / 60f;
		internal static double now, unscaledNow, levelLoadTime;
		internal static float frameDelta;
		internal static bool inFixedStep;
		static float scale = 1f;
		static int frames;

		/// <summary>Scaled seconds since the start.</summary>
		public static float time { get { return (float)now; } }
		public static float unscaledTime { get { return (float)unscaledNow; } }
		/// <summary>Scaled seconds since the current scene was loaded.</summary>
		public static float timeSinceLevelLoad { get { return (float)(now - levelLoadTime); } }
		/// <summary>The scaled frame time; inside FixedUpdate (and the physics step) the fixed step.</summary>
		public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameDelta; } }
		public static float unscaledDeltaTime { get { return frames > 0 ? FrameSeconds : 0f; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static int frameCount { get { return frames; } }

		public static float timeScale
		{
			get { return scale; }
			set { scale = value < 0f ? 0f : value; }
		}

		internal static void BeginFrame()
		{
			frames++;
			frameDelta = FrameSeconds * scale;
			now += frameDelta;
			unscaledNow += FrameSeconds;
		}

		internal static void Reset()
		{
			now = unscaledNow = levelLoadTime = 0;
			frameDelta = 0f;
			inFixedStep = false;
			scale = 1f;
			frames = 0;
			fixedDeltaTime = 0.02f;
		}
	}
}
