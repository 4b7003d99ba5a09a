// Stand-in for the Unity engine (UnityEngine.UI): uGUI graphics and controls (data only, nothing drawn).
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Graphic : UIBehaviour
	{
		public Color color = Color.white;
		public Material material;
		public bool raycastTarget = true;

		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}

	public class MaskableGraphic : Graphic
	{
		public bool maskable = true;
	}

	public class Text : MaskableGraphic
	{
		public string text = "";
		public Font font;
		public int fontSize = 14;
		public FontStyle fontStyle;
		public float lineSpacing = 1f;
		public bool supportRichText = true;
		public TextAnchor alignment = TextAnchor.UpperLeft;

		// 一行に並べた幅：半角は文字の大きさの半分、全角はそのまま
		public float preferredWidth
		{
			get
			{
				float w = 0f;
				foreach (char c in text ?? "") w += c < 0x100 ? fontSize * 0.5f : fontSize;
				return w;
			}
		}
		public float preferredHeight { get { return fontSize * lineSpacing * ((text ?? "").Split('\n').Length); } }
	}

	public class Image : MaskableGraphic
	{
		public enum Type { Simple, Sliced, Tiled, Filled }

		public Sprite sprite;
		public Type type;
		public bool preserveAspect;
		public bool fillClockwise = true;
		public int fillOrigin;
		float mFillAmount = 1f;

		public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
	}

	public class RawImage : MaskableGraphic
	{
		public Texture texture;
		public Rect uvRect = new Rect(0f, 0f, 1f, 1f);
	}

	//==================== 操作部品
	public class Selectable : UIBehaviour
	{
		public bool interactable = true;
		public Graphic targetGraphic;

		public virtual bool IsInteractable() { return interactable && isActiveAndEnabled; }
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		// 押された（ホストが呼ぶ）
		public void Press() { if (IsInteractable()) onClick.Invoke(); }
	}

	public class InputField : Selectable
	{
		public class SubmitEvent : UnityEvent<string> { }
		public class OnChangeEvent : UnityEvent<string> { }

		public SubmitEvent onEndEdit = new SubmitEvent();
		public OnChangeEvent onValueChange = new OnChangeEvent();
		public Text textComponent;
		public Graphic placeholder;
		public int characterLimit;
		string mText = "";

		public string text
		{
			get { return mText; }
			set
			{
				string v = value ?? "";
				if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
				if (v == mText) return;
				mText = v;
				if (textComponent != null) textComponent.text = v;
				onValueChange.Invoke(v);
			}
		}
	}

	public class ScrollRect : UIBehaviour
	{
		public enum MovementType { Unrestricted, Elastic, Clamped }

		public class ScrollRectEvent : UnityEvent<Vector2> { }

		public RectTransform content;
		public RectTransform viewport;
		public bool horizontal = true;
		public bool vertical = true;
		public MovementType movementType = MovementType.Elastic;
		public float elasticity = 0.1f;
		public bool inertia = true;
		public float decelerationRate = 0.135f;
		public Vector2 velocity;
		public ScrollRectEvent onValueChanged = new ScrollRectEvent();
	}
}
