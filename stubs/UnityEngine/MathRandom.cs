// Stand-in for the Unity engine (UnityEngine): Random.
namespace UnityEngine
{
	public static class Random
	{
		static int mSeed = System.Environment.TickCount;
		static System.Random mRandom = new System.Random(mSeed);

		public static int seed
		{
			get { return mSeed; }
			set { mSeed = value; mRandom = new System.Random(value); }
		}

		// 0～1（両端を含む）
		public static float value { get { return (float)(mRandom.Next(0, 16777217) / 16777216.0); } }

		// max を含まない
		public static int Range(int min, int max) { return max <= min ? min : mRandom.Next(min, max); }

		// max を含む
		public static float Range(float min, float max) { return min + (max - min) * value; }
	}
}
