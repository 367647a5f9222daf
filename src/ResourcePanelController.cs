/*
 * Shows how much the player holds of one resource (the inventory's item rows, the coin HUD). The
 * amount includes pending resource modifications, so it follows the spend and reward animations.
 * It is filled in Start, after a caller that clones the panel has set resourceType.
 */
using Entitas;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ResourcePanelController : MonoBehaviour
{
    public ResourceType resourceType;
    public Image resourceIcon;
    public TextMeshProUGUI amountLabel;

    private void Start()
    {
        var metaPool = Pools.meta;
        resourceIcon.sprite = resourceType.GetAsset();
        UpdateAmount();

        metaPool.GetGroup(MetaMatcher.Resources).AddObserver(this, GroupEventType.OnEntityAdded).OnChange += e => UpdateAmount();
        metaPool.GetGroup(MetaMatcher.ResourcesModifier).AddObserver(this, GroupEventType.OnEntityAddedOrRemoved).OnChange += e => UpdateAmount();
    }

    private void UpdateAmount()
    {
        amountLabel.SetText(Pools.meta.GetResource(resourceType, true).ToString());
    }
}
