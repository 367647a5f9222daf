/*
 * The states every piece animator has, reached through triggers of the same name. Hint takes the
 * hinted direction ("Up", "Right", "Down", "Left") as part of the trigger's name, as the pieces' Move
 * triggers do.
 */
using UnityEngine;

public static class AnimatorExtensions
{
    public static void Spawn(this Animator animator)
    {
        animator.SetTrigger("Spawn");
    }

    public static void Idle(this Animator animator)
    {
        animator.SetTrigger("Idle");
    }

    public static void Trickling(this Animator animator)
    {
        animator.SetTrigger("Trickling");
    }

    public static void Land(this Animator animator)
    {
        animator.SetTrigger("Land");
    }

    public static void Hint(this Animator animator, string direction)
    {
        animator.SetTrigger("Hint" + direction);
    }

    public static void Despawn(this Animator animator)
    {
        animator.SetTrigger("Despawn");
    }
}
