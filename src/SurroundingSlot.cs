/*
 * Empty marker component that lets the companion scripts find surrounding icon slots.
 */
using UnityEngine;

public class SurroundingSlot : MonoBehaviour { }
