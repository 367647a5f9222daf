/*
 * Popup that lists a mission's resource costs and shows an image for a world. It calls onAccept
 * once when the accept button is pressed and then closes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UMM.WorldMap.WorldWheel;

public class WorldReminderController : UIScreen
{
    public Button closeButton;
    public Button acceptButton;
    public Image worldImage;
    public ResourceRequirementPanel ressourceRequirementPrototype;
    public List<ResourceRequirementPanel> resources;
    public System.Action onAccept = delegate { };
    
    public override bool isPopup
    {
        get { return true; }
    }
    
    /// <summary>
    /// maps world Ids to image path.
    /// </summary>
    private static readonly Dictionary<WorldId, string> _worldToImageMapping = new Dictionary<WorldId, string>()
    {
        {WorldId.world_2,"assets/assetbundlesources/worldmap/sprites_missions/ui_tex_imgunlockworld02.png"},
        {WorldId.world_3,"assets/assetbundlesources/worldmap/sprites_missions/ui_tex_imgunlockworld03.png"},
    };
    
    public override void Init()
    {
        closeButton.onClick.AddListener(ClosePopup);
    }

    public void Setup(MissionComponent mission)
    {
        foreach (ResourceType resource in mission.costs.Keys)
        {
            int resourceAmount = mission.costs[resource];

            // Each cost gets its own clone of the prototype row, with the current amount set equal
            // to the required amount.
            var row = ressourceRequirementPrototype.CloneInHierarchy();

            row.SetupResource(resource.GetAsset(), resourceAmount);
            row.SetCurrentAmount(resourceAmount);
        }
        
        // This parses observedWorldId to a WorldId and looks up the id one above it. Only ids
        // present in the table resolve; any other key makes the dictionary indexer throw
        // KeyNotFoundException.
        worldImage.sprite = Assets.GetAsset<Sprite>(_worldToImageMapping[(WorldId) (int) System.Enum.Parse(typeof (WorldId), mission.observedWorldId) + 1]);

        acceptButton.onClick.AddListener(OnAccept);

        // The prototype is hidden only after all the clones have been made from it.
        ressourceRequirementPrototype.gameObject.SetActive(false);
    }

    private void OnAccept()
    {
        // Removing the listeners first stops a second tap from calling onAccept again.
        acceptButton.onClick.RemoveAllListeners();
        onAccept();
        ClosePopup();
    }

    private void ClosePopup()
    {
        CloseScreen();
        onClose();
    }
}
