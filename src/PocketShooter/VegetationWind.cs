/*
 * Every frame, after updates, writes a smoothed random wind vector into one global shader
 * property, so every shader reading it sways together.
 */
namespace PocketShooter {
	using UnityEngine;

	public class VegetationWind : MonoBehaviour {

		const string WIND_FX_PROP_NAME = "_Winddirection";

		int _windDirectionNameId;

		public float windStrength;
		public Vector4 windDirection;
		public float windRoughness;
		public float randomTurbulance;
		public float randomlerp;

		void Awake() {
			_windDirectionNameId = Shader.PropertyToID(WIND_FX_PROP_NAME);
		}

		void LateUpdate () {
			randomTurbulance = Random.Range(-1f, 1f);
			// Eases toward a fresh random target in [-1, 1]: with windRoughness 2 and a 0.02 s
			// frame, it moves 4% of the way.
			randomlerp = Mathf.Lerp(randomlerp, randomTurbulance, Time.deltaTime * windRoughness);		
			var winddir = windDirection * randomlerp * windStrength;
			Shader.SetGlobalVector(_windDirectionNameId, winddir);
		}
	}
}
