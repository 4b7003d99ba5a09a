// Stand-in for the Unity engine (UnityEngine): RectTransform (a Transform with a size, anchors and pivot).
namespace UnityEngine
{
	public class RectTransform : Transform
	{
		public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
		public Vector2 pivot = new Vector2(0.5f, 0.5f);
		public Vector2 sizeDelta = new Vector2(100f, 100f);

		// アンカーを親の中心においた位置（ローカル位置の XY）
		public Vector2 anchoredPosition
		{
			get { return localPosition; }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}

		// 親の矩形にアンカーの幅を掛けて sizeDelta を足した大きさ
		public Rect rect
		{
			get
			{
				Vector2 size = sizeDelta;
				RectTransform p = parent as RectTransform;
				if (p != null)
				{
					Rect pr = p.rect;
					size += Vector2.Scale(anchorMax - anchorMin, new Vector2(pr.width, pr.height));
				}
				return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
			}
		}
	}
}
