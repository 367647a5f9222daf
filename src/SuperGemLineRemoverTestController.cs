/*
 * Runs a SuperGemLineRemoverController on the same object through Spawn, Idle, Trickling, Land, a
 * right hint and Despawn, one second apart.
 */
using System.Collections;
using UnityEngine;

public class SuperGemLineRemoverTestController : MonoBehaviour
{
    public Sprite spriteA;
    public Sprite spriteB;
    public Sprite spriteC;
    public Material petal;

    private SuperGemLineRemoverController _controller;

    void Start()
    {
        _controller = GetComponent<SuperGemLineRemoverController>();
        StartCoroutine(TestAnimations());
    }
    
    IEnumerator TestAnimations()
    {
        yield return new WaitForSeconds(1f);

        // Two one-second waits come before Spawn, and no Init call is made before the cycle, so
        // the controller runs with whatever state it already holds.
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
