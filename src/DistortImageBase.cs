/*
 * On start, renders the main camera once into an off-screen texture, copies those pixels into a
 * readable texture, and gives it to the assigned material as _GrabTexture for its shader to
 * sample.
 */
using UnityEngine;

public class DistortImageBase: MonoBehaviour {
	public Material targetMaterial;

	void Start () {
		if(targetMaterial != null) {
			RenderTexture grabTexture = new RenderTexture(Screen.width, Screen.height, 0, RenderTextureFormat.ARGB32);
			grabTexture.useMipMap = false;
			// The camera must draw into the texture before Render, and its target is cleared again
			// afterwards so it renders to the screen.
			Camera.main.targetTexture = grabTexture;
			Camera.main.Render();
			// ReadPixels copies from the active render texture, so the texture must be made active
			// before the copy.
			RenderTexture.active = grabTexture;
			Texture2D grabbedTexture = new Texture2D(grabTexture.width, grabTexture.height, TextureFormat.RGB24, false);
			grabbedTexture.ReadPixels(new Rect(0, 0, grabTexture.width, grabTexture.height), 0, 0);
			grabbedTexture.Apply();
			RenderTexture.active = null;
			Camera.main.targetTexture = null;
			grabTexture.Release();
			Destroy(grabTexture);

			targetMaterial.SetTexture("_GrabTexture", grabbedTexture);
		}
	}
}
