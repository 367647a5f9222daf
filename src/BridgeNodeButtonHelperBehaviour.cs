/*
 * Points the player to a level that rewards what they lack for this bridge. Start finds the
 * resources whose amount in the meta pool is below the bridge's cost, then collects the unlocked
 * level nodes that reward any of them. Only if such levels exist does it hook the button's
 * inactive-confirm click to ShowLevelRoutine. That routine focuses the camera and the pointer on
 * the first visible level and then opens its info popup.
 */
using System.Collections;
using System.Linq;
using Entitas;
using RSG;
using UnityEngine;

[RequireComponent(typeof(BridgeNodeButton))]
public class BridgeNodeButtonHelperBehaviour : MonoBehaviour
{
    private Pool _worldPool;
    private Pool _metaPool;
    private Entitas.Entity[] _levelNodeEntities;

    void Start()
    {
        BridgeNodeButton bridgeButton = GetComponent<BridgeNodeButton>();
        _worldPool = Pools.world;
        _metaPool = Pools.meta;

        var bridgeCosts = bridgeButton.worldNodeEntity.bridgeNode.instance.costs;
        // Example: a cost of 5 for a resource the player holds 3 of puts that resource in the
        // list, while a cost of 5 with 5 held does not.
        var neededResources = bridgeCosts
            .Where(kv => _metaPool.GetResource(kv.Key) < kv.Value)
            .Select(kv => kv.Key);
        
        _levelNodeEntities = _worldPool.GetEntities(WorldMatcher.LevelNode)
            .Where(e => e.levelNodeState.nodeState.current == LevelNodeState.States.Unlocked
                        && e.levelNode.instance.rewards.Any(rw => neededResources.Contains(rw.Key)))
            .ToArray();

        if (!_levelNodeEntities.IsNullOrEmptyEnumerable())
        {
            bridgeButton.onInactiveConfirmButtonClicked += () => StartCoroutine(ShowLevelRoutine());
        }
    }

    IEnumerator ShowLevelRoutine()
    {
        // Hidden levels are skipped, and nothing happens if another node is already selected.
        var selectedLeveEntity = _levelNodeEntities.FirstOrDefault(e => !e.isLevelNodeHidden);
        if (selectedLeveEntity != null 
            && !_worldPool.hasSelectedWorldNode)
        {
            var button = selectedLeveEntity.worldNodeButtonLink.instance;
            _worldPool.ReplaceCameraFocus(button, 0f, 0.5f, null);
            // Pointer over the button with no offset, a 500 by 500 size and a 0.5 s fade, fading
            // out on interaction without blocking it; the 2.5 s timer lets
            // RemoveWorldPointerSystem take it down.
            _worldPool.ReplaceWorldPointer(button, Vector2.zero, 500f * Vector2.one, 0.5f, true, false);
            _worldPool.worldPointerEntity.ReplaceTimer(2.5f);
            yield return new WaitForSeconds(0.6f);

            // btn could have been pressed by user in mean time
            if (!_worldPool.hasSelectedWorldNode)
            {
                _metaPool.AddSoundEffect(SoundEffectName.UIStrongConfirm);
                _worldPool.SetSelectedWorldNode(selectedLeveEntity.levelNode.instance.nodeId);
                var levelInfoController = UIScreenLoader.Load<LevelInfoPopupController>("Generated/UIScreens/LevelInfoPopup");
                levelInfoController.Init(GameSessionSourceEvent.Automatic);
            }
        }
    }
}
