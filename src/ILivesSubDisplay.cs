/*
 * Lives display that is refreshed from a pool and can be shown or hidden.
 */
using Entitas;
using UnityEngine;

public interface ILivesSubDisplay
{
    void UpdateLives(Pool pool);
    void Show();
    void Hide();
}
