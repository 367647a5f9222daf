// Stand-in for Unity's UnityEngine.Renderer, MeshRenderer, SpriteRenderer and ParticleSystem. Nothing
// is drawn: renderers keep their materials and sorting, and their bounds are a unit box placed and
// scaled by the transform. Reading Renderer.material gives this renderer its own copy of the shared
// material, as in Unity. A particle system keeps its start size and its texture sheet settings, and
// has Unity's default emission time (duration) and particle lifetime, 5 s each.

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material[] _materials = new Material[0];
		bool _ownsMaterial;

		public bool enabled { get; set; } = true;
		public string sortingLayerName { get; set; } = "Default";
		public int sortingOrder { get; set; }

		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }

		public Material sharedMaterial
		{
			get { return _materials.Length > 0 ? _materials[0] : null; }
			set
			{
				if (_materials.Length == 0)
					_materials = new Material[1];
				_materials[0] = value;
				_ownsMaterial = false;
			}
		}

		public Material[] sharedMaterials
		{
			get { return (Material[])_materials.Clone(); }
			set
			{
				_materials = (Material[])value.Clone();
				_ownsMaterial = false;
			}
		}

		public Material material
		{
			get
			{
				if (!_ownsMaterial && sharedMaterial != null)
				{
					var copy = new Material(sharedMaterial);
					copy.name = sharedMaterial.name + " (Instance)";
					_materials[0] = copy;
					_ownsMaterial = true;
				}
				return sharedMaterial;
			}
			set { sharedMaterial = value; }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SpriteRenderer : Renderer
	{
		// As in Unity, a sprite renderer starts with the default sprite material.
		public SpriteRenderer() { sharedMaterial = new Material { name = "Sprites-Default" }; }

		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class ParticleSystem : Component
	{
		public float startSize { get; set; } = 1f;
		public float duration { get; } = 5f;
		public float startLifetime { get; } = 5f;

		public TextureSheetAnimationModule textureSheetAnimation { get { return new TextureSheetAnimationModule(this); } }

		bool _sheetEnabled;
		int _tilesX = 1;
		int _tilesY = 1;

		// Like Unity's modules, a handle whose setters write through to its particle system.
		public struct TextureSheetAnimationModule
		{
			readonly ParticleSystem _system;

			internal TextureSheetAnimationModule(ParticleSystem system) { _system = system; }

			public bool enabled { get { return _system._sheetEnabled; } set { _system._sheetEnabled = value; } }
			public int numTilesX { get { return _system._tilesX; } set { _system._tilesX = value; } }
			public int numTilesY { get { return _system._tilesY; } set { _system._tilesY = value; } }
		}
	}
}
