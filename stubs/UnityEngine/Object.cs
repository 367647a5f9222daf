// Stand-in for Unity's UnityEngine.Object: name, instance id, Unity's null-equality of destroyed
// objects, Destroy/DestroyImmediate, Instantiate (clones a GameObject hierarchy), DontDestroyOnLoad
// and FindObjectOfType(s).
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Object
	{
		static int _nextInstanceId;

		internal readonly int _instanceId = ++_nextInstanceId;
		internal bool _destroyed;
		string _name;

		public string name
		{
			get { return GetName(); }
			set { SetName(value); }
		}

		internal virtual string GetName() { return _name; }
		internal virtual void SetName(string value) { _name = value; }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		// A destroyed object compares equal to null, as in Unity.
		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o._destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			var aNull = IsNull(a);
			var bNull = IsNull(b);
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public override bool Equals(object other) { return other is Object o ? this == o : other == null && _destroyed; }

		public override int GetHashCode() { return _instanceId; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if (!IsNull(obj))
				EngineLoop.ScheduleDestroy(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (!IsNull(obj))
				EngineLoop.DestroyNow(obj);
		}

		/// <summary>
		/// Given a child object, this moves its whole root hierarchy, while Unity logs that it only
		/// works on root GameObjects and leaves the object in its scene.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			var go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null)
				SceneManager.MoveToDontDestroyOnLoad(go.transform.root.gameObject);
		}

		public static T Instantiate<T>(T original) where T : Object { return Instantiate(original, null, false); }

		public static T Instantiate<T>(T original, Transform parent) where T : Object { return Instantiate(original, parent, false); }

		public static T Instantiate<T>(T original, Transform parent, bool instantiateInWorldSpace) where T : Object
		{
			return (T)EngineLoop.Clone(original, parent, instantiateInWorldSpace, null);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)EngineLoop.Clone(original, null, false, tr => { tr.position = position; tr.rotation = rotation; });
		}

		public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

		// Active GameObjects and the components on them, in creation order.
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			var found = new List<T>();
			foreach (var go in EngineLoop.LiveGameObjects())
				if (go.activeInHierarchy)
				{
					if (go is T g)
						found.Add(g);
					found.AddRange(go._components.OfType<T>().Where(c => !c._destroyed));
				}
			return found.ToArray();
		}
	}
}
