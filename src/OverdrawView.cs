/*
 * Turns the attached camera into an overdraw viewer. Just before culling, the camera clears to
 * black, renders forward and draws everything with a replacement shader. After rendering, the
 * shader is removed and the camera's background colour and clear flags are put back. A global
 * colour _ColorOverdraw is set to a grey level of one over maxOverdraws.
 */
using UnityEngine;

/**
 * based on: http://answers.unity3d.com/questions/817385/how-to-find-out-the-number-of-overdraws-on-each-pi.html
 *          http://answers.unity3d.com/questions/794685/how-to-optimise-overdraw-with-mostly-planes.html
 */
[RequireComponent(typeof(Camera))]
public class OverdrawView : MonoBehaviour
{
	public Shader replacementShader;
	
	public float maxOverdraws;

	public Color transColor;
	
	private Camera cam;
	
	private Color oldColor;
	private CameraClearFlags oldClear;
	
	void Awake(){ 
		SetupOverDraw(); 
		CreateColorValues(); 
	}

	void Start(){ 
		SetupOverDraw();
		CreateColorValues(); 		
	}
	
	void OnPreCull()
	{
		if (!enabled) return;
		if (replacementShader == null) return;
		if (cam != null) {
			
			oldColor = cam.backgroundColor;
			oldClear = cam.clearFlags;
			
			cam.backgroundColor = Color.black;
			cam.clearFlags = CameraClearFlags.SolidColor;
			cam.renderingPath = RenderingPath.Forward;
			
			// Only subshaders whose RenderType tag matches an object's own RenderType tag are
			// used; objects without a match are not drawn.
			cam.SetReplacementShader(replacementShader, "RenderType");
		} else {
			Debug.LogWarning("No Camera found: "+gameObject.name);
		}
		
	}
	
	void OnPostRender()
	{
		if (!enabled) return;
		if (replacementShader == null) return;
		if (cam != null) {
			cam.ResetReplacementShader();
			
			cam.backgroundColor = oldColor;
			cam.clearFlags = oldClear;
		} else {
			Debug.LogWarning("No Camera found: "+gameObject.name);
		}
	}
	
	/// <summary>
	/// Example: maxOverdraws 10 gives 0.1 in each of r, g and b.
	/// </summary>
	void CreateColorValues(){
		float value = 1.0f/maxOverdraws;
		transColor = new Color();
		transColor.r = value;
		transColor.g = value;
		transColor.b = value;
		transColor.a = 1.0f;
		Shader.SetGlobalColor("_ColorOverdraw", transColor);
	}
	
	void SetupOverDraw(){
		if(replacementShader == null){
			replacementShader = Shader.Find("Debug/OverdrawView Transparent Alpha");
		}
		cam = GetComponent<Camera>();
		// Awake and Start call this before CreateColorValues, so the default is in place before
		// the division there.
		if(maxOverdraws == 0) maxOverdraws = 10; 
	}
}
