/*
 * The frame loop of the Unity stand-in (not Unity API): what Unity's player does around the game's
 * scripts. The host (start/, tests) drives it:
 *
 *   EngineLoop.Setup(projectRoot, persistentDataPath)  where Assets/ is read from and where
 *       PlayerPrefs and Application.persistentDataPath live.
 *   SceneManager.RegisterBuilder(sceneName, build)     a scene is built by code: objects created
 *       while `build` runs belong to that scene; afterwards the null serialized fields of its objects
 *       are filled (FillBlankFields) and their behaviours get Awake/OnEnable.
 *   SceneManager.LoadScene(name) / LoadSceneAsync      as the game does; async loads finish on the
 *       next frame.
 *   EngineLoop.RunFrame()                              one frame: advance Time (timeScale /
 *       Application.targetFrameRate, 30 if unset), input, finished async loads, Start of new
 *       behaviours, Update, coroutines and due destroys (Destroy(obj, t)), afterUpdate, LateUpdate,
 *       WaitForEndOfFrame coroutines, end-of-frame destruction.
 *   EngineLoop.afterUpdate                             event raised once per frame after Update and
 *       coroutines, before LateUpdate (tweens, dispatchers subscribe to it).
 *   EngineLoop.PressKey(key)                           a key, down for one frame, then up on the
 *       next.
 *   EngineLoop.SetPointer(screenPos, down)             the mouse (button 0) and one touch (finger 0).
 *       Changes queue up: each frame applies them up to the first press or release, so a
 *       SetPointer(p, true) + SetPointer(p, false) pair gives a Down frame and then an Up frame.
 *       A press also sends OnMouseDown to the behaviours of the collider under the pointer.
 *   EngineLoop.FillBlankFields(root)                   gives every null serialized field (public or
 *       [SerializeField]) of the game's components under root a blank value, as the editor's
 *       wiring would: engine objects get a blank one (a Component on the nearest object below
 *       named after the field, else one of that type on the same object other than its Transform,
 *       else one on a new child so named; a GameObject field gets that object; an asset a blank
 *       instance), strings "", arrays of components or GameObjects the children of the object
 *       named after the field, other arrays and lists empty, [Serializable] classes a new
 *       instance; of an engine component, the sprite it shows (an Image's) is a blank one, as its
 *       art is missing, the RectTransform it works on (a ScrollRect's content) is found or made
 *       as for the game's fields, and a Toggle's group is the ToggleGroup on its parent. Prefabs
 *       get it on load.
 *   EngineLoop.SendApplicationPause(paused)            OnApplicationPause(bool) to all behaviours.
 *   EngineLoop.quitRequested                           set by Application.Quit (after
 *       OnApplicationQuit); the host stops then.
 *   EngineLoop.Reset()                                 destroys every object but prefab templates
 *       (assets) and clears scenes,
 *       builders, time, frame rate, input, random seed and loaded resources; PlayerPrefs are read
 *       again from the persistent folder (for tests).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class EngineLoop
	{
		const BindingFlags InstanceMembers = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		sealed class Lifecycle
		{
			public MethodInfo Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy, OnApplicationPause, OnApplicationQuit, OnMouseDown;
		}

		static readonly List<GameObject> _gameObjects = new List<GameObject>();
		static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> _coroutines = new List<Coroutine>();
		static readonly List<Object> _destroyAtEndOfFrame = new List<Object>();
		static readonly List<KeyValuePair<Object, float>> _timedDestroys = new List<KeyValuePair<Object, float>>();
		static readonly List<Behaviour> _pendingSync = new List<Behaviour>();
		static readonly Dictionary<Type, Lifecycle> _lifecycles = new Dictionary<Type, Lifecycle>();
		static readonly Dictionary<Type, FieldInfo[]> _serializedFields = new Dictionary<Type, FieldInfo[]>();
		static int _buildDepth;

		public static string projectRoot { get; private set; } = ".";
		public static string persistentDataPath { get; private set; } = ".";
		public static bool quitRequested { get; internal set; }

		public static event Action afterUpdate;

		public static void Setup(string projectRoot, string persistentDataPath)
		{
			EngineLoop.projectRoot = projectRoot;
			EngineLoop.persistentDataPath = persistentDataPath;
			System.IO.Directory.CreateDirectory(persistentDataPath);
			PlayerPrefs.Reload();
		}

		public static void RunFrame()
		{
			Time.Advance();
			Input.BeginFrame();
			if (Input.GetMouseButtonDown(0))
				SendMouseDown();
			SceneManager.FinishPendingLoads();
			foreach (var b in _behaviours.ToArray())
				if (!b._started && b._enableCalled && !b._destroyed)
				{
					b._started = true;
					Call(b, LifecycleOf(b).Start);
				}
			foreach (var b in _behaviours.ToArray())
				if (b._started && b._enableCalled && !b._destroyed)
					Call(b, LifecycleOf(b).Update);
			foreach (var c in _coroutines.ToArray())
				if (!c._done && Ready(c, false))
					Advance(c);
			foreach (var due in _timedDestroys.Where(d => d.Value <= Time.time).ToArray())
			{
				_timedDestroys.Remove(due);
				_destroyAtEndOfFrame.Add(due.Key);
			}
			afterUpdate?.Invoke();
			foreach (var b in _behaviours.ToArray())
				if (b._started && b._enableCalled && !b._destroyed)
					Call(b, LifecycleOf(b).LateUpdate);
			foreach (var c in _coroutines.ToArray())
				if (!c._done && Ready(c, true))
					Advance(c);
			for (var round = 0; _destroyAtEndOfFrame.Count > 0 && round < 100; round++)
			{
				var batch = _destroyAtEndOfFrame.ToArray();
				_destroyAtEndOfFrame.Clear();
				foreach (var obj in batch)
					DestroyNow(obj);
			}
			_gameObjects.RemoveAll(go => go._destroyed);
			_behaviours.RemoveAll(b => b._destroyed);
			_coroutines.RemoveAll(c => c._done);
		}

		public static void Reset()
		{
			// Loaded prefab templates are assets, which outlive scenes, so a bundle's cache keeps them.
			foreach (var go in _gameObjects.ToArray())
				if (go.transform.parent == null && !go._isPrefab)
					DestroyNow(go);
			_gameObjects.Clear();
			_behaviours.Clear();
			_coroutines.Clear();
			_destroyAtEndOfFrame.Clear();
			_timedDestroys.Clear();
			_pendingSync.Clear();
			_buildDepth = 0;
			quitRequested = false;
			SceneManager.Clear();
			Resources.Clear();
			Time.Clear();
			Input.Clear();
			Random.Reset();
			Application.targetFrameRate = -1;
			PlayerPrefs.Reload();
		}

		public static void PressKey(KeyCode key) { Input.Enqueue(key, true); Input.Enqueue(key, false); }

		public static void SetPointer(Vector2 screenPosition, bool down) { Input.EnqueuePointer(screenPosition, down); }

		public static void SendApplicationPause(bool paused)
		{
			foreach (var b in _behaviours.ToArray())
				if (!b._destroyed)
					Call(b, LifecycleOf(b).OnApplicationPause, paused);
		}

		internal static void SendApplicationQuit()
		{
			foreach (var b in _behaviours.ToArray())
				if (!b._destroyed)
					Call(b, LifecycleOf(b).OnApplicationQuit);
		}

		// OnMouseDown goes to the behaviours on the collider under the pointer, as seen by the main camera.
		static void SendMouseDown()
		{
			var camera = Camera.main;
			var picked = camera != null ? Physics.Pick(camera.ScreenPointToRay(Input.mousePosition)) : null;
			if (picked == null)
				return;
			foreach (var b in picked.GetComponents<MonoBehaviour>())
				if (b._enableCalled)
					Call(b, LifecycleOf(b).OnMouseDown);
		}

		// ---- lifecycle

		static Lifecycle LifecycleOf(MonoBehaviour b)
		{
			var type = b.GetType();
			Lifecycle life;
			if (!_lifecycles.TryGetValue(type, out life))
			{
				life = new Lifecycle
				{
					Awake = FindMethod(type, "Awake"),
					OnEnable = FindMethod(type, "OnEnable"),
					Start = FindMethod(type, "Start"),
					Update = FindMethod(type, "Update"),
					LateUpdate = FindMethod(type, "LateUpdate"),
					OnDisable = FindMethod(type, "OnDisable"),
					OnDestroy = FindMethod(type, "OnDestroy"),
					OnApplicationPause = FindMethod(type, "OnApplicationPause", typeof(bool)),
					OnApplicationQuit = FindMethod(type, "OnApplicationQuit"),
					OnMouseDown = FindMethod(type, "OnMouseDown"),
				};
				_lifecycles[type] = life;
			}
			return life;
		}

		// Unity calls the most derived method of that name, public or not.
		static MethodInfo FindMethod(Type type, string name, params Type[] parameters)
		{
			for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				var method = t.GetMethod(name, InstanceMembers | BindingFlags.DeclaredOnly, null, parameters, null);
				if (method != null)
					return method;
			}
			return null;
		}

		// As in Unity, an exception in a script is logged and the frame goes on.
		static void Call(MonoBehaviour b, MethodInfo method, params object[] args)
		{
			if (method == null)
				return;
			try
			{
				if (method.Invoke(b, args) is IEnumerator routine && !b._destroyed && b.gameObject.activeInHierarchy)
					b.StartCoroutine(routine);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
		}

		internal static void Register(GameObject go) { _gameObjects.Add(go); }

		internal static IEnumerable<GameObject> LiveGameObjects() { return _gameObjects.Where(go => !go._destroyed).ToArray(); }

		// The object and its descendants, depth first, parents before children.
		internal static List<GameObject> Subtree(GameObject root)
		{
			var result = new List<GameObject>();
			var stack = new Stack<Transform>();
			stack.Push(root.transform);
			while (stack.Count > 0)
			{
				var t = stack.Pop();
				result.Add(t.gameObject);
				for (var i = t._children.Count - 1; i >= 0; i--)
					stack.Push(t._children[i]);
			}
			return result;
		}

		internal static void Added(Behaviour b)
		{
			if (b is MonoBehaviour mono)
				_behaviours.Add(mono);
			Sync(b);
		}

		// Brings a behaviour's Awake/OnEnable/OnDisable state in line with its object's activation and
		// its enabled flag. While something is being built (scene, prefab, clone) it waits until the end.
		internal static void Sync(Behaviour b)
		{
			if (_buildDepth > 0)
			{
				_pendingSync.Add(b);
				return;
			}
			if (b._destroyed || b._gameObject == null)
				return;
			var mono = b as MonoBehaviour;
			if (!b._awoken && b._gameObject.activeInHierarchy)
			{
				b._awoken = true;
				if (mono != null)
					Call(mono, LifecycleOf(mono).Awake);
			}
			var active = !b._destroyed && b._gameObject.activeInHierarchy;
			var shouldBeEnabled = active && b._awoken && b.enabled;
			if (shouldBeEnabled && !b._enableCalled)
			{
				b._enableCalled = true;
				if (mono != null)
					Call(mono, LifecycleOf(mono).OnEnable);
			}
			else if (!shouldBeEnabled && b._enableCalled)
			{
				b._enableCalled = false;
				if (mono != null)
					Call(mono, LifecycleOf(mono).OnDisable);
			}
			if (!active && mono != null)
				mono.StopAllCoroutines();
		}

		internal static void SyncHierarchy(GameObject root)
		{
			foreach (var go in Subtree(root))
				foreach (var c in go._components.ToArray())
					if (c is Behaviour b)
						Sync(b);
		}

		internal static void BeginBuild() { _buildDepth++; }

		internal static void EndBuild()
		{
			if (--_buildDepth > 0)
				return;
			while (_pendingSync.Count > 0)
			{
				var batch = _pendingSync.Distinct().ToArray();
				_pendingSync.Clear();
				foreach (var b in batch)
					Sync(b);
			}
		}

		// ---- destruction

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			if (delay > 0f)
				_timedDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
			else if (!_destroyAtEndOfFrame.Contains(obj))
				_destroyAtEndOfFrame.Add(obj);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj._destroyed)
				return;
			if (obj is GameObject go)
			{
				var objects = Subtree(go);
				foreach (var g in objects)
					foreach (var c in g._components.ToArray())
						if (c is Behaviour b)
							Disable(b);
				foreach (var g in objects)
					foreach (var c in g._components.ToArray())
						if (c is MonoBehaviour mono && mono._awoken && !mono._destroyed)
							Call(mono, LifecycleOf(mono).OnDestroy);
				if (go.transform._parent != null)
					go.transform._parent._children.Remove(go.transform);
				foreach (var g in objects)
				{
					foreach (var c in g._components)
						c._destroyed = true;
					g._destroyed = true;
				}
			}
			else if (obj is Transform)
				Debug.LogError("Destroying the transform component is not allowed: destroy the GameObject instead.");
			else if (obj is Component component)
			{
				if (component is Behaviour b)
				{
					Disable(b);
					if (b is MonoBehaviour mono && mono._awoken)
						Call(mono, LifecycleOf(mono).OnDestroy);
				}
				component.gameObject?.RemoveComponent(component);
				component._destroyed = true;
			}
			else
				obj._destroyed = true;
		}

		static void Disable(Behaviour b)
		{
			if (b._enableCalled)
			{
				b._enableCalled = false;
				if (b is MonoBehaviour m)
					Call(m, LifecycleOf(m).OnDisable);
			}
			if (b is MonoBehaviour mono)
				mono.StopAllCoroutines();
		}

		// ---- coroutines

		internal static void StartCoroutine(Coroutine c)
		{
			_coroutines.Add(c);
			Advance(c);
		}

		static bool Ready(Coroutine c, bool endOfFrame)
		{
			if (c._owner._destroyed || !c._owner.gameObject.activeInHierarchy)
				return false;
			var wait = c._waitingOn;
			if (wait is WaitForEndOfFrame)
				return endOfFrame;
			if (endOfFrame || c._yieldFrame == Time.frameCount)
				return false;
			if (wait is WaitForSeconds)
				return Time.time >= c._resumeAt;
			if (wait is Coroutine other)
				return other._done;
			if (wait is AsyncOperation operation)
				return operation.isDone;
			return true;
		}

		// Runs the coroutine up to its next wait; a yielded IEnumerator runs nested at once.
		static void Advance(Coroutine c)
		{
			try
			{
				while (!c._done)
				{
					var top = c._stack.Peek();
					if (!top.MoveNext())
					{
						c._stack.Pop();
						if (c._stack.Count == 0)
							c.Stop();
						continue;
					}
					var current = top.Current;
					if (current is IEnumerator nested)
					{
						c._stack.Push(nested);
						continue;
					}
					c._waitingOn = current;
					c._yieldFrame = Time.frameCount;
					if (current is WaitForSeconds wait)
						c._resumeAt = Time.time + wait._seconds;
					return;
				}
			}
			catch (Exception e)
			{
				c.Stop();
				Debug.LogException(e);
			}
		}

		// ---- Instantiate

		internal static Object Clone(Object original, Transform parent, bool worldPositionStays, Action<Transform> place)
		{
			if (original == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			var sourceRoot = original as GameObject ?? (original as Component)?.gameObject;
			if (sourceRoot == null)
			{
				var copy = CreateInstance(original.GetType());
				CopyFields(original, copy, new Dictionary<Object, Object>(), 0);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			BeginBuild();
			try
			{
				var root = CloneObjects(sourceRoot, null, map);
				root.name = sourceRoot.name + "(Clone)";
				if (sourceRoot._isPrefab)
					root._activeSelf = true;
				foreach (var pair in map)
					if (pair.Key is Component)
						CopyFields(pair.Key, pair.Value, map, 0);
				if (parent != null)
					root.transform.SetParent(parent, worldPositionStays);
				place?.Invoke(root.transform);
			}
			finally
			{
				EndBuild();
			}
			return map[original];
		}

		static GameObject CloneObjects(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var clone = new GameObject(source.name) { layer = source.layer, tag = source.tag };
			clone._activeSelf = source._activeSelf;
			map[source] = clone;
			if (source.transform is RectTransform)
				clone.AddComponent<RectTransform>();
			map[source.transform] = clone.transform;
			if (parent != null)
			{
				clone.transform._parent = parent;
				parent._children.Add(clone.transform);
			}
			foreach (var c in source._components)
				if (!(c is Transform) && !c._destroyed)
				{
					var copy = (Component)CreateInstance(c.GetType());
					copy._gameObject = clone;
					clone._components.Add(copy);
					map[c] = copy;
					if (copy is Behaviour b)
						Added(b);
				}
			foreach (var child in source.transform._children)
				CloneObjects(child.gameObject, clone.transform, map);
			return clone;
		}

		static Object CreateInstance(Type type) { return (Object)Activator.CreateInstance(type, true); }

		// Fields Unity serializes: the game's public or [SerializeField] fields that are not readonly,
		// and the engine stand-ins' own state; not the object model's bookkeeping ([NonSerialized]).
		static FieldInfo[] SerializedFields(Type type)
		{
			FieldInfo[] fields;
			if (!_serializedFields.TryGetValue(type, out fields))
			{
				var list = new List<FieldInfo>();
				for (var t = type; t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
					foreach (var f in t.GetFields(InstanceMembers | BindingFlags.DeclaredOnly))
						if (!f.IsDefined(typeof(NonSerializedAttribute), false) && !typeof(Delegate).IsAssignableFrom(f.FieldType)
							&& (IsEngineType(t) || !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))))
							list.Add(f);
				fields = list.ToArray();
				_serializedFields[type] = fields;
			}
			return fields;
		}

		static bool IsEngineType(Type t) { return t.Assembly == typeof(Object).Assembly; }

		static bool IsSerializableClass(Type t)
		{
			return t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly
				&& !typeof(Delegate).IsAssignableFrom(t) && !typeof(Object).IsAssignableFrom(t);
		}

		static void CopyFields(object source, object target, Dictionary<Object, Object> map, int depth)
		{
			foreach (var f in SerializedFields(source.GetType()))
			{
				object value;
				if (CopyValue(f.GetValue(source), map, depth, IsEngineType(f.DeclaringType), out value))
					f.SetValue(target, value);
			}
		}

		// Copies a serialized value as Unity does: references into the cloned hierarchy point to the
		// clones, arrays, lists and [Serializable] classes (and the engine's own dictionaries) are
		// copied; other values are not serialized.
		static bool CopyValue(object value, Dictionary<Object, Object> map, int depth, bool engine, out object copy)
		{
			copy = value;
			if (value == null || value is ValueType || value is string)
				return true;
			if (value is Object o)
			{
				Object mapped;
				if (map.TryGetValue(o, out mapped))
					copy = mapped;
				return true;
			}
			if (depth > 7)
				return false;
			var valueType = value.GetType();
			if (value is Array array && array.Rank == 1)
			{
				var newArray = Array.CreateInstance(valueType.GetElementType(), array.Length);
				for (var i = 0; i < array.Length; i++)
				{
					object element;
					if (!CopyValue(array.GetValue(i), map, depth + 1, engine, out element))
						return false;
					newArray.SetValue(element, i);
				}
				copy = newArray;
				return true;
			}
			if (valueType.IsGenericType && valueType.GetGenericTypeDefinition() == typeof(List<>))
			{
				var newList = (IList)Activator.CreateInstance(valueType);
				foreach (var item in (IList)value)
				{
					object element;
					if (!CopyValue(item, map, depth + 1, engine, out element))
						return false;
					newList.Add(element);
				}
				copy = newList;
				return true;
			}
			if (engine && valueType.IsGenericType && valueType.GetGenericTypeDefinition() == typeof(Dictionary<,>))
			{
				var newDictionary = (IDictionary)Activator.CreateInstance(valueType);
				foreach (DictionaryEntry entry in (IDictionary)value)
				{
					object element;
					if (!CopyValue(entry.Value, map, depth + 1, engine, out element))
						return false;
					newDictionary[entry.Key] = element;
				}
				copy = newDictionary;
				return true;
			}
			if (IsSerializableClass(valueType))
			{
				copy = RuntimeHelpers.GetUninitializedObject(valueType);
				CopyFields(value, copy, map, depth + 1);
				return true;
			}
			return false;
		}

		// ---- blank serialized fields

		public static void FillBlankFields(GameObject root)
		{
			foreach (var go in Subtree(root))
				foreach (var c in go._components.ToArray())
					if (!IsEngineType(c.GetType()))
						FillFields(c, go, new List<Type> { c.GetType() }, 0);
					else
						FillEngineFields(c, go);
		}

		// An engine component's sprite (its missing art) and the RectTransform it works on; a Toggle
		// joins the ToggleGroup on its parent.
		static void FillEngineFields(Component c, GameObject go)
		{
			foreach (var f in SerializedFields(c.GetType()).Where(f => (f.FieldType == typeof(Sprite) || f.FieldType == typeof(RectTransform)) && f.GetValue(c) == null))
				f.SetValue(c, Blank(f.FieldType, f.Name.StartsWith("<") ? f.Name.Substring(1, f.Name.IndexOf('>') - 1) : f.Name, go, new List<Type> { c.GetType() }, 0));
			if (c is UI.Toggle toggle && toggle.group == null && go.transform.parent != null)
				toggle.group = go.transform.parent.GetComponent<UI.ToggleGroup>();
		}

		internal static void FillBlankFields(ScriptableObject asset) { FillFields(asset, null, new List<Type> { asset.GetType() }, 0); }

		// Fills the null fields, and those of [Serializable] class values already there (also in lists).
		static void FillFields(object target, GameObject owner, List<Type> chain, int depth)
		{
			foreach (var f in SerializedFields(target.GetType()))
			{
				if (IsEngineType(f.DeclaringType))
					continue;
				var value = f.GetValue(target);
				if (value == null)
				{
					if ((value = Blank(f.FieldType, f.Name, owner, chain, depth)) != null)
						f.SetValue(target, value);
				}
				else if (depth < 6 && IsSerializableClass(value.GetType()))
					FillFields(value, owner, chain, depth + 1);
				else if (depth < 6 && value is IList list && !(value is Object))
					foreach (var element in list)
						if (element != null && IsSerializableClass(element.GetType()))
							FillFields(element, owner, chain, depth + 1);
			}
		}

		// The nearest object named so below root (breadth first), or null.
		static GameObject Descendant(GameObject root, string name)
		{
			var level = root.transform._children.ToList();
			while (level.Count > 0)
			{
				var found = level.FirstOrDefault(t => t.name == name);
				if (found != null)
					return found.gameObject;
				level = level.SelectMany(t => t._children).ToList();
			}
			return null;
		}

		static object Blank(Type type, string name, GameObject owner, List<Type> chain, int depth)
		{
			if (type == typeof(string))
				return "";
			if (type.IsArray && type.GetArrayRank() == 1)
			{
				var element = type.GetElementType();
				var container = owner != null && (element == typeof(GameObject) || typeof(Component).IsAssignableFrom(element)) ? Descendant(owner, name) : null;
				var items = container == null ? new object[0] : container.transform._children
					.Select(t => element == typeof(GameObject) ? t.gameObject : (object)t.gameObject.GetComponent(element)).Where(i => i != null).ToArray();
				var array = Array.CreateInstance(element, items.Length);
				Array.Copy(items, array, items.Length);
				return array;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
				return Activator.CreateInstance(type);
			if (depth > 6 || type.IsAbstract || !IsEngineType(type) && chain.Any(type.IsAssignableFrom))
				return null;
			if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				if (owner == null)
					return null;
				var child = Descendant(owner, name);
				var own = child != null || typeof(Transform).IsAssignableFrom(type) ? null
					: owner._components.FirstOrDefault(c => type.IsInstanceOfType(c) && !chain.Contains(c.GetType()));
				if (own != null)
					return own;
				if (child == null)
				{
					child = new GameObject(name);
					child.transform.SetParent(owner.transform, false);
				}
				if (type == typeof(GameObject))
					return child;
				var component = child.GetComponent(type) ?? child.AddComponent(type);
				if (!IsEngineType(type))
					FillFields(component, child, chain.Append(type).ToList(), depth + 1);
				else
					FillEngineFields(component, child);
				return component;
			}
			if (typeof(Object).IsAssignableFrom(type))
			{
				if (type.GetConstructor(InstanceMembers, null, Type.EmptyTypes, null) == null)
					return null;
				var asset = CreateInstance(type);
				asset.name = name;
				if (!IsEngineType(type))
					FillFields(asset, null, chain.Append(type).ToList(), depth + 1);
				return asset;
			}
			if (IsSerializableClass(type) && type.GetConstructor(InstanceMembers, null, Type.EmptyTypes, null) != null)
			{
				var instance = Activator.CreateInstance(type, true);
				FillFields(instance, owner, chain, depth + 1);
				return instance;
			}
			return null;
		}
	}
}
