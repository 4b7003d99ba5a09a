/*
 * At start, activates one randomly chosen side object and sets its Y rotation from insPos: 0 for
 * LEFT_ONLY, 180 for RIGHT_ONLY, a coin flip between the two for BOTH, and nothing at all for
 * NOTHING.
 */
using UnityEngine;

public class RulerDeskSide : MonoBehaviour {
	const float INS_PARCENT = 0.2f;

	[SerializeField, Label("生成位置")]
	private INS_POS insPos;
		
	[SerializeField, Label("表示されるオブジェクト")]
	private GameObject[] sideObjectPref;
	// Use this for initialization
	void Start () {	
		// The int overload excludes the upper bound, so with three objects the index is 0, 1 or 2.
		int insNumber = UnityEngine.Random.Range (0, sideObjectPref.Length);
		float rot = 0f;
		// Only BOTH uses rot; a value of at most 0.5 gives 180 degrees.
		if (UnityEngine.Random.value <= 0.5f) {
			rot = 180f;
		}		
		switch (insPos) {
		case INS_POS.NOTHING:
			break;
		case INS_POS.BOTH:				
			sideObjectPref [insNumber].transform.localRotation = Quaternion.Euler (new Vector3 (0f, rot, 0f));
			sideObjectPref [insNumber].SetActive (true);
			break;
		case INS_POS.LEFT_ONLY:			
			sideObjectPref [insNumber].transform.localRotation = Quaternion.Euler (new Vector3 (0f, 0f, 0f));
			sideObjectPref [insNumber].SetActive (true);
			break;
		case INS_POS.RIGHT_ONLY:
			sideObjectPref [insNumber].transform.localRotation = Quaternion.Euler (new Vector3 (0f, 180f, 0f));
			sideObjectPref [insNumber].SetActive (true);
			break;
		}	
	}

	public enum INS_POS{
		BOTH,
		RIGHT_ONLY,
		LEFT_ONLY,
		NOTHING
	}
}
