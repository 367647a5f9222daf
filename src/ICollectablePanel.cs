/*
 * Panel that shows a collectable, exposes its icon, and reports whether that icon is animating.
 */
using UnityEngine.UI;

public interface ICollectablePanel
{
    void Show();
    Image GetIcon();
    bool isAnimatingIcon { get; }
}
