// Stand-in for the Unity engine (UnityEngine.UI): uGUI graphics and controls (data only, nothing drawn).
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Graphic : UIBehaviour
	{
		public Color color = Color.white;

		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}

	public class Text : Graphic
	{
		public string text = "";
		public int fontSize = 14;

		// 一行に並べた幅：半角は文字の大きさの半分、全角はそのまま
		public float preferredWidth
		{
			get
			{
				float w = 0f;
				// Width is estimated from fontSize alone, half of it for each char below 0x100 and
				// all of it otherwise, unlike Unity, which measures the font's glyphs.
				foreach (char c in text ?? "") w += c < 0x100 ? fontSize * 0.5f : fontSize;
				return w;
			}
		}
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount;
	}

	public class RawImage : Graphic
	{
		public Texture texture;
	}

	//==================== 操作部品
	public class Button : UIBehaviour
	{
		public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class InputField : UIBehaviour
	{
		public class SubmitEvent : UnityEvent<string> { }
		public class OnChangeEvent : UnityEvent<string> { }

		public SubmitEvent onEndEdit = new SubmitEvent();
		public OnChangeEvent onValueChange = new OnChangeEvent();
		public Text textComponent;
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
		public enum MovementType { Unrestricted, Elastic }

		public RectTransform content;
		public MovementType movementType;
	}
}
