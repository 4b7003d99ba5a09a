// Stand-in for the Unity engine (UnityEngine): renderers, materials, sprites, text meshes (data only, nothing drawn).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Shader shader;
		public int renderQueue = 2000;
		Dictionary<string, object> mProps = new Dictionary<string, object>();

		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			shader = source.shader;
			renderQueue = source.renderQueue;
			name = source.name;
			mProps = new Dictionary<string, object>(source.mProps);
		}

		T Get<T>(string key, T def) { object v; return mProps.TryGetValue(key, out v) ? (T)v : def; }

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public void SetColor(string key, Color c) { mProps[key] = c; }
		public Color GetColor(string key) { return Get(key, Color.white); }
		public void SetFloat(string key, float f) { mProps[key] = f; }
		public float GetFloat(string key) { return Get(key, 0f); }
		public void SetTexture(string key, Texture t) { mProps[key] = t; }
		public Texture GetTexture(string key) { return Get<Texture>(key, null); }
		public void SetVector(string key, Vector4 v) { mProps[key] = v; }
		public Vector4 GetVector(string key) { return Get(key, Vector4.zero); }
		public void SetMatrix(string key, Matrix4x4 m) { mProps[key] = m; }
		public Matrix4x4 GetMatrix(string key) { return Get(key, Matrix4x4.identity); }
	}

	//==================== レンダラー
	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
		public string sortingLayerName = "Default";
		public Material[] sharedMaterials = new Material[0];
		bool mOwnMaterials;

		public Material sharedMaterial
		{
			get { return sharedMaterials.Length > 0 ? sharedMaterials[0] : null; }
			set { if (sharedMaterials.Length > 0) sharedMaterials[0] = value; else sharedMaterials = new Material[] { value }; }
		}

		// 最初に触れたときに自分用の複製を作る（Unity と同じ）
		public Material[] materials
		{
			get
			{
				if (!mOwnMaterials)
				{
					Material[] own = new Material[sharedMaterials.Length];
					for (int i = 0; i < own.Length; i++) own[i] = sharedMaterials[i] != null ? new Material(sharedMaterials[i]) : null;
					sharedMaterials = own;
					mOwnMaterials = true;
				}
				return sharedMaterials;
			}
			set { sharedMaterials = value; mOwnMaterials = true; }
		}

		public Material material
		{
			get { Material[] m = materials; return m.Length > 0 ? m[0] : null; }
			set { materials = new Material[] { value }; }
		}

		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class LineRenderer : Renderer
	{
		public bool useWorldSpace = true;
		public Vector3[] positions = new Vector3[2];
		public Color startColor = Color.white;
		public Color endColor = Color.white;
		public float startWidth = 1f;
		public float endWidth = 1f;

		public void SetVertexCount(int count) { System.Array.Resize(ref positions, count); }
		public void SetPosition(int index, Vector3 p) { positions[index] = p; }
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
	}

	public class TrailRenderer : Renderer
	{
		public float time = 5f;
		public float startWidth = 1f;
		public float endWidth = 1f;
	}

	//==================== テクスチャ・スプライト
	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public FilterMode filterMode = FilterMode.Bilinear;
		public TextureWrapMode wrapMode;
	}

	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp }

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
		public static RenderTexture active;
	}

	public class Sprite : Object
	{
		Texture2D mTexture;
		Rect mRect;
		Vector2 mPivot;
		float mPixelsPerUnit;

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
		{
			return new Sprite { mTexture = texture, mRect = rect, mPivot = pivot, mPixelsPerUnit = pixelsPerUnit };
		}

		public Texture2D texture { get { return mTexture; } }
		public Rect rect { get { return mRect; } }
		public Rect textureRect { get { return mRect; } }
		public Vector2 pivot { get { return new Vector2(mPivot.x * mRect.width, mPivot.y * mRect.height); } }
		public float pixelsPerUnit { get { return mPixelsPerUnit; } }
		public Bounds bounds
		{
			get
			{
				Vector2 size = new Vector2(mRect.width, mRect.height) / mPixelsPerUnit;
				return new Bounds(new Vector3((0.5f - mPivot.x) * size.x, (0.5f - mPivot.y) * size.y, 0f), size);
			}
		}
	}

	//==================== テキスト
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum TextAlignment { Left, Center, Right }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public class Font : Object { }

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public int fontSize;
		public float characterSize = 1f;
		public float lineSpacing = 1f;
		public TextAnchor anchor = TextAnchor.UpperLeft;
		public TextAlignment alignment = TextAlignment.Left;
		public FontStyle fontStyle;
		public Font font;
		public bool richText = true;
	}

	// エディタ上の描画：何も描かない
	public static class Gizmos
	{
		public static Color color = Color.white;
		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
	}
}
