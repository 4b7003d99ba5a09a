/*
 * Grows a ruler-unlock dialog to full size over one second and prints the cleared distance in
 * Japanese or English. BackClick shrinks it to zero, then EndDialog notifies resultChallenge and
 * destroys it.
 */
using UnityEngine;
public class ResultRulerUnlock : MonoBehaviour {

	public TextMesh distanceText; //定規獲得距離表示
	public GameObject resultChallenge;//リザルト
	// Use this for initialization
	void Start () {
		iTween.ScaleTo(this.gameObject, iTween.Hash(iTween.PARAM_LIST.X, 1f,iTween.PARAM_LIST.Y, 1f, iTween.PARAM_LIST.TIME, 1f));
	}
	
	public void SetRuler(int _distance) {
		if (!Define.IsEnglishLanguage()){
			distanceText.text = "" + _distance + "cmクリア！";
		} else {
			distanceText.text = "" + _distance + "cm Clear!";
		}
	}

	public void BackClick() {
		iTween.ScaleTo(this.gameObject, iTween.Hash(iTween.PARAM_LIST.X, 0f, iTween.PARAM_LIST.Y, 0f, iTween.PARAM_LIST.TIME, 1f, iTween.PARAM_LIST.CALL_END_METHOD, "EndDialog"));
	}

	void EndDialog() {
		// Called by the shrink tween's end callback, not directly.
		resultChallenge.SendMessage("CheckUnlockRuler");
		Destroy(this.gameObject);
	}
}
