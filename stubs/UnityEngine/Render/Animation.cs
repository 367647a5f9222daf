// Stand-in for Unity's legacy UnityEngine.Animation component, AnimationState and AnimationClip.
// No pose is sampled: a played state only runs for its clip's length (divided by its speed) on the
// frame loop's scaled time, so isPlaying turns false after it. Clips are not wired into the
// component here, so a state is made on first use of its name (Play(name) or the indexer).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		// Clips here are blank placeholders without keys, so they last no time.
		public float length { get { return 0f; } }
	}

	public class AnimationState
	{
		public AnimationState(string name) { this.name = name; }

		public string name { get; }
		public AnimationClip clip { get; internal set; }
		public float speed { get; set; } = 1f;
		public float length { get { return clip != null ? clip.length : 0f; } }
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> _states = new Dictionary<string, AnimationState>();
		AnimationState _playing;
		float _startTime;

		// The default clip, played by Play().
		public AnimationClip clip { get; set; }

		public AnimationState this[string name] { get { return State(name); } }

		public bool isPlaying
		{
			get
			{
				return _playing != null && isActiveAndEnabled
					&& (Time.time - _startTime) * Math.Abs(_playing.speed) < _playing.length;
			}
		}

		public bool Play() { return clip != null && Play(clip.name); }

		public bool Play(string animation)
		{
			if (!isActiveAndEnabled)
				return false;
			_playing = State(animation);
			_startTime = Time.time;
			return true;
		}

		// Sends the playing state back to its start.
		public void Rewind() { _startTime = Time.time; }

		AnimationState State(string name)
		{
			AnimationState state;
			if (!_states.TryGetValue(name, out state))
				_states[name] = state = new AnimationState(name);
			if (clip != null && clip.name == name)
				state.clip = clip;
			return state;
		}
	}
}
