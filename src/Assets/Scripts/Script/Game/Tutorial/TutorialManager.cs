/*
 * Shows a looping hand gesture at a given screen position. PlayTutorial picks one of two sprite
 * textures, places the hand and starts a cycle in which the hand slides down, fades out and
 * restarts when the fade completes. StopTutorial and OnDisable stop the tweens and the pending
 * Invoke calls, which is what breaks the loop.
 */
using UnityEngine;

public class TutorialManager : SingletonCustom<TutorialManager>
{
    [SerializeField]
    private tk2dSpriteController handSprite;

    private Vector3 initRulerPos = Vector3.zero;

    void Start()
    {
        handSprite.gameObject.SetActive(false);
    }

    void OnDisable()
    {
        iTween.Stop(handSprite.gameObject);
        handSprite.gameObject.SetActive(false);
        CancelInvoke();
    }

    public void PlayTutorial(Vector3 _rulerScreenPos, bool _isMultiTouch = false)
    {
        if (!_isMultiTouch)
        {
            handSprite.TextureName = "help_image_7";
        }
        else
        {
            handSprite.TextureName = "help_image_3";
        }

        handSprite.gameObject.SetActive(true);
        initRulerPos = _rulerScreenPos;
        InitHand();
        PlayAnimation();
    }

    public void StopTutorial()
    {
        iTween.Stop(handSprite.gameObject);
        handSprite.gameObject.SetActive(false);
        CancelInvoke();
    }

    /// <summary>
    /// Each cycle runs like this: at 0.5 s the hand returns to the start point at full alpha, from
    /// 1.0 to 2.0 s it moves 150 units down, and from 2.5 to 3.0 s its alpha goes from 1 to 0.
    /// CompleteFade then calls this method again.
    /// </summary>
    private void PlayAnimation()
    {
        Invoke("InitHand", 0.5f);
        iTween.MoveTo(handSprite.gameObject, iTween.Hash(
                    "y", initRulerPos.y - 150.0f,
                    "delay", 1.0f,
                    "time", 1.0f,
                    "easetype", iTween.EaseType.easeOutQuad
                ));
        iTween.ValueTo(handSprite.gameObject, iTween.Hash(
                    "from", 1.0f,
                    "to", 0.0f,
                    "delay", 2.5f,
                    "time", 0.5f,
                    "onupdate", "FadeHand",
                    "onupdatetarget", gameObject,
                    "oncomplete", "CompleteFade",
                    "oncompletetarget", gameObject
                    ));
    }

    private void InitHand()
    {
        handSprite.ColorA = 1.0f;
        handSprite.transform.position = initRulerPos;
    }

    private void FadeHand(float _value)
    {
        handSprite.ColorA = _value;
    }

    private void CompleteFade()
    {
        PlayAnimation();
    }
}
