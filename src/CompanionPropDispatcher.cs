/*
 * UnityEvent-free relay that turns calls to its four methods into C# events for sorting the prop
 * in front or behind and for hiding or showing it. Each event starts with an empty delegate, so
 * raising one never finds a null delegate.
 */
using System;
using UnityEngine;

public class CompanionPropDispatcher : MonoBehaviour {
    public event Action onSortPropInFront = () => { };
    public event Action onSortPropInBack = () => { };
    public event Action onHideProp = () => { };
    public event Action onShowProp = () => { };

    public void SortPropInFront() {
        onSortPropInFront();
    }

    public void SortPropInBack() {
        onSortPropInBack();
    }

    public void HideProp() {
        onHideProp();
    }

    public void ShowProp() {
        onShowProp();
    }
}
