// Stand-in for the Unity engine (UnityEngine): Camera (projection computed from its transform, nothing drawn).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize;
		public float fieldOfView = 60f;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);

		/// <summary>
		/// If no enabled camera is tagged MainCamera, this falls back to the first enabled camera,
		/// while Unity returns null.
		/// </summary>
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (Camera c in allCameras)
				{
					if (c.CompareTag("MainCamera")) return c;
					if (first == null) first = c;
				}
				return first;
			}
		}

		// 描画中のカメラは無いので main
		public static Camera current { get { return main; } }

		public static Camera[] allCameras
		{
			get
			{
				List<Camera> list = new List<Camera>();
				foreach (Camera c in Object.FindObjectsOfType<Camera>())
				{
					if (c.enabled && c.gameObject.activeInHierarchy) list.Add(c);
				}
				return list.ToArray();
			}
		}

		public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }
		public float pixelWidth { get { return pixelRect.width; } }
		public float pixelHeight { get { return pixelRect.height; } }
		public float aspect { get { return pixelHeight > 0f ? pixelWidth / pixelHeight : 1f; } }

		public Matrix4x4 worldToCameraMatrix
		{
			get { return Matrix4x4.Scale(new Vector3(1f, 1f, -1f)) * Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one).inverse; }
		}

		//==================== 座標変換
		// 距離 d の面で見える高さの半分
		float HalfHeight(float d) { return orthographic ? orthographicSize : (float)System.Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * d; }

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 c = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float h = HalfHeight(c.z);
			if (h == 0f) return new Vector3(0.5f, 0.5f, c.z);
			return new Vector3(c.x / (h * aspect) * 0.5f + 0.5f, c.y / h * 0.5f + 0.5f, c.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			float h = HalfHeight(v.z);
			Vector3 c = new Vector3((v.x - 0.5f) * 2f * h * aspect, (v.y - 0.5f) * 2f * h, v.z);
			return transform.position + transform.rotation * c;
		}

		public Vector3 WorldToScreenPoint(Vector3 p) { return ViewportToScreenPoint(WorldToViewportPoint(p)); }
		public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(ScreenToViewportPoint(s)); }

		public Vector3 ViewportToScreenPoint(Vector3 v)
		{
			Rect r = pixelRect;
			return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z);
		}

		public Vector3 ScreenToViewportPoint(Vector3 s)
		{
			Rect r = pixelRect;
			return new Vector3(r.width != 0f ? (s.x - r.x) / r.width : 0f, r.height != 0f ? (s.y - r.y) / r.height : 0f, s.z);
		}
	}
}
