/*
 * Swaps the renderers under a GameObject to the board's mask or unmasked material, and sets
 * stencil and fade values tied to the board mask bounds.
 */
using UnityEngine;

public static class PieceControllerExtension
{
    public static void ApplyMaskMaterial(this GameObject gameObject)
    {
        var maskMaterial = Assets.GetAsset<Material>("assets/assetbundlesources/coregame/shaders/gameboardelementmaterial.mat");

        ApplyMaterial(gameObject, maskMaterial);
    }

    public static void ApplyUnmaskedMaterial(this GameObject gameObject)
    {
        var unmaskedMaterial = Assets.GetAsset<Material>("assets/assetbundlesources/coregame/shaders/gameboardunmaskedelementmaterial.mat");

        ApplyMaterial(gameObject, unmaskedMaterial);
    }

    static void ApplyMaterial(GameObject gameObject, Material material)
    {
        // Passing true includes inactive children; renderers on or under a ParticleSystem are
        // skipped so particle effects keep their materials.
        var renderers = gameObject.GetComponentsInChildren<Renderer>(true);

        foreach(var r in renderers)
        {
            if (r.GetComponentInParent<ParticleSystem>() == null
                && r.GetComponent<ParticleSystem>() == null)
            {
                // The values are written to both the old and the new shared material, so every
                // renderer sharing either material sees the change.
                UpdatedMaterial(r.sharedMaterial);
                r.sharedMaterial = material;
                UpdatedMaterial(r.sharedMaterial);
            }
        }
    }

    static void UpdatedMaterial(Material material)
    {
        material.SetFloat("_Stencil", 1);
        material.SetFloat("_StencilComp", 3);
        material.SetFloat("_FadeStart", AddGameboardMaskSystem.upper);
        material.SetFloat("_SecondStart", AddGameboardMaskSystem.lower);
        material.SetFloat("_FadePower", 0.98F);
    }
}
