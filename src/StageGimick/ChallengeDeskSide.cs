/*
 * Shows one randomly chosen side object on Start and sets its yaw from insPos: a random 0 or 180
 * degrees for BOTH, 0 for LEFT_ONLY, 180 for RIGHT_ONLY. For NOTHING, no object is shown.
 */
using UnityEngine;

public class ChallengeDeskSide : MonoBehaviour {
	//生成するか
	public enum INS_POS
	{
		BOTH = 0,	//両方
		RIGHT_ONLY,	//右側のみ
		LEFT_ONLY,	//左側のみ
		NOTHING,	//なし
	};

	[SerializeField,Label("生成位置")]
	private INS_POS insPos;

	[SerializeField,Label("表示されるオブジェクト")]
	private GameObject[] sideObjectPref;

	private const float INS_PARCENT = 0.2f;


	// Use this for initialization
	void Start () {
			// Random.Range with ints excludes the upper bound, so any index from 0 to Length - 1
			// can be picked.
			int rand = Random.Range(0,sideObjectPref.Length);
			float deg = ((Random.value > 0.5f) ? 0.0f : 180.0f);

			switch (insPos){
			case INS_POS.NOTHING:
				break;
			case INS_POS.BOTH:
				sideObjectPref[rand].transform.localRotation = Quaternion.Euler(new Vector3(0.0f, deg, 0.0f));
				sideObjectPref[rand].SetActive(true);
				break;
			case INS_POS.LEFT_ONLY:
				sideObjectPref[rand].transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, 0.0f));
				sideObjectPref[rand].SetActive(true);
				break;
			case INS_POS.RIGHT_ONLY:
				sideObjectPref[rand].transform.localRotation =Quaternion.Euler(new Vector3(0.0f, 180.0f, 0.0f));
				sideObjectPref[rand].SetActive(true);

				break;
			}

	}
}
