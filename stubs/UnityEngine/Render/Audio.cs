// Stand-in for Unity's UnityEngine.AudioClip and AudioSource. Nothing is heard: a source "plays"
// its clip (or its one-shots) for the clip's length on the frame loop's unscaled time, as audio
// ignores Time.timeScale, so isPlaying turns false after it.
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		// Clips here are blank placeholders without samples, so they last no time.
		public float length { get { return 0f; } }
	}

	public class AudioSource : Behaviour
	{
		float _clipEnd;
		float _oneShotsEnd;

		public AudioClip clip { get; set; }
		public bool mute { get; set; }
		public float volume { get; set; } = 1f;

		public bool isPlaying
		{
			get { return isActiveAndEnabled && Time.unscaledTime < Math.Max(_clipEnd, _oneShotsEnd); }
		}

		public void Play()
		{
			if (clip != null)
				_clipEnd = Time.unscaledTime + clip.length;
		}

		public void PlayOneShot(AudioClip clip)
		{
			if (clip != null)
				_oneShotsEnd = Math.Max(_oneShotsEnd, Time.unscaledTime + clip.length);
		}

		public void Stop()
		{
			_clipEnd = 0f;
			_oneShotsEnd = 0f;
		}
	}
}
