/*
 * Animates eye blinks by toggling three sprites. OnEnable resets to open eyes and starts the
 * RandomChange coroutine, which every interval seconds schedules a blink with probability 1 minus
 * threshold. A blink steps open, then closed, then half-closed, then open again. Closed takes 90%
 * and half-closed 10% of timeBlink plus a random fluctuation.
 */
using UnityEngine;
using System.Collections;

public class GirlScript : MonoBehaviour
{
	[SerializeField]
	tk2dSprite eyeOpen;
	[SerializeField]
	tk2dSprite eyeHalfClose;
	[SerializeField]
	tk2dSprite eyeClose;

	[Header("目パチ有効化")]
	[SerializeField]
	bool isActive = true;

	[Header("目パチ全体の時間")]
	[SerializeField]
	float timeBlink = 0.2f;
	
	/// <summary>
	/// This is the share of the blink spent half-closed; e.g. timeBlink 0.2 with fluctTime 0.05
	/// gives 0.225 s closed and 0.025 s half-closed.
	/// </summary>
	float halfOpenRate = 0.1f;
	
	[Header("目パチ全体の時間のゆらぎ時間")]
	[SerializeField]
	float fluctuation = 0.05f;

	[Header("目パチ発生ランダム判定の閾値")]
	[SerializeField]
	float threshold = 0.3f;

	[Header("目パチ発生ランダム判定実行のインターバル")]
	[SerializeField]
	float interval = 3.0f;
	
	enum Status
	{
		Close = 0,
		HalfClose,
		Open	
	};

	Status eyeStatus = Status.Open;

	bool isBlink;

	//	今回の時間のゆらぎ幅
	float fluctTime;

	void OnEnable()
	{
		Reset();
		// The coroutine is started by name. Deactivating the GameObject stops it, and
		// re-activation runs OnEnable again, which restarts from Reset.
		StartCoroutine("RandomChange");
	}

	void Reset()
	{
		//	変数UPDATE
		SetOpenEyes();
		isBlink = false;
		//	画像UPDATE
		eyeOpen.gameObject.SetActive(true);
		eyeHalfClose.gameObject.SetActive(false);
		eyeClose.gameObject.SetActive(false);
	}

	void SetCloseEyes()
	{
		eyeStatus = Status.Close;
		eyeOpen.gameObject.SetActive(false);
		eyeHalfClose.gameObject.SetActive(false);
		eyeClose.gameObject.SetActive(true);
	}
	void SetHalfCloseEyes()
	{
		eyeStatus = Status.HalfClose;
		eyeOpen.gameObject.SetActive(false);
		eyeHalfClose.gameObject.SetActive(true);
		eyeClose.gameObject.SetActive(false);
	}
	void SetOpenEyes()
	{
		eyeStatus = Status.Open;
		eyeOpen.gameObject.SetActive(true);
		eyeHalfClose.gameObject.SetActive(false);
		eyeClose.gameObject.SetActive(false);
	}

	IEnumerator RandomChange() 
	{
		while (true)
		{
			//	目パチ制御有効なら
			if (isActive)
			{
				//	フラグ立っていたら
				if(isBlink)
				{
					//	システム
					switch(eyeStatus)
					{
					case Status.Open:
						SetCloseEyes();
						yield return new WaitForSeconds((timeBlink + fluctTime) * (1.0f - halfOpenRate));
						break;

					case Status.Close:
						SetHalfCloseEyes();
						yield return new WaitForSeconds((timeBlink + fluctTime) * halfOpenRate);
						break;

					case Status.HalfClose:
						SetOpenEyes();
						isBlink = false;
						// Yields a single frame before the loop returns to the roll-and-wait
						// branch.
						yield return null;
						break;
					}
				}
				else
				{
					// With threshold 0.3 this passes about 70% of the time. The interval wait
					// below runs whether or not a blink was scheduled, so a scheduled blink starts
					// only after it.
					if ( Random.Range(0.0f, 1.0f) > threshold ) 
					{
						isBlink = true;
						fluctTime = Random.Range(-fluctuation, fluctuation);
					}
					yield return new WaitForSeconds(interval);
				}
			}
			else
			{
				// Yielding a frame while blinking is off keeps the endless loop from stalling the
				// frame.
				yield return null;
			}
		}
	}
}
