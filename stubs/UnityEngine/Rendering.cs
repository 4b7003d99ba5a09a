// Stand-in for the Unity engine (UnityEngine): renderers, materials, sprites, text meshes (data only, nothing drawn).
namespace UnityEngine
{
	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new Shader here, whereas Unity returns null when no shader has that
		/// name.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public int renderQueue;
		public Texture mainTexture;
		public Color color = Color.white;

		/// <summary>
		/// The shader argument is ignored and the material does not keep it.
		/// </summary>
		public Material(Shader shader) { }
		public Material(Material source)
		{
			renderQueue = source.renderQueue;
			mainTexture = source.mainTexture;
			color = source.color;
			name = source.name;
		}

		// シェーダーへ渡す値：読む物は無い
		public void SetVector(string key, Vector4 v) { }
		public void SetMatrix(string key, Matrix4x4 m) { }
	}

	//==================== レンダラー
	public class Renderer : Component
	{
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
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}

	public class LineRenderer : Renderer
	{
		public void SetPosition(int index, Vector3 p) { }
		public void SetColors(Color start, Color end) { }
	}

	//==================== テクスチャ・スプライト
	public class Texture : Object
	{
		public virtual int width { get; }
		public virtual int height { get; }
	}

	public class Sprite : Object
	{
		/// <summary>
		/// All arguments are ignored, so the sprite holds no texture, rect or pivot, unlike a
		/// sprite created by Unity.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite(); }
	}

	//==================== テキスト
	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public int fontSize;
		public float characterSize;
	}

	// エディタ上の描画：何も描かない
	public static class Gizmos
	{
		public static Color color;
		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
	}
}
