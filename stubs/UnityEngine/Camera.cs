// Stand-in for Unity's UnityEngine.Camera and CameraClearFlags: camera state and the real projection
// math between world, viewport and screen points for an orthographic or a perspective camera at
// its transform. Nothing is rendered.
namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2 }

	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;
		const float NearClipPlane = 0.3f;
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public RenderingPath renderingPath;
		public RenderTexture targetTexture;

		// The first enabled camera on an active object tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (var go in EngineLoop.LiveGameObjects())
					if (go.CompareTag("MainCamera") && go.activeInHierarchy)
						foreach (var camera in go.GetComponents<Camera>())
							if (camera.enabled)
								return camera;
				return null;
			}
		}

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public void SetReplacementShader(Shader shader, string replacementTag) { }

		public void ResetReplacementShader() { }

		public void Render() { }

		// Half the view's height at the given distance in front of the camera.
		float HalfHeight(float distance) { return orthographic ? orthographicSize : distance * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			var local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			var halfHeight = HalfHeight(local.z);
			if (halfHeight == 0f)
				return new Vector3(0.5f, 0.5f, local.z);
			return new Vector3(local.x / (halfHeight * aspect) * 0.5f + 0.5f, local.y / halfHeight * 0.5f + 0.5f, local.z);
		}

		Vector3 ViewportToWorldPoint(Vector3 position)
		{
			var halfHeight = HalfHeight(position.z);
			var local = new Vector3((position.x - 0.5f) * 2f * halfHeight * aspect, (position.y - 0.5f) * 2f * halfHeight, position.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			var p = WorldToViewportPoint(position);
			return new Vector3(p.x * Screen.width, p.y * Screen.height, p.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			var origin = ScreenToWorldPoint(new Vector3(position.x, position.y, NearClipPlane));
			return new Ray(origin, orthographic ? transform.forward : origin - transform.position);
		}
	}
}
