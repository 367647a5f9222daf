/*
 * HUD for a level's collect objectives. Init makes one panel per collectable type in the core
 * pool's collect objective: boss types get a boss panel with a health bar, and the others a
 * counter panel. Panels are clones of prefab templates. Group observers then update max amounts
 * when the objective changes, count a collection when a collectable piece's view controller is
 * destroyed, and set boss health as a fraction. OnDisable destroys the GroupObserverBehaviour
 * components on this object and every panel created.
 */
using System.Collections.Generic;
using System.Linq;
using Entitas;
using UnityEngine;
using Entitas.Unity;

public class ObjectiveHUDController : MonoBehaviour
{
	public CollectablePanel collectablePanelPrefab;
    public BossCollectablePanel bossCollectablePanelPrefab;
    
    private Dictionary<CollectableType, CollectablePanel> _collectablePanels;
	private Dictionary<CollectableType, BossCollectablePanel> _bossCollectablePanels;
	
    private Entitas.Pool _corePool;
    
	public void Init ()
	{
		_corePool = Pools.core;
		// The templates are active only during Init and are switched off again at its end, so they
		// never show themselves.
		collectablePanelPrefab.gameObject.SetActive (true);
	    bossCollectablePanelPrefab.gameObject.SetActive(true);

        // Without a collect objective both dictionaries stay null, so the getters return null and
        // OnDisable has no panels to remove.
        if(_corePool.hasCollectCollectables)
		{
			_collectablePanels = new Dictionary<CollectableType, CollectablePanel>();
		    _bossCollectablePanels = new Dictionary<CollectableType, BossCollectablePanel>();
            var collectables = _corePool.collectCollectables;
	        foreach (var entry in collectables.collect)
	        {
	            if (entry.Key.IsBoss())
	            {
                    _bossCollectablePanels.Add(entry.Key, CreateBossCollectablePanel(entry.Key));
	                continue;
                }

                _collectablePanels.Add(entry.Key, CreateCollectablePanel(entry.Key, entry.Value));
	        }


			// Observers are added only for the kinds of panel that exist.
			if (_collectablePanels.Count > 0)
			{
				_corePool.GetGroup(Entitas.Matcher.AllOf(CoreMatcher.CollectCollectables)).AddObserver(this, GroupEventType.OnEntityAdded).OnChange += UpdatePanels;
				// Fires when a collectable piece gets the Destroy flag while it still has a view
				// controller.
				_corePool.GetGroup(Entitas.Matcher.AllOf(CoreMatcher.Collectable, CoreMatcher.PieceViewController, CoreMatcher.Destroy))
						.AddObserver(this, GroupEventType.OnEntityAdded)
						.OnChange += OnCollected;
            }

		    if (_bossCollectablePanels.Count > 0)
		    {
		        _corePool.GetGroup(Entitas.Matcher.AllOf(CoreMatcher.Boss, CoreMatcher.Health)).AddObserver(this, GroupEventType.OnEntityAdded)
		            .OnChange += OnBossChange;
            }
		}
			
		collectablePanelPrefab.gameObject.SetActive (false);
	    bossCollectablePanelPrefab.gameObject.SetActive(false);
	}

    private void OnDisable()
	{
		var observers = GetComponents<GroupObserverBehaviour>();
		foreach (var observer in observers)
		{
			Destroy(observer);
		}

		if(_collectablePanels != null)
		{
			foreach (CollectablePanel panel in _collectablePanels.Values)
			{
				if (panel.gameObject != null)
				{
					Destroy (panel.gameObject);
				}
            }

			_collectablePanels = null;
		}

	    if (_bossCollectablePanels != null)
	    {
	        foreach (BossCollectablePanel bossPanel in _bossCollectablePanels.Values)
	        {
	            // Unity's bool check skips panels whose objects are already destroyed.
	            if (bossPanel && bossPanel.gameObject != null)
	            {
	                Destroy(bossPanel.gameObject);
	            }
	        }

	        _bossCollectablePanels = null;
	    }
    }
    
    public Dictionary<CollectableType, CollectablePanel> GetCollectablePanels()
    {
        return _collectablePanels;
    }

    public Dictionary<CollectableType, BossCollectablePanel> GetBossCollectablePanels()
    {
        return _bossCollectablePanels;
    }
    
	void UpdatePanels(Entity entity)
	{
		CollectCollectablesComponent collectables = entity.collectCollectables;
		// Only types that already have a panel get a new max. Types that are new in the objective
		// get no panel.
		foreach (CollectableType type in collectables.collect.Keys)
		{
			if(_collectablePanels.ContainsKey(type))
			{
                _collectablePanels[type].UpdateMaxAmount(collectables.collect[type]);
			}
		}
	}
	
	void OnCollected(Entity entity)
	{
		CollectableType collectable = entity.collectable.type;

		// The panel counts the piece only when its view controller reports destruction, not when
		// the Destroy flag is added.
		entity.pieceViewController.viewController.onControllerDestroyed += controller => {
			if (_collectablePanels.ContainsKey (collectable)) {
				CollectablePanel panel = _collectablePanels[collectable];
				if (panel != null) {
					panel.Collect (); 
				}
			}
		};
	}

    void OnBossChange(Entity entity)
    {
        // 30 of 120 health gives 0.25. The float casts keep this from being integer division.
        var percentage = (float)entity.health.value / (float)entity.initialHealth.value;
        // Single expects exactly one boss panel and throws if there are more.
        _bossCollectablePanels.Values.Single().SetHealthBarValue(percentage);
    }

	CollectablePanel CreateCollectablePanel(CollectableType collectable, int toCollect)
	{
        CollectablePanel p = collectablePanelPrefab.CloneInHierarchy();
        
        p.Setup(collectable.GetAsset(), toCollect);
        p.gameObject.SetActive(true);
        
        return p;
    }

    private BossCollectablePanel CreateBossCollectablePanel(CollectableType collectable)
    {
        var p = bossCollectablePanelPrefab.CloneInHierarchy();
        
        p.Setup(collectable.GetAsset());
        p.gameObject.SetActive(true);

        return p;
    }
}
