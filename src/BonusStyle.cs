/*
 * Serializable pairing of a bonus type with the material that styles it.
 */
using System;
using UnityEngine;

[Serializable]
public struct BonusStyle
{
    [SerializeField] public BonusType bonusType;
    [SerializeField] public Material styleMaterial;
}
