// Stand-in for Unity's UnityEngine.Time: frame-based game time that EngineLoop advances by
// timeScale / Application.targetFrameRate each frame (no wall clock, so runs are repeatable).
namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeScale { get; set; } = 1f;

		internal static void Advance()
		{
			var fps = Application.targetFrameRate > 0 ? Application.targetFrameRate : 30;
			frameCount++;
			unscaledDeltaTime = 1f / fps;
			deltaTime = timeScale * unscaledDeltaTime;
			time += deltaTime;
			unscaledTime += unscaledDeltaTime;
		}

		internal static void Clear()
		{
			time = deltaTime = unscaledTime = unscaledDeltaTime = 0f;
			frameCount = 0;
			timeScale = 1f;
		}
	}
}
