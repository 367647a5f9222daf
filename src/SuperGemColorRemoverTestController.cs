/*
 * Runs a SuperGemColorRemoverController on the same object through Init with its prefab, Spawn,
 * Idle, Trickling, Land, a right hint and Despawn, waiting one second before each call. The
 * coroutine starts in Start and runs once.
 */
using System.Collections;
using UnityEngine;

public class SuperGemColorRemoverTestController : MonoBehaviour
{
    private SuperGemColorRemoverController _controller;

    void Start()
    {
        _controller = GetComponent<SuperGemColorRemoverController>();
        StartCoroutine(TestAnimations());
    }
    
    IEnumerator TestAnimations()
    {
        yield return new WaitForSeconds(1f);

        // Init takes only a prefab path here; no sprite or material is chosen.
        _controller.Init(new SimplePrefabViewControllerInfo("assets/assetbundlesources/coregame/gemprefabs/supergems/colorremover/supergemcolorremover.prefab"));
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
