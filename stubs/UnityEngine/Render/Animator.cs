// Stand-in for Unity's UnityEngine.Animator, AnimatorStateInfo, AnimatorControllerParameter and
// RuntimeAnimatorController. There are no controller graphs here: the animator keeps the parameters
// set on it (in the order first set) and takes the state last played or triggered as its current
// state (a trigger named X moves it to state X of the base layer; before any, both hashes are 0). Hashes are CRC-32, as Unity's.
using System;
using System.Collections.Generic;
using System.Linq;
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
			if (layerIndex != 0)
				throw new ArgumentOutOfRangeException(nameof(layerIndex), "animators here have only the base layer");
			return BaseLayer;
		}

		// stateName is "State" or "Layer.State".
		public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }

		public void Play(string stateName, int layer, float normalizedTime)
		{
			var dot = stateName.LastIndexOf('.');
			var shortName = dot < 0 ? stateName : stateName.Substring(dot + 1);
			var fullPath = dot < 0 ? GetLayerName(Math.Max(layer, 0)) + "." + stateName : stateName;
			_state = new AnimatorStateInfo(StringToHash(fullPath), StringToHash(shortName));
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			GetLayerName(layerIndex);
			return _state;
		}

		public void SetTrigger(string name)
		{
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
