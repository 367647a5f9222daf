/*
 * Bandit piece view, initialised with a view state and health, that can move and change state.
 */
using UnityEngine;

public interface IBanditController : IPieceController
{
    void Init(BanditViewState state, int health);
    void SetState(BanditViewState state);
    void Move(string direction);
    void SetSortingLayer(string layerName);
}
