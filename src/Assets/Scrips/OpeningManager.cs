/*
 * Plays a scrolling opening text sequence. PlayOpening shows the root object and makes every text
 * line transparent. Update then scrolls all lines upward, fading each in once it passes -500 and
 * out once it passes 550. When the last line reaches -100, or the player clicks the screen or
 * skip, StartFadeIn tweens a fade sprite to opaque. The tween's completion runs CloseOpening,
 * which hides everything, restores the start positions and zero alphas, and asks the title scene
 * to start its server call. isEnd makes the fade start once per play.
 */
using UnityEngine;

public class OpeningManager : MonoBehaviour
{
	[SerializeField]
	private GameObject openingObject;
	[SerializeField]
	private TextMesh[] openingText;
	[SerializeField]
	private tk2dSpriteController fadeSprite;
	[SerializeField]
	private Scene_Title sceneTitle;
	private bool isStartAnimation;
	private bool isEnd;
	private const float TEXT_SCROLL_SPEED = 100f;
	/// <summary>
	/// Starting local y of each line, captured in Start so CloseOpening can put the lines back for
	/// a later replay.
	/// </summary>
	private float[] textPosY;
	private float[] textAlpha;
	private Vector3 textLocalPos;

	// Use this for initialization
	private void Start ()
	{
		textPosY = new float[openingText.Length];
		textAlpha = new float[openingText.Length];
		for (int i = 0; i < openingText.Length; i++) {
			textPosY [i] = openingText [i].transform.localPosition.y;
		}
	}

	private void ClickSkipButton ()
	{
		if (!isEnd) {
			isEnd = true;
			StartFadeIn ();
		}
	}

	private void CloseOpening ()
	{
		openingObject.SetActive (false);
		isStartAnimation = false;
		isEnd = false;
		fadeSprite.gameObject.SetActive (false);
		for (int i = 0; i < openingText.Length; i++) {
			openingText [i].transform.SetLocalPositionY (textPosY [i]);
			textAlpha [i] = 0f;
		}
		sceneTitle.StartCallServer ();
	}

	private void ClickScreen ()
	{
		if (!isEnd) {
			isEnd = true;
			StartFadeIn ();
		}
	}

	public void PlayOpening (GameSaveData.PlayMode _titleGirl)
	{
		openingObject.SetActive (true);

		for (int i = 0; i < openingText.Length; i++) {
			openingText [i].color = new Color (1f, 1f, 1f, 0f);
		}

		isStartAnimation = true;
	}
	
	private void Update ()
	{
		if (!isStartAnimation) {
			return;
		}

		for (int i = 0; i < openingText.Length; i++) {
			textLocalPos = openingText [i].transform.localPosition;
			textLocalPos.y += TEXT_SCROLL_SPEED * Time.deltaTime;
			openingText [i].transform.localPosition = textLocalPos;

			if (openingText [i].transform.localPosition.y >= 550f) {
				// Alpha moves by a fixed 0.02 per frame, so a full fade from 1 to 0 takes about 50
				// frames whatever the frame time.
				if (textAlpha [i] >= 0) {
					textAlpha [i] -= 0.02f;
					openingText [i].color = new Color (1f, 1f, 1f, textAlpha [i]);
				}
			} else if (openingText [i].transform.localPosition.y >= -500f && textAlpha [i] <= 1) {
				textAlpha [i] += 0.02f;
				openingText [i].color = new Color (1f, 1f, 1f, textAlpha [i]);
			}
		}

		// Only the last array element is checked, so the sequence ends when the final line reaches
		// -100.
		if (openingText [openingText.Length - 1].transform.localPosition.y >= -100f && !isEnd) {
			Debug.Log ("End");
			isEnd = true;
			StartFadeIn ();
		}
	}

	private void StartFadeIn ()
	{
		fadeSprite.gameObject.SetActive (true);

		// iTween sends each interpolated value from 0 to 1 to SetValueFade by name on this object,
		// then calls OnCompleteFade after 0.8 s.
		iTween.ValueTo (base.gameObject, iTween.Hash (
				"from", 0f,
				"to", 1f,
				"time", 0.8f,
				"easetype", iTween.EaseType.easeOutQuad,
				"onupdate", "SetValueFade",
				"oncomplete", "OnCompleteFade",
				"oncompletetarget", base.gameObject
			));

	}

	private void SetValueFade (float _alpha)
	{
		fadeSprite.ColorA = _alpha;
	}

	private void OnCompleteFade ()
	{
		CloseOpening ();
	}

	public bool IsActiveObject ()
	{
		return openingObject.activeSelf;
	}
}
