/*
 * Looks up the nullable slot position and the controller for a companion type on the board.
 */
using System;
using UnityEngine;

public interface IOnBoardCompanionController
{
    Nullable<Vector2> SlotPositionForCompanion(CompanionType companionType);
    CompanionController ControllerForCompanion(CompanionType companionType);
}
