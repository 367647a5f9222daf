/*
 * Post-processes each frame of its camera by drawing the rendered image through overDrawMaterial
 * straight to the screen.
 */
using UnityEngine;

public class OverdrawColoring : MonoBehaviour
{
    public Material overDrawMaterial;

    private void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        Graphics.Blit(source, null, overDrawMaterial);
    }
}
