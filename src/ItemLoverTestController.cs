/*
 * Runs an item lover controller on the same object through Init with the inspector-set health,
 * then JumpOn, Jump and JumpOff. The calls come one second apart, after a one-second delay.
 */
using System.Collections;
using UnityEngine;

public class ItemLoverTestController : MonoBehaviour
{
    public int health;

    private IItemLoverController _controller;

    void Start()
    {
        _controller = GetComponent<IItemLoverController>();
        StartCoroutine(TestAnimations());
    }

    IEnumerator TestAnimations()
    {
        yield return new WaitForSeconds(1f);

        _controller.Init(health);
        yield return new WaitForSeconds(1f);

        _controller.JumpOn();
        yield return new WaitForSeconds(1f);

        _controller.Jump();
        yield return new WaitForSeconds(1f);

        _controller.JumpOff();
    }
}
