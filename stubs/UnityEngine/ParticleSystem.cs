// Stand-in for the Unity engine (UnityEngine): ParticleSystem (emission timed by game time, nothing drawn).
using System.Collections.Generic;

namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public bool loop;		// どれも繰り返す：Stop まで放出し続ける
		public float emissionRate = 10f;
		public float startLifetime = 5f;
		public float startSize = 1f;
		public float startDelay;
		public Color startColor = Color.white;
		bool mStopped;			// 生成時から放出している
		float mStart = Time.time;	// 再生開始の時刻
		float mStopAt;			// 放出をやめた経過時間
		float mClearAt;			// Clear した経過時間（それ以前の粒は消えた）

		float Elapsed { get { return Time.time - mStart - startDelay; } }

		public bool isPlaying { get { return !mStopped; } }

		// 生きている粒の数
		public int particleCount
		{
			get
			{
				float e = Elapsed;
				float lo = Mathf.Max(Mathf.Max(0f, e - startLifetime), mClearAt);
				float hi = mStopped ? Mathf.Min(e, mStopAt) : e;
				// The count comes from time alone: one particle at the window start, plus one for
				// every 1/emissionRate seconds. At rate 10 and 2 s elapsed this gives 21, with no
				// upper cap. Unity counts the particles actually alive, limited by maxParticles.
				return emissionRate > 0f && hi >= lo ? Mathf.FloorToInt((hi - lo) * emissionRate) + 1 : 0;
			}
		}

		public void Play() { Play(true); }
		public void Play(bool withChildren)
		{
			if (mStopped) { mStart = Time.time; mClearAt = 0f; }
			mStopped = false;
			if (withChildren) foreach (ParticleSystem p in Children()) p.Play(false);
		}

		public void Stop() { Stop(true); }
		public void Stop(bool withChildren)
		{
			if (!mStopped) { mStopAt = Elapsed; mStopped = true; }
			if (withChildren) foreach (ParticleSystem p in Children()) p.Stop(false);
		}

		public void Clear()
		{
			mClearAt = Elapsed;
			foreach (ParticleSystem p in Children()) p.mClearAt = p.Elapsed;
		}

		IEnumerable<ParticleSystem> Children()
		{
			foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>())
			{
				if (p != this) yield return p;
			}
		}
	}
}
