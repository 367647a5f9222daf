/*
 * Kinds of bonus action; granting a bonus is the only kind.
 */
using UnityEngine;

public enum BonusActionType
{
    GrantBonus
}
