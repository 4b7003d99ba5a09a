// Stand-in for the Unity engine (UnityEngine): Random.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random mRandom = new System.Random();

		// 0～1
		public static float value { get { return (float)mRandom.NextDouble(); } }

		// max を含まない
		public static int Range(int min, int max) { return mRandom.Next(min, max); }
		public static float Range(float min, float max) { return min + (max - min) * value; }
	}
}
