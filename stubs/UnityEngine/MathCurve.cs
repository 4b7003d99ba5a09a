// Stand-in for the Unity engine (UnityEngine): AnimationCurve, Keyframe (linear between keys).
namespace UnityEngine
{
	public struct Keyframe
	{
		public float time;
		public float value;

		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	public class AnimationCurve
	{
		public Keyframe[] keys;

		public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }

		public float Evaluate(float t)
		{
			if (keys.Length == 0) return 0f;
			if (t <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
			{
				if (t <= keys[i].time)
				{
					Keyframe a = keys[i - 1], b = keys[i];
					// Straight lines between keys; Unity follows key tangents, so in-between
					// values differ.
					return b.time > a.time ? Mathf.Lerp(a.value, b.value, (t - a.time) / (b.time - a.time)) : b.value;
				}
			}
			return keys[keys.Length - 1].value;
		}
	}
}
