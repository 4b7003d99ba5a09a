/*
 * Reveals a set of text meshes one by one. All are hidden first, then each appears after another
 * _interval seconds, so with 0.3 three texts show at 0.3, 0.6 and 0.9 s.
 */
using UnityEngine;
using System.Collections;

public class ModeSelectWords : MonoBehaviour 
{
    [SerializeField]
    private TextMesh[] charaText;

	// Use this for initialization
	void Start () 
    {
        for (int i = 0; i < charaText.Length; i++)
        {
            charaText[i].gameObject.SetActive(false);
        }
	}
	
	public void PlayCaptionSpeed(float _interval)
    {
        // Calling Start again hides every text, so a replay begins with nothing shown.
        Start();
        StartCoroutine(ShowCharacterOrder(_interval));
    }

    IEnumerator ShowCharacterOrder(float _interval)
    {
        for (int i = 0; i < charaText.Length; i++)
        {
            yield return new WaitForSeconds(_interval);
            charaText[i].gameObject.SetActive(true);
        }
    }
}
