// Stand-in for Unity's UnityEngine.Texture, Texture2D, RenderTexture, their format enums, Sprite and
// Mesh. There is no renderer, so textures hold only their size and render textures no pixels
// (ReadPixels and Apply have nothing to copy). Sprites and meshes are blank placeholders.
namespace UnityEngine
{
	public enum TextureFormat
	{
		RGB24 = 3,
	}

	public enum RenderTextureFormat
	{
		ARGB32 = 0,
	}

	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			this.width = width;
			this.height = height;
		}

		public void ReadPixels(Rect source, int destX, int destY) { }

		public void Apply() { }
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
		{
			this.width = width;
			this.height = height;
		}

		public static RenderTexture active { get; set; }

		public bool useMipMap { get; set; }

		public void Release() { }
	}

	public class Sprite : Object
	{
		public Rect rect { get; }
	}

	public class Mesh : Object
	{
	}
}
