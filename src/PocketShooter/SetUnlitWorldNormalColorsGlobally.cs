/*
 * Pushes a downward and an upward color to shaders when the component is enabled, either as global
 * shader values or onto the material of each MeshRenderer on this object and its children.
 */
namespace PocketShooter {
	using UnityEngine;

	public class SetUnlitWorldNormalColorsGlobally : MonoBehaviour {
		public Mode setMode;
		public enum Mode {
			Global,
			Specific,
			Triggered,
		}

		public Color DownwardColor = Color.grey;
		public Color UpwardColor = Color.grey;

		static string FX_DOWNWARD_COLOR = "_DownwardColor";
		static string FX_UPWARD_COLOR = "_UpwardColor";

		void OnEnable() {
			// Triggered mode sets nothing on enable; only Global and Specific act here.
			if(setMode == Mode.Global) {
				SwitchGlobalColors();
			}else if(setMode == Mode.Specific) {
				var allrenderers = GetComponentsInChildren<MeshRenderer>();
				foreach(var r in allrenderers) {
					r.material.SetColor(FX_DOWNWARD_COLOR, DownwardColor);
					r.material.SetColor(FX_UPWARD_COLOR, UpwardColor);
				}
			}
		}

		void SwitchGlobalColors() {
			Shader.SetGlobalColor(FX_DOWNWARD_COLOR, DownwardColor);
			Shader.SetGlobalColor(FX_UPWARD_COLOR, UpwardColor);

		}
	}
}
