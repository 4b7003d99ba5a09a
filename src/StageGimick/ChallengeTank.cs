/*
 * Drives a set of tanks toward centerObj. When the ruler first comes within rulerDistance, each
 * tank gets a coroutine that starts it after interval times its index, and started tanks then move
 * along their forward axis every frame. A tank that falls more than dropDistance below centerObj
 * stops; once all have dropped, nothing more happens.
 */
using UnityEngine;
using System.Collections;

public class ChallengeTank : MonoBehaviour {

	[SerializeField,Label("動き始める定規との間隔")]
	private float rulerDistance = 2.0f;
	[SerializeField,Label("消しゴムが落ちた判定になるYの距離")]
	private float dropDistance = 2.0f;
	[SerializeField,Label("戦車が動くスピード")]
	private float moveSpeed = 10.0f;
	[SerializeField,Label("動き始める間隔")]
	private float interval = 2.0f;
	[SerializeField,Label("向かってくる戦車")]
	private GameObject[] tank;
	[SerializeField,Label("向かってくる基点")]
	private GameObject centerObj;

	private bool[] isStartTank;
	private bool[] isDrop;
	private bool allDrop;
	private bool isStart;

	// Use this for initialization
	void Start () {
		isDrop = new bool[tank.Length];
		isStartTank = new bool[tank.Length];
	}
	
	// Update is called once per frame
	void Update () {
		if(allDrop){
			return;
		}

		//動き始める処理
		if(!isStart){
			if(SingletonCustom<PlayerManager>.Instance.DistanceRuler(centerObj.transform.position) < rulerDistance){
				for(int i = 0; i < tank.Length;i++){
					//少しずつタイミングを変えて始める
					StartCoroutine(TankStartInterval(interval * i,i));
				}
				isStart = true;
			}
		}

		//------------
		//動かす処理
		int dropCnt = 0;
		for(int i = 0; i < tank.Length;i++){
			//落ちてなくて動き始めたら
			if(isDrop[i] == false && isStartTank[i] == true){
				tank[i].transform.position += tank[i].transform.forward * (moveSpeed * Time.deltaTime);
			}
			//落ちたかどうか判定
			else if(isDrop[i]){
				dropCnt++;
			}
		}

		//------------
		//落ちたかどうか判定
		for(int i = 0; i < tank.Length; i++){
			if((centerObj.transform.position.y - tank[i].transform.position.y) > dropDistance){
				isDrop[i] = true;
			}
		}

		//------------
		//落ちたかどうか判定
		if(dropCnt >= tank.Length){
			allDrop = true;
		}
	}

	IEnumerator TankStartInterval(float waitTime,int tankNo){
		yield return new WaitForSeconds(waitTime);
		isStartTank[tankNo] = true;
	}
}
