/*
 * Sets up and launches the particle trail for a companion chain attack. SetTargetType picks a
 * material for the target's piece type from the serialized mapping, falling back to a fixed asset
 * with a warning. It applies that material to every trail particle system and turns on a texture
 * sheet animation when flagged. Spawn then tweens the trail from source to target, with a duration
 * derived from the two points.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering;
using NLog;

public class CompanionChainAttackTrailController : TrailController, ICompanionChainAttackTrailController
{
    [SerializeField]
    GameObject[] _pfx_trail;

    [Serializable]
    public struct MaterialMapping
    {
        public PieceType pieceType;
        public Material material;
    }

    [SerializeField]
    MaterialMapping[] _materialMappings;

    public void SetTargetType(PieceType type)
    {
        bool animated;
        var material = FindTrailMaterialForPieceType(type, out animated);

        if (material == null)
        {
            Log.Warn(string.Format("No companion attack trail material set for target type '{0}'. Needs to be set in {1}", type, GetType().FullName));
            material = Assets.GetAsset<Material>("assets/assetbundlesources/coregame/materials/mat_pfx_goodrop.mat");
        }

        var trailParticleSystems = _pfx_trail;
        for (int i = 0; i < trailParticleSystems.Length; i++)
        {
            var trailInstance = trailParticleSystems[i];
            trailInstance.transform.SetParent(transform);
            var ps = trailInstance.GetComponent<ParticleSystem>();
            var renderer = ps.GetComponent<Renderer>();
            renderer.sharedMaterial = material;

            // The sheet is set to 1 column by 6 rows, so the material is read as six frames
            // stacked vertically.
            if (animated)
            {
                var textureSheetAnimation = ps.textureSheetAnimation;
                textureSheetAnimation.enabled = true;
                textureSheetAnimation.numTilesX = 1;
                textureSheetAnimation.numTilesY = 6;
            }
        }
    }

    Material FindTrailMaterialForPieceType(PieceType type, out bool animated)
    {
        animated = false;
        for (int i = 0; i < _materialMappings.Length; i++)
        {
            var mapping = _materialMappings[i];
            // For Gem targets, animated is set as soon as the loop runs once, whether or not a
            // mapping matches; with an empty mapping array it stays false.
            if (type == PieceType.Gem)
                animated = true;

            if (mapping.pieceType == type)
                return mapping.material;
        }

        return null;
    }

    public void Spawn(Vector3 @from, Vector3 to)
    {
        var trailDuration = TrailController.CalculateDuration(@from, to);
        CreateTween(@from, to, trailDuration, AnimationDurations.instance.delayAfterCompanionChainAttack);
    }
}
