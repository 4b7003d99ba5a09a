// Stand-in for the Unity engine (UnityEngine): AudioSource, AudioClip (playback timed by game time, nothing heard).
namespace UnityEngine
{
	public class AudioClip : Object
	{
		int mSamples;
		int mFrequency;

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			// Ignores channels and stream; Unity's AudioClip keeps the channel count.
			return new AudioClip { name = name, mSamples = lengthSamples, mFrequency = frequency };
		}

		public float length { get { return mFrequency > 0 ? (float)mSamples / mFrequency : 0f; } }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		bool mPlaying;
		float mStart;			// 再生位置 0 にあたる時刻

		// 再生位置（秒）
		public float time
		{
			get
			{
				if (!mPlaying) return 0f;
				float t = Mathf.Max(0f, (Time.time - mStart) * pitch);
				return (loop && clip != null && clip.length > 0f) ? t % clip.length : t;
			}
			set { mStart = Time.time - value / (pitch != 0f ? pitch : 1f); }
		}

		public bool isPlaying
		{
			get
			{
				if (!mPlaying) return false;
				return loop || (clip != null && (Time.time - mStart) * pitch < clip.length);
			}
		}

		public void Play()
		{
			mStart = Time.time;
			mPlaying = true;
		}
		public void PlayDelayed(float delay) { mPlaying = true; mStart = Time.time + delay; }
		public void Stop() { mPlaying = false; }
	}
}
