/*
 * Drives a scripted eraser fight once the ruler comes within rulerDistance of centerObj. Every
 * blowInterval seconds the erasers take turns getting a flat velocity toward the center and a
 * random spin about Y. Every frame, whatever the ruler distance, any eraser more than dropDistance
 * below the center sets isDrop, and that stops all further updates for good.
 */
using UnityEngine;

public class EraserBattle : MonoBehaviour {
	
	/*---------------- serialize変数 ここから ----------------*/
	[Label("戦っている消しゴム")]
	[SerializeField]
	GameObject[] eraser;
	[Label("戦っている中心点")]
	[SerializeField]
	GameObject centerObj;
	[SerializeField]
	[Label("弾く間隔")]
	float blowInterval = 3.0f;
	[Label("弾き始める定規との間隔")]
	[SerializeField]
	float rulerDistance = 10.0f;
	[SerializeField]
	[Label("消しゴムが落ちた判定になるYの距離")]
	float dropDistance = 2.0f;
	[SerializeField]
	[Label("消しゴムを飛ばすスピード")]
	float speed = 10.0f;
	[SerializeField]
	[Label("消しゴムを飛ばす回転のスピード")]
	float angleSpeed = 10.0f;
	/*----------------- serialize変数 ここまで ----------------*/

	//	落ちたフラグ
	bool isDrop;

	//	現在のターン数
	int nowTurn;

	//	経過時間
	float timeCnt;

	/*--------------- Unity組込み関数 ここから ---------------*/
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		//	落ちていたら終了
		if (isDrop) return;

		//	開始位置より前だったら無視する
		if (SingletonCustom<PlayerManager>.Instance.DistanceRuler(centerObj.transform.position) < rulerDistance)
		{
			//　時間カウント
			timeCnt += Time.deltaTime;

			//	一定時間ごとに発射
			if (timeCnt > blowInterval)
			{
				//	ターゲットの方向へ弾く
				Vector3 singleTarget = centerObj.transform.position - eraser[nowTurn].transform.position;
				// The direction is normalized with Y included, but Y is dropped below, so a height
				// gap shortens the push; e.g. direction (0.6, 0.8, 0) gives velocity (0.6, 0, 0) *
				// speed.
				Vector3 direction = singleTarget.normalized;
				// A value in [-1, 1] times angleSpeed gives a yaw rate of up to plus or minus
				// angleSpeed.
				float rollSpeed = Random.Range(-1.0f, 1.0f);

				//	速さつけて
				eraser[nowTurn].GetComponent<Rigidbody>().velocity = new Vector3(direction.x, 0, direction.z) * speed;
				eraser[nowTurn].GetComponent<Rigidbody>().angularVelocity = new Vector3(0, rollSpeed, 0) * angleSpeed;

				// Resetting the count here makes the next push wait a full blowInterval.
				timeCnt = 0.0f;

				// Round-robin turn order: with 3 erasers nowTurn runs 0, 1, 2, 0; the
				// pre-increment and the assignment agree, so the index moves by exactly one.
				nowTurn = (nowTurn < (eraser.Length - 1)) ? ++nowTurn : 0;
			}
		}

		//	全ての消しゴムをチェック
		for (int src=0; src<eraser.Length; src++)
		{
			//	一定値より下に落ちたら
			if (centerObj.transform.position.y - eraser[src].transform.position.y > dropDistance)
			{
				// isDrop is never cleared, so after the first drop Update returns at once for the
				// rest of the component's life.
				isDrop = true;

				//	終了していまう
				return;
			}
		}
	}
	/*--------------- Unity組込み関数 ここまで ---------------*/
}
