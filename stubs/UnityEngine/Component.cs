// Stand-in for Unity's UnityEngine.Component and Behaviour: a component belongs to one GameObject and
// forwards name, transform and the GetComponent family to it; Behaviour.enabled drives
// OnEnable/OnDisable through EngineLoop.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Component forwards its name, transform and component lookups to its GameObject; Behaviour
	/// reports isActiveAndEnabled from whether OnEnable has run, and changes to enabled go through
	/// EngineLoop.Sync.
	/// </summary>
	public class Component : Object
	{
		internal GameObject _gameObject;

		public GameObject gameObject { get { return _gameObject; } }
		public Transform transform { get { return _gameObject.transform; } }

		internal override string GetName() { return _gameObject != null ? _gameObject.name : base.GetName(); }
		internal override void SetName(string value) { if (_gameObject != null) _gameObject.name = value; else base.SetName(value); }

		public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return _gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return _gameObject.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return _gameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>() { return _gameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return _gameObject.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return _gameObject.GetComponentInParent<T>(); }
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		[NonSerialized] internal bool _awoken;
		[NonSerialized] internal bool _enableCalled;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value)
					return;
				_enabled = value;
				EngineLoop.Sync(this);
			}
		}

		public bool isActiveAndEnabled { get { return _enableCalled; } }
	}
}
