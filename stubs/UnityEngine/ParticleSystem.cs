// Stand-in for the Unity engine (UnityEngine): ParticleSystem (emission timed by game time, nothing drawn).
using System.Collections.Generic;

namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public float duration = 5f;
		public bool loop = true;
		public bool playOnAwake = true;
		public float emissionRate = 10f;
		public bool enableEmission = true;
		public float startLifetime = 5f;
		public float startSpeed = 5f;
		public float startSize = 1f;
		public float startRotation;
		public float startDelay;
		public Color startColor = Color.white;
		public float playbackSpeed = 1f;
		public float gravityModifier;
		public int maxParticles = 1000;
		bool mPlayed;			// Play されたか（playOnAwake なら生成時から）
		bool mStopped;
		bool mPaused;
		float mStart = Time.time;	// 再生開始の時刻
		float mPausedAt;		// 一時停止した経過時間
		float mStopAt;			// 放出をやめた経過時間
		float mClearAt;			// Clear した経過時間（それ以前の粒は消えた）
		List<Vector2> mBursts = new List<Vector2>();	// Emit: x=経過時間, y=個数

		bool Started { get { return (mPlayed || playOnAwake) && !mStopped; } }
		float Elapsed { get { return mPaused ? mPausedAt : (Time.time - mStart) * playbackSpeed - startDelay; } }

		public float time { get { float e = Mathf.Max(0f, Elapsed); return loop ? e % duration : Mathf.Min(e, duration); } }

		public bool isPaused { get { return mPaused; } }
		public bool isStopped { get { return !isPlaying && !mPaused; } }
		public bool isPlaying { get { return Started && !mPaused && (loop || Elapsed < duration + startLifetime); } }

		// 生きている粒の数
		public int particleCount
		{
			get
			{
				float e = Elapsed;
				float lo = Mathf.Max(Mathf.Max(0f, e - startLifetime), mClearAt);
				int n = 0;
				if (mPlayed || playOnAwake)
				{
					float end = mStopped ? mStopAt : float.PositiveInfinity;
					if (!loop) end = Mathf.Min(end, duration);
					float hi = Mathf.Min(e, end);
					if (enableEmission && emissionRate > 0f && hi >= lo) n += Mathf.FloorToInt((hi - lo) * emissionRate) + 1;
				}
				foreach (Vector2 b in mBursts)
				{
					if (b.x >= lo && b.x <= e) n += (int)b.y;
				}
				return Mathf.Min(n, maxParticles);
			}
		}

		public bool IsAlive() { return isPlaying || particleCount > 0; }
		public bool IsAlive(bool withChildren) { return IsAlive(); }

		public void Play() { Play(true); }
		public void Play(bool withChildren)
		{
			if (mPaused) mStart = Time.time - (mPausedAt + startDelay) / playbackSpeed;
			else if (!isPlaying) { mStart = Time.time; mBursts.Clear(); mClearAt = 0f; }
			mPlayed = true;
			mStopped = false;
			mPaused = false;
			if (withChildren) foreach (ParticleSystem p in Children()) p.Play(false);
		}

		public void Stop() { Stop(true); }
		public void Stop(bool withChildren)
		{
			if (Started) { mStopAt = Elapsed; mStopped = true; }
			mPaused = false;
			if (withChildren) foreach (ParticleSystem p in Children()) p.Stop(false);
		}

		public void Pause() { Pause(true); }
		public void Pause(bool withChildren)
		{
			if (isPlaying) { mPausedAt = Elapsed; mPaused = true; }
			if (withChildren) foreach (ParticleSystem p in Children()) p.Pause(false);
		}

		public void Clear() { Clear(true); }
		public void Clear(bool withChildren)
		{
			mClearAt = Elapsed;
			mBursts.Clear();
			if (withChildren) foreach (ParticleSystem p in Children()) p.Clear(false);
		}

		public void Emit(int count) { mBursts.Add(new Vector2(Elapsed, count)); }

		IEnumerable<ParticleSystem> Children()
		{
			foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>())
			{
				if (p != this) yield return p;
			}
		}
	}
}
