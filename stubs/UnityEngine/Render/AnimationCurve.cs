// Stand-in for Unity's UnityEngine.AnimationCurve and Keyframe: Evaluate interpolates between keys
// with cubic Hermite segments from the keys' tangents (linear keys have tangents equal to the slope;
// an infinite tangent holds the value), and clamps outside the first and last key.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Keyframe
	{
		public float time;
		public float value;
		public float inTangent;
		public float outTangent;
	}

	[Serializable]
	public class AnimationCurve
	{
		public AnimationCurve() { keys = new Keyframe[0]; }

		public Keyframe[] keys { get; set; }

		public float Evaluate(float time)
		{
			if (keys == null || keys.Length == 0)
				return 0f;
			var first = keys[0];
			var last = keys[keys.Length - 1];
			if (time <= first.time)
				return first.value;
			if (time >= last.time)
				return last.value;
			var i = 1;
			while (keys[i].time < time)
				i++;
			var a = keys[i - 1];
			var b = keys[i];
			var dt = b.time - a.time;
			if (dt <= 0f || float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent))
				return a.value;
			var t = (time - a.time) / dt;
			var t2 = t * t;
			var t3 = t2 * t;
			return (2f * t3 - 3f * t2 + 1f) * a.value
				+ (t3 - 2f * t2 + t) * a.outTangent * dt
				+ (-2f * t3 + 3f * t2) * b.value
				+ (t3 - t2) * b.inTangent * dt;
		}
	}
}
