/*
 * Runs a flick battle between erasers around centerObj. Once the ruler is within rulerDistance,
 * every blowInterval seconds the next eraser in turn is launched flat toward the center with a
 * random spin. When any eraser falls more than dropDistance below the center, isDrop is set and
 * the component stops for good.
 */
using UnityEngine;

public class ChallengeEraserBattle : MonoBehaviour {

	[SerializeField,Label("弾く間隔")]
	private float blowInterval = 3.0f;
	[SerializeField,Label("弾き始める定規との間隔")]
	private float rulerDistance = 10.0f;
	[SerializeField,Label("消しゴムが落ちた判定になるYの距離")]
	private float dropDistance = 2.0f;
	[SerializeField,Label("消しゴムを飛ばすスピード")]
	private float speed = 10.0f;
	[SerializeField,Label("消しゴムを飛ばす回転のスピード")]
	private float angleSpeed = 10.0f;
	[SerializeField,Label("戦っている消しゴム")]
	private GameObject[] eraser;
	[SerializeField,Label("戦っている中心点")]
	private GameObject centerObj;

	bool isDrop;
	int nowTurn;
	float timeCnt;

	void Start () {
	
	}

	void Update () {
		if(isDrop){
			return;
		}

		//------------
		//吹かせる処理
		if(SingletonCustom<PlayerManager>.Instance.DistanceRuler(centerObj.transform.position) < rulerDistance){
			// The timer only advances while the ruler is close, so it pauses rather than resets
			// when the ruler moves away.
			timeCnt += Time.deltaTime;
			if(timeCnt > blowInterval){
				Vector3 dir = centerObj.transform.position - eraser[nowTurn].transform.position;
				Vector3 vec = dir.normalized;
				float ranY = Random.Range(-1.0f,1.0f);
				eraser[nowTurn].GetComponent<Rigidbody>().velocity = new Vector3(vec.x,0.0f,vec.z) * speed;
				eraser[nowTurn].GetComponent<Rigidbody>().angularVelocity = new Vector3(0.0f,ranY,0.0f) * angleSpeed;
				timeCnt = 0.0f;
				// Round-robin turn: with three erasers the order is 0, 1, 2, 0.
				nowTurn = (nowTurn == (eraser.Length - 1)) ? 0 : nowTurn + 1;
			}
		}

		//------------
		//落ちたかどうか判定
		for(int i = 0; i < eraser.Length; i++){
			if((centerObj.transform.position.y - eraser[i].transform.position.y) > dropDistance){
				isDrop = true;
				return;
			}
		}
	}
}
