/*
 * Blends the scene fog toward a target look while triggered is true, and back toward the captured
 * starting look once it clears, with fogState running from 0 to 1. Start captures the starting
 * fog, skybox and optional material values. LateUpdate moves fogState and reapplies every blend
 * from it. Nothing in this class sets triggered. Skybox and material values are only captured and
 * written when their flags are on.
 */
using UnityEngine;

public class TriggerFogSettings : MonoBehaviour {

	/// <summary>
	/// x is the fog start distance and y the fog end distance, both reached at fogState 1.
	/// </summary>
	public Vector2 fogStartEndDistances = new Vector2(10f, 64f);
	Vector2 initialFogStartEndDistances;

	/// <summary>
	/// x is the fade-in time and y the fade-out time, in seconds.
	/// </summary>
	public Vector2 triggerInOutTime = new Vector2(1f, 2f);

	public Color triggeredFogColor;
	Color initialFogColor;

	/// <summary>
	/// When false, the fog never fades back after triggered clears and stays at its current blend.
	/// </summary>
	public bool retriggerable = true;
	public bool triggerSkyboxFogBlend = false;
	public float skyboxFogBlendAmount = 0.5f;
	float initialFogBlendAmount;

	public bool triggerSkyboxFogGradientOffset = false;
	public float skyboxFogGradientOffset = 0.5f;
	float initialFogGradientOffset;

	public bool triggerCustomFogShader = false;
	public Material customFogShaderMaterial;
	public Vector2 customFogShaderDistances = new Vector2(10f, 64f);
	Vector2 initialFogShaderDistances;

    public float fogPreBlend = 1;
    private float initialFogPreBlend = 1;

	public bool triggered = false;
	public float fogState = 0f; //0 to  1

	

	void Start () {
		GetInitialValues();
	}
	
	void LateUpdate () {
		// Fade-in stops once fogState passes 0.99, so it can settle short of 1: with a 1 s fade
		// and 0.016 s frames, it ends at 0.992 after 62 frames.
		if(triggered && fogState < 0.99f) {
			// Dividing by the duration makes a 2 s fade move 0.5 per second. A zero duration gives
			// infinity, which Clamp01 turns into an instant jump.
			fogState += Time.deltaTime / triggerInOutTime.x;
			fogState = Mathf.Clamp01(fogState);

			FadeIn();
		} else if(!triggered && retriggerable && fogState > 0f) {
			fogState -= Time.deltaTime / triggerInOutTime.y;
			fogState = Mathf.Clamp01(fogState);

			FadeOut();
		}
	}

	void FadeIn () {
		// Every value is lerped from the captured start to the target, so the same fogState gives
		// the same look whichever way it is moving.
		RenderSettings.fogColor = Color.Lerp(initialFogColor, triggeredFogColor, fogState);
		RenderSettings.fogStartDistance = Mathf.Lerp(initialFogStartEndDistances.x, fogStartEndDistances.x, fogState);
		RenderSettings.fogEndDistance = Mathf.Lerp(initialFogStartEndDistances.y, fogStartEndDistances.y, fogState);

		if(triggerSkyboxFogBlend) {
			RenderSettings.skybox.SetFloat("_fogBlend", Mathf.Lerp(initialFogBlendAmount, skyboxFogBlendAmount, fogState));
		}

		if(triggerSkyboxFogGradientOffset) {
			RenderSettings.skybox.SetFloat("_fogBlendOffset", Mathf.Lerp(initialFogGradientOffset, skyboxFogGradientOffset, fogState));
		}

		if(triggerCustomFogShader && customFogShaderMaterial != null) {
			customFogShaderMaterial.SetFloat("_FogStart", Mathf.Lerp(initialFogShaderDistances.x, customFogShaderDistances.x, fogState));
			customFogShaderMaterial.SetFloat("_FogEnd", Mathf.Lerp(initialFogShaderDistances.y, customFogShaderDistances.y, fogState));
			customFogShaderMaterial.SetFloat("_FogPreBlend", Mathf.Lerp(initialFogPreBlend, fogPreBlend, fogState ));
		}	
	}

	/// <summary>
	/// Writes the same blends as FadeIn; the direction comes only from how LateUpdate moved
	/// fogState.
	/// </summary>
	void FadeOut () {
		RenderSettings.fogColor = Color.Lerp(initialFogColor, triggeredFogColor, fogState);
		RenderSettings.fogStartDistance = Mathf.Lerp(initialFogStartEndDistances.x, fogStartEndDistances.x, fogState);
		RenderSettings.fogEndDistance = Mathf.Lerp(initialFogStartEndDistances.y, fogStartEndDistances.y, fogState);

		if(triggerSkyboxFogBlend) {
			RenderSettings.skybox.SetFloat("_fogBlend", Mathf.Lerp(initialFogBlendAmount, skyboxFogBlendAmount, fogState));
		}

		if(triggerSkyboxFogGradientOffset) {
			RenderSettings.skybox.SetFloat("_fogBlendOffset", Mathf.Lerp(initialFogGradientOffset, skyboxFogGradientOffset, fogState));
		}

		if(triggerCustomFogShader && customFogShaderMaterial != null) {
			customFogShaderMaterial.SetFloat("_FogStart", Mathf.Lerp(initialFogShaderDistances.x, customFogShaderDistances.x, fogState));
			customFogShaderMaterial.SetFloat("_FogEnd", Mathf.Lerp(initialFogShaderDistances.y, customFogShaderDistances.y, fogState));

            customFogShaderMaterial.SetFloat("_FogPreBlend", Mathf.Lerp(initialFogPreBlend, fogPreBlend, fogState));
		}
	}

	/// <summary>
	/// Runs once, from Start. Changes made by other code afterwards never become the starting
	/// point, and flags turned on after Start blend from the field defaults (0, or 1 for
	/// pre-blend).
	/// </summary>
	void GetInitialValues () {
		initialFogStartEndDistances.x = RenderSettings.fogStartDistance;
		initialFogStartEndDistances.y = RenderSettings.fogEndDistance;

		initialFogColor = RenderSettings.fogColor;

		if(triggerSkyboxFogBlend && RenderSettings.skybox != null) {
			initialFogBlendAmount = RenderSettings.skybox.GetFloat("_fogBlend");	
		}

		if(triggerSkyboxFogGradientOffset && RenderSettings.skybox != null) {
			initialFogGradientOffset = RenderSettings.skybox.GetFloat("_fogBlendOffset");
		}

		if(triggerCustomFogShader && customFogShaderMaterial != null) {
			initialFogShaderDistances = new Vector2(customFogShaderMaterial.GetFloat("_FogStart"), customFogShaderMaterial.GetFloat("_FogEnd"));
            initialFogPreBlend = customFogShaderMaterial.GetFloat("_FogPreBlend");
		}
	}
}
