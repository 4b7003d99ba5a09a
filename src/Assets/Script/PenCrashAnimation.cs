/*
 * Plays the pen strike and the return-pen skill animations under the object this singleton sits
 * on. Play and ReturnPenSkill each write a prefab index into the shared CalcManager.mCalcInt based
 * on the play mode. Each then spawns a pen and a particle effect as children and starts delay
 * coroutines. Update fades every child of a flagged pen by 0.08 alpha per frame and destroys the
 * pen once a child reaches zero, lifting the return pen as it fades.
 */
using UnityEngine;
using System.Collections;

public class PenCrashAnimation : SingletonCustom<PenCrashAnimation> {

	public GameObject[] returnPenPrefab;
	public GameObject[] penPrefab;
	private GameObject returnPenObj;
	private GameObject penObj;
	public ParticleSystem penEffect;
	private GameObject penEffectObj;

	private bool returnPenDestroyFlg = false;
	private bool penDestroyFlg = false;

	private int enemyPenNo = 0;
	private bool enemyPenChangeFlg = true;

	/// <summary>
	/// Only the references are cleared, so objects still alive stay in the scene but are no longer
	/// tracked or faded.
	/// </summary>
	private void OnEnable() {
		if( penObj != null ) {
			penObj = null;
		}

		if( penEffectObj != null ) {
			penEffectObj = null;
		}

		penDestroyFlg = false;
		enemyPenNo = 0;
		enemyPenChangeFlg = true;
	}

	private void Update() {

		if( penDestroyFlg && penObj != null ) {
			foreach( Transform child in penObj.transform ) {
				// From alpha 1, thirteen frames bring a child to -0.04, so a pen vanishes about 13
				// frames after its flag is set.
				child.gameObject.renderer.material.color -= new Color( 0, 0, 0, 0.08f );
				if( child.gameObject.renderer.material.color.a <= 0 ) {
					Destroy( penObj );
					penDestroyFlg = false;
				}
			}
		}

		if( returnPenDestroyFlg && returnPenObj != null ) {
			returnPenObj.transform.position += new Vector3( 0, 5f, 0 ) * Time.deltaTime;

			foreach( Transform child in returnPenObj.transform ) {
				child.gameObject.renderer.material.color -= new Color( 0, 0, 0, 0.08f );
				if( child.gameObject.renderer.material.color.a <= 0 ) {
					Destroy( returnPenObj );
					returnPenDestroyFlg = false;
				}
			}
		}

	}

	public void Play( Vector3 _position, bool _playerTurn ) {

		// The pen spawns one unit above the hit point, the tween drops it 0.5, and the effect sits
		// back at the hit point: a hit at y 0 gives spawn 1, tween 0.5, effect 0.
		_position.y += 1;

		if( GameSaveData.GetPlayMode() == GameSaveData.PlayMode.ENDLESS ) {
			CalcManager.mCalcInt = RulerStatusManager.GetUseRulerNo();
		}
		else if( GameSaveData.GetPlayMode() == GameSaveData.PlayMode.CHALLENGE ) {
			CalcManager.mCalcInt = RulerStatusManager.GetUseChallengeRulerNo();
		}
		else {
			CalcManager.mCalcInt = 0;
		}

		// An index past the end of the prefab array falls back to 0.
		if( CalcManager.mCalcInt >= penPrefab.Length ) {
			CalcManager.mCalcInt = 0;
		}

		if( penObj != null ) {
			Destroy( penObj );
		}
		penObj = (GameObject)Instantiate( penPrefab[CalcManager.mCalcInt], _position, penPrefab[CalcManager.mCalcInt].transform.localRotation );
		penObj.transform.parent = transform;

		foreach( Transform child in penObj.transform ) {
			child.gameObject.renderer.material.color = new Color( 1, 1, 1, 1 );
		}

		_position.y -= 0.5f;
		iTween.MoveTo( penObj, iTween.Hash( iTween.PARAM_LIST.Y, _position.y, iTween.PARAM_LIST.TIME, 0.05f, iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeInBack ) );

		// インパクトポジションをあらかじめ計算しておく
		_position.y -= 0.5f;

		penEffectObj = (GameObject)Instantiate( penEffect.gameObject, _position, Quaternion.identity );
		penEffectObj.transform.parent = transform;
		penEffectObj.GetComponent<ParticleSystem>().Play();

		// The 0.5 s delay starts only while penDestroyFlg is false; a pen spawned while the flag
		// is set starts fading at once.
		if( !penDestroyFlg ) {
			StartCoroutine( DestroyPenObject( 0.5f ) );
		}
		StartCoroutine( DestroyEffectObject( 1f ) );
	}

	private IEnumerator DestroyPenObject( float _waitTime = 0 ) {
		yield return new WaitForSeconds( _waitTime );
		penDestroyFlg = true;
	}

	private IEnumerator DestroyEffectObject( float _waitTime = 0 ) {
		// 待つ間に次のエフェクトが出ても、この時のエフェクトを消す
		GameObject effectObj = penEffectObj;
		yield return new WaitForSeconds( _waitTime );
		Destroy( effectObj );
	}

	public void ReturnPenSkill( Vector3 _pos, float _angle, bool _playerTurn ) {
		if( GameSaveData.GetPlayMode() == GameSaveData.PlayMode.ENDLESS ) {
			CalcManager.mCalcInt = RulerStatusManager.GetUseRulerNo();
		}
		else if( GameSaveData.GetPlayMode() == GameSaveData.PlayMode.CHALLENGE ) {
			CalcManager.mCalcInt = RulerStatusManager.GetUseChallengeRulerNo();
		}
		else {
			CalcManager.mCalcInt = 0;
		}

		if( CalcManager.mCalcInt >= penPrefab.Length ) {
			CalcManager.mCalcInt = 0;
		}

		if( returnPenObj != null ) {
			Destroy( returnPenObj );
		}
		// The return pen sits 0.25 below the hit point, rolled 90 degrees about z and turned by
		// _angle about y, and unlike Play it is flagged to fade at once.
		Vector3 _pos2 = _pos + new Vector3( 0, -0.25f, 0 );
		Quaternion _rot = Quaternion.Euler( 0, _angle, 90 );

		returnPenObj = (GameObject)Instantiate( returnPenPrefab[CalcManager.mCalcInt], _pos2, _rot );
		returnPenObj.transform.parent = transform;

		returnPenDestroyFlg = true;

		penEffectObj = (GameObject)Instantiate( penEffect.gameObject, _pos, Quaternion.identity );
		penEffectObj.transform.parent = transform;
		penEffectObj.GetComponent<ParticleSystem>().Play();

		StartCoroutine( DestroyEffectObject( 1f ) );

		StartCoroutine( SkillSePlay( 0.8f ) );
	}

	private IEnumerator SkillSePlay( float waitTime ) {
		yield return new WaitForSeconds( waitTime );
		AudioManager.Instance.SePlay( AudioManager.SE_INDEX.RULER_SKILL );
	}
}
