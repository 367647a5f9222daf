// Stand-in for Spine's SkeletonAnimator: the component that draws a Spine skeleton driven by an
// Animator. Like Spine's renderer it needs a MeshRenderer next to it, which callers look up.
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class SkeletonAnimator : MonoBehaviour
{
}
