/*
 * Companion animation states, written to JSON by name, with Undefined as zero. They cover idle and
 * mood poses, charge and attack phases, unlocking, dialog poses and transitions, and roll and jump
 * entrances.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

[JsonConverter(typeof(StringEnumConverter))]
public enum CompanionState
{
    Undefined,
    Idle,
    IdleRare,
    Happy,
    Party,
    Charge,
    Attack,
    AttackLand,
    Scared,
    Sad,
    Trapped,
    Unlocking,
    Unlock,
    Unlocked,
    DialogIdle,
    DialogHappy,
    DialogSad,
    DialogScared,
    DialogTrapped,
    DialogIdleToSad,
    DialogScaredToHappy,
    RollIn,
    RollEnd,
    JumpDownToDialog
}
