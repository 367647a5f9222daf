/*
 * Exercises a GemController on the same object by calling its animation steps one second apart,
 * after a one-second delay. The steps are Init with a default gem prefab, Spawn, Idle, Trickling,
 * Land, Hint toward the right, then Despawn. The coroutine starts in Start and runs once.
 */
using System.Collections;
using UnityEngine;

public class GemTestController : MonoBehaviour
{
    public Sprite closeSprite;
    public Sprite openSprite;
    public Material petal;
    
    private GemController _controller;
    
    void Start()
    {
        _controller = GetComponent<GemController>();
        StartCoroutine(TestAnimations());
    }

    IEnumerator TestAnimations()
    {
        yield return new WaitForSeconds(1f);

        _controller.Init(new GemViewControllerInfo("assets/assetbundlesources/coregame/gemprefabs/default/gem.prefab", 0));
        yield return new WaitForSeconds(1f);

        _controller.Spawn();
        yield return new WaitForSeconds(1f);

        _controller.Idle();
        yield return new WaitForSeconds(1f);

        _controller.Trickling();
        yield return new WaitForSeconds(1f);

        _controller.Land();
        yield return new WaitForSeconds(1f);

        _controller.Hint("Right");
        yield return new WaitForSeconds(1f);

        _controller.Despawn();
    }
}
