// Stand-in for Unity's UnityEngine.Animator, AnimatorStateInfo, AnimatorControllerParameter and
// RuntimeAnimatorController. There are no controller graphs here: the animator keeps the parameters
// set on it (in the order first set) and takes the state last played or triggered as its current
// state (a trigger named X moves it to state X of the base layer; before any, both hashes are 0). Hashes are CRC-32, as Unity's.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public class RuntimeAnimatorController : Object
	{
	}

	public class AnimatorControllerParameter
	{
		public string name { get; set; }
	}

	public struct AnimatorStateInfo
	{
		internal AnimatorStateInfo(int fullPathHash, int shortNameHash)
		{
			this.fullPathHash = fullPathHash;
			this.shortNameHash = shortNameHash;
		}

		public int fullPathHash { get; }
		public int shortNameHash { get; }
	}

	public class Animator : Behaviour
	{
		const string BaseLayer = "Base Layer";

		readonly Dictionary<string, object> _parameters = new Dictionary<string, object>();
		readonly List<string> _parameterOrder = new List<string>();
		AnimatorStateInfo _state;
		string[] _events;
		string _defaultState;
		[NonSerialized] string _pendingState;
		[NonSerialized] int _pendingFrame;
		[NonSerialized] bool _wasActive;

		static readonly List<Animator> _animators = new List<Animator>();

		static Animator() { EngineLoop.afterUpdate += RunEvents; }

		public Animator() { _animators.Add(this); }

		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		public bool applyRootMotion { get; set; }
		public float speed { get; set; } = 1f;
		public bool isInitialized { get { return isActiveAndEnabled; } }

		public AnimatorControllerParameter[] parameters
		{
			get { return _parameterOrder.Select(n => new AnimatorControllerParameter { name = n }).ToArray(); }
		}

		public string GetLayerName(int layerIndex)
		{
			// Only layer 0 exists here, so any other index throws, whereas in Unity each layer of
			// the controller has its own name.
			if (layerIndex != 0)
				throw new ArgumentOutOfRangeException(nameof(layerIndex), "animators here have only the base layer");
			return BaseLayer;
		}

		// stateName is "State" or "Layer.State".
		public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }

		/// <summary>
		/// normalizedTime is ignored here, whereas Unity starts the state at that point of its
		/// length.
		/// </summary>
		public void Play(string stateName, int layer, float normalizedTime)
		{
			var dot = stateName.LastIndexOf('.');
			var shortName = dot < 0 ? stateName : stateName.Substring(dot + 1);
			var fullPath = dot < 0 ? GetLayerName(Math.Max(layer, 0)) + "." + stateName : stateName;
			// The state info changes at once here, whereas Unity reports the new state only after
			// the animator's next update.
			_state = new AnimatorStateInfo(StringToHash(fullPath), StringToHash(shortName));
			_pendingState = shortName;
			_pendingFrame = Time.frameCount;
			_wasActive |= isActiveAndEnabled;
		}

		// Declares that entering the state sends the method; isDefault makes it the state entered on enabling.
		internal void AddEvent(string state, string method, bool isDefault)
		{
			_events = (_events ?? new string[0]).Append(state + ":" + method).ToArray();
			if (isDefault)
				_defaultState = state;
		}

		static void RunEvents()
		{
			_animators.RemoveAll(a => a._destroyed);
			foreach (var animator in _animators.Where(a => a._events != null).ToArray())
				animator.RunEvents(animator.isActiveAndEnabled);
		}

		void RunEvents(bool active)
		{
			if (active && !_wasActive && _defaultState != null)
				Play(_defaultState, 0);
			_wasActive = active;
			if (!active || _pendingState == null || _pendingFrame >= Time.frameCount)
				return;
			var prefix = _pendingState + ":";
			_pendingState = null;
			foreach (var method in _events.Where(e => e.StartsWith(prefix)).Select(e => e.Substring(prefix.Length)))
				SendEvent(method);
		}

		void SendEvent(string method)
		{
			var received = false;
			foreach (var behaviour in gameObject.GetComponents<MonoBehaviour>())
			{
				var target = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				if (target == null)
					continue;
				received = true;
				try { target.Invoke(behaviour, null); }
				catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			}
			if (!received)
				Debug.LogError("AnimationEvent '" + method + "' on '" + name + "' has no receiver");
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			GetLayerName(layerIndex);
			return _state;
		}

		public void SetTrigger(string name)
		{
			// The trigger stays set until ResetTrigger, whereas Unity clears it when a transition
			// consumes it and changes state only through the controller's transitions.
			Set(name, true);
			Play(name, 0);
		}

		public void ResetTrigger(string name) { Set(name, false); }
		public void SetBool(string name, bool value) { Set(name, value); }
		public void SetInteger(string name, int value) { Set(name, value); }

		void Set(string name, object value)
		{
			if (!_parameters.ContainsKey(name))
				_parameterOrder.Add(name);
			_parameters[name] = value;
		}

		public static int StringToHash(string name)
		{
			var crc = 0xFFFFFFFFu;
			foreach (var b in Encoding.UTF8.GetBytes(name))
			{
				crc ^= b;
				for (var k = 0; k < 8; k++)
					crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
			}
			return (int)~crc;
		}
	}
}
