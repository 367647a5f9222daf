// Stand-in for Unity's UnityEngine.GameObject: components, activation (which drives the behaviours'
// lifecycle through EngineLoop), tag, layer, Find and the GetComponent family.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	/// <summary>
	/// AddComponent with a type that cannot be created, such as an abstract class, throws from
	/// Activator in this stub, while Unity logs an error and returns null.
	/// </summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> _components = new List<Component>();
		internal bool _activeSelf = true;
		internal int _sceneHandle;
		internal bool _isPrefab;
		Transform _transform;

		/// <summary>
		/// Any int is kept here, while Unity accepts only layers 0 to 31 and logs an error
		/// otherwise.
		/// </summary>
		public int layer;
		/// <summary>
		/// Any string is stored here, while Unity throws when this is set to a tag that is not
		/// defined.
		/// </summary>
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			_transform = new Transform();
			Attach(_transform);
			_sceneHandle = SceneManager.SceneForNewObject();
			EngineLoop.Register(this);
		}

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return _activeSelf; } }
		public bool activeInHierarchy { get { return _activeSelf && !_destroyed && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy); } }

		public bool CompareTag(string tag) { return this.tag == tag; }

		public void SetActive(bool value)
		{
			if (_activeSelf == value)
				return;
			_activeSelf = value;
			EngineLoop.SyncHierarchy(this);
		}

		void Attach(Component component)
		{
			component._gameObject = this;
			_components.Add(component);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(require.m_Type0) == null)
					AddComponent(require.m_Type0);
			if (componentType == typeof(RectTransform))
				return GetComponent<RectTransform>() ?? ReplaceTransform();
			var component = (Component)Activator.CreateInstance(componentType, true);
			Attach(component);
			if (component is Behaviour behaviour)
				EngineLoop.Added(behaviour);
			return component;
		}

		// Unity swaps the Transform for a RectTransform when a UI component needs one.
		RectTransform ReplaceTransform()
		{
			var old = _transform;
			var rect = new RectTransform();
			rect._gameObject = this;
			rect.TakeOver(old);
			_components[_components.IndexOf(old)] = rect;
			_transform = rect;
			old._destroyed = true;
			return rect;
		}

		internal void RemoveComponent(Component component) { _components.Remove(component); }

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type) { return _components.FirstOrDefault(type.IsInstanceOfType); }

		public T[] GetComponents<T>() { return _components.OfType<T>().ToArray(); }

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

		public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)ComponentsInChildren(typeof(T), includeInactive).FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive) { return ComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }

		IEnumerable<Component> ComponentsInChildren(Type type, bool includeInactive)
		{
			foreach (var go in EngineLoop.Subtree(this))
				if (includeInactive || go.activeInHierarchy)
					foreach (var c in go._components.Where(type.IsInstanceOfType).ToArray())
						yield return c;
		}

		public T GetComponentInParent<T>() { return GetComponentsInParent<T>().FirstOrDefault(); }

		public T[] GetComponentsInParent<T>()
		{
			var found = new List<T>();
			for (var t = _transform; t != null; t = t.parent)
				if (t.gameObject.activeInHierarchy)
					found.AddRange(t.gameObject._components.OfType<T>());
			return found.ToArray();
		}

		// Finds an active object by name, or by path ("a/b", "/root/child") from a root.
		public static GameObject Find(string name)
		{
			if (name.Contains('/'))
			{
				var path = name.TrimStart('/');
				var slash = path.IndexOf('/');
				var first = slash < 0 ? path : path.Substring(0, slash);
				foreach (var go in EngineLoop.LiveGameObjects())
				{
					if (go.name != first || (name.StartsWith("/") && go.transform.parent != null))
						continue;
					var found = slash < 0 ? go.transform : go.transform.Find(path.Substring(slash + 1));
					if (found != null && found.gameObject.activeInHierarchy)
						return found.gameObject;
				}
				return null;
			}
			return EngineLoop.LiveGameObjects().FirstOrDefault(go => go.name == name && go.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that is not defined gives null in this stub, unlike Unity, which throws a
			// UnityException.
			return EngineLoop.LiveGameObjects().FirstOrDefault(go => go.tag == tag && go.activeInHierarchy);
		}
	}
}
