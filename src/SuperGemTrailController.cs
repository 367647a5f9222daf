/*
 * Moves a gem-coloured petal trail from one point to another and plays rotated and mirrored
 * particle bursts along the way. SetColor loads the petal material, and Spawn uses it for the
 * trail's children and for every burst it creates. Spawn turns the trail towards the target,
 * starts the move tween and plays the spawn bursts. When the move tween completes, it plays the
 * despawn bursts and schedules destruction after the longest remaining effect.
 */
using DG.Tweening;
using Substance.Game;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Alsanor.Unity;

public class SuperGemTrailController : TrailController, ISuperGemTrailController
{
    #region Serialized Fields

    [SerializeField]
    private GameObject[] _rotate;
    [SerializeField]
    private GameObject[] _pfx_flipAndRotateSpawn;
    [SerializeField]
    private GameObject[] _pfx_flipAndRotateDespawn;
    [SerializeField]
    private GameObject[] _pfx_targetedDespawn;

    #endregion Serialized Fields

    #region Fields

    /// <summary>
    /// Set only by SetColor; Spawn and both despawn methods apply whatever material was last loaded
    /// here.
    /// </summary>
    private Material _petal;
    /// <summary>
    /// Unit vector from start to target, stored by Spawn and reused when the move completes so the
    /// despawn bursts face the same way.
    /// </summary>
    private Vector3 _direction;

    #endregion Fields

    #region Methods

    void Awake()
    {
        gameObject.SetActive(false); //needs to be hidden until it spawns
    }

    public void SetColor(int color)
    {
        // Only the number in the file name changes, so color 3 gives mat_pfx_petal3.mat in the
        // same folder.
        string path = "assets/assetbundlesources/coregame/materials/mat_pfx_petal0.mat".Replace("mat_pfx_petal0.mat", "mat_pfx_petal" + color + ".mat");
        _petal = Assets.GetAsset<Material>(path); //Can't get material through reference, as that will use the default asset
    }

    public void Spawn(Vector3 from, Vector3 to)
    {
        gameObject.SetActive(true); //only so long as it lives will it appear

        _direction = (to - from).normalized;

        SetRotation(transform, _direction);
        (transform.GetComponentsInChildren<Transform>()).ApplyMaterial(_petal); //just need the main-mat applied

        float speedAdjustedDuration = CalculateDuration(from, to);

        Tween moveTween = CreateTween(from, to, speedAdjustedDuration, 0);
        moveTween.OnComplete(() =>
        {
            float dDuration = DirectionalDespawn();
            float tDuration = TargetedDespawn(to);
            // Example: children lasting 2.0 with a 1.5 move leave 0.5.
            float gameObjectDuration = GetMaxEffectDuration(gameObject.GetComponentsInChildren<ParticleSystem>().Select(ps => ps.gameObject).ToList()) - speedAdjustedDuration; // if it's negative it dies.
            // Destruction waits for the longest of the three, so with 1.2, 0.8 and 0.5 the object
            // is destroyed after 1.2.
            float timeUntilDestroy = Math.Max(dDuration, tDuration);
            timeUntilDestroy = Math.Max(timeUntilDestroy, gameObjectDuration);
            Destroy(gameObject, timeUntilDestroy);
        });

        // Spawn bursts are placed at the trail's position when Spawn is called, while the despawn
        // bursts use its position when the move completes.
        var rotating = _rotate.InstantiatePfx(transform.position);
        rotating.ApplyMaterial(_petal);
        Rotate(rotating, _direction);

        var flipAndRotate = _pfx_flipAndRotateSpawn.InstantiatePfx(transform.position);
        flipAndRotate.ApplyMaterial(_petal);
        FlipAndRotate(flipAndRotate, _direction);

        if (flipAndRotate.Count > 0)
        {
            var lr = flipAndRotate[0].GetComponent<LineRemoverWindController>();

            if (lr != null)
            {
                // The distance is cut to a whole number, so 3.7 becomes 3.
                lr.Init((int)Vector3.Distance(from, to));
            }
        }
    }

    private float DirectionalDespawn()
    {
        var flipAndRotate = _pfx_flipAndRotateDespawn.InstantiatePfx(transform.position);
        flipAndRotate.ApplyMaterial(_petal);
        FlipAndRotate(flipAndRotate, _direction);

        return GetMaxEffectDuration(flipAndRotate);
    }

    //Sets the position of the death-pfx to a different position
    private float TargetedDespawn(Vector3 to)
    {
        var pfx = _pfx_targetedDespawn.InstantiatePfx(transform.position);
        pfx.ApplyMaterial(_petal);

        foreach (var go in pfx)
        {
            // Each despawn burst is moved to the target point after it is created.
            go.transform.position = to;
        }

        return GetMaxEffectDuration(pfx);
    }

    private void FlipAndRotate(IEnumerable<GameObject> pfxs, Vector3 direction)
    {
        foreach (var pfx in pfxs)
        {
            Vector3 scale = pfx.transform.localScale;

            //Horizontal
            if (Mathf.Abs(direction.x) > 0) //either 1 or -1
            {
                scale.x *= Mathf.Sign(direction.x);
            }
            //Vertical
            else
            {
                // Example: (0,-1) flips scale.x to negative and then rotates by 90 degrees, while
                // (0,1) keeps the scale and only rotates.
                scale.x *= Mathf.Sign(direction.y);

                pfx.transform.Rotate(0, 0, 90);
            }

            pfx.transform.localScale = scale;
        }
    }

    private void Rotate(IEnumerable<GameObject> pfxs, Vector3 direction)
    {
        foreach (var pfx in pfxs)
        {
            SetRotation(pfx.transform, direction);
        }
    }

    private void SetRotation(Transform t, Vector3 direction)
    {
        Vector3 euler = t.eulerAngles;
        // Only z is replaced and x and y are kept, so (0,-1) gives -90 and (-1,0) gives 180.
        euler.z = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        t.rotation = Quaternion.Euler(euler);
    }

    #endregion Methods
}
