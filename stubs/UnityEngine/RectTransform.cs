// Stand-in for the Unity engine (UnityEngine): RectTransform (a Transform with a size).
namespace UnityEngine
{
	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;

		// アンカーを親の中心においた位置（ローカル位置の XY）
		public Vector2 anchoredPosition
		{
			get { return localPosition; }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}

		// 大きさ sizeDelta の、中心を原点においた矩形（アンカーは親の中心の一点）
		public Rect rect { get { return new Rect(-sizeDelta.x * 0.5f, -sizeDelta.y * 0.5f, sizeDelta.x, sizeDelta.y); } }
	}
}
