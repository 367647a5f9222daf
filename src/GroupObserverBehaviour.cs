/*
 * Passes an Entitas group's add and remove events to a C# event on a MonoBehaviour, so listeners
 * receive only the changed entity. The extension method attaches a new observer to a component's
 * GameObject and subscribes it by event type. Removing the observer unsubscribes and destroys it,
 * and destroying the GameObject also unsubscribes it.
 */
using Entitas;
using UnityEngine;

public class GroupObserverBehaviour : MonoBehaviour
{	
	public delegate void GroupObserverChanged(Entity entity);
	public event GroupObserverChanged OnChange;
	
	Group _group;

	public void Init(Group group, GroupEventType eventType)
	{
		_group = group;
		switch (eventType)
		{
			case GroupEventType.OnEntityAdded:
				_group.OnEntityAdded += InvokeOnChanged;
				break;
			case GroupEventType.OnEntityRemoved:
				_group.OnEntityRemoved += InvokeOnChanged;
				break;
			case GroupEventType.OnEntityAddedOrRemoved:
				_group.OnEntityAdded += InvokeOnChanged;
				_group.OnEntityRemoved += InvokeOnChanged;
				break;
			// Any other event type leaves the observer attached but not subscribed.
			default:
				break;
		}
	}

	void InvokeOnChanged(Group group, Entity entity, int index, IComponent component)
	{
		if (OnChange != null)
			OnChange(entity);
	}

	void OnDestroy()
	{
		RemoveAllListeners();
	}

	public void RemoveAllListeners()
	{
		// Clearing the event drops every outside listener. Both handlers are unsubscribed even if
		// only one was attached, because removing a delegate that isn't attached does nothing.
		OnChange = null;
		if (_group != null) {
			_group.OnEntityAdded -= InvokeOnChanged;
			_group.OnEntityRemoved -= InvokeOnChanged;
		}
	}
}

public static class GroupObserverBehaviourExtensions
{	
	public static GroupObserverBehaviour AddObserver(this Group group, Component component, GroupEventType eventType = GroupEventType.OnEntityAdded)
	{
		GroupObserverBehaviour entityListener = component.gameObject.AddComponent<GroupObserverBehaviour>();
		entityListener.Init(group, eventType);
		return entityListener;
	}

	public static void RemoveObserver(this Group group, Component component)
	{
		// GetComponent returns the first observer on the GameObject, so when several are attached
		// only one is removed.
		GroupObserverBehaviour entityListener = component.gameObject.GetComponent<GroupObserverBehaviour>();
		entityListener.RemoveAllListeners();
		GameObject.Destroy(entityListener);
	}
}
