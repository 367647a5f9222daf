/*
 * Runs a SuperGemBombController on the same object through Init, Spawn, Idle, Trickling, Land, a
 * right hint, Damage(1) and Despawn. The calls come one second apart, after a one-second delay.
 */
using System.Collections;
using UnityEngine;

public class SuperGemBombTestController : MonoBehaviour
{
    public Sprite sprite;
    public Material petal;

    private SuperGemBombController _controller;

    void Start()
    {
        _controller = GetComponent<SuperGemBombController>();
        StartCoroutine(TestAnimations());
    }
    
    IEnumerator TestAnimations()
    {
        yield return new WaitForSeconds(1f);
        
        int color = 0;
        // Both paths are built by swapping the index into the file name. With color 0 they stay as
        // written; with color 2 they end in "bomb2.png" and "mat_pfx_petal2.mat".
        string supergemBomb = "assets/assetbundlesources/coregame/sprites/supergems/bomb/supergem-bomb0.png".Replace("bomb0.png", "bomb" + color + ".png");
        string material = "assets/assetbundlesources/coregame/materials/mat_pfx_petal0.mat".Replace("mat_pfx_petal0.mat", "mat_pfx_petal" + color + ".mat");
        // The info carries the prefab path plus the sprite and material paths built above.
        _controller.Init(new SimpleColoredViewControllerInfo("assets/assetbundlesources/coregame/gemprefabs/supergems/supergembomb.prefab", supergemBomb, material));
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

        _controller.Damage(1);
        yield return new WaitForSeconds(1f);

        _controller.Despawn();
    }
}
