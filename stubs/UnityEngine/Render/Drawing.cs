// Stand-in for Unity's UnityEngine.RenderSettings, RenderingPath, Graphics, Gizmos and
// StaticBatchingUtility. There is no renderer: RenderSettings keeps the scene's fog and skybox
// settings (Unity's defaults for a new scene), and the drawing and batching calls do nothing.
namespace UnityEngine
{
	public enum RenderingPath
	{
		Forward = 1,
	}

	public static class RenderSettings
	{
		public static Color fogColor { get; set; } = new Color(0.5f, 0.5f, 0.5f, 1f);
		public static float fogStartDistance { get; set; } = 0f;
		public static float fogEndDistance { get; set; } = 300f;
		public static Material skybox { get; }
	}

	public static class Graphics
	{
		public static void Blit(Texture source, RenderTexture dest, Material mat) { }
	}

	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;

		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawSphere(Vector3 center, float radius) { }
	}

	public static class StaticBatchingUtility
	{
		public static void Combine(GameObject staticBatchRoot) { }
	}
}
