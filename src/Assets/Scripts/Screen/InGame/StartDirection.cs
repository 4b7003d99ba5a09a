/*
 * Plays the start-of-game animation and then opens play. Init must run first to shrink the sprite
 * to zero. Play scales it up with a spin, and once STANDBY_TIME has passed it scales back down.
 * The tween's completion callback then enters the end state, which gives player 1 the turn, shows
 * the start messages and plays the start voice after SCALEDOWN_TIME.
 */
using UnityEngine;
using System.Collections;

public class StartDirection : StateBaseClass {
	private const float SCALEUP_TIME = 0.5f;
	private const float STANDBY_TIME = 1f;
	private const float SCALEDOWN_TIME = 0.5f;

	[SerializeField]
	private tk2dSpriteController startSprite;

	public override void Init(){
		//スプライトを0に
		startSprite.transform.SetLocalScale(0f,0f,1);
	}


	/// <summary>
	/// 演出開始
	/// </summary>
	public void Play(){
		//state拡大を再生

		SetState(StateScaleUpInit,StateScaleUp);
	}

	void StateScaleUpInit(){
		//ScaleUpとRotationをかける
		iTween.ScaleTo(startSprite.gameObject,iTween.Hash("x",1f,"y",1f,"time",SCALEUP_TIME,"easetype",iTween.EaseType.easeOutBack));
		// Runs 0.1 s longer than the scale-up, so the two full turns to -720 degrees finish just
		// after the sprite reaches full size.
		iTween.RotateTo(startSprite.gameObject,iTween.Hash("z",-720f,"time",SCALEUP_TIME + 0.1f,"islocal",true));
	}

	void StateScaleUp(){
		//時間経過で終了
		if(mStateTime > STANDBY_TIME){
			SetState(StateScaleDownInit,StateScaleDown);
		}
	}

	void StateScaleDownInit(){
		// StateScaleDown does nothing, so the state only moves on when iTween calls
		// OnCompleteScaleDown on this object at the end of the tween.
		iTween.ScaleTo(startSprite.gameObject,iTween.Hash("x",0f,"y",0f,"time",SCALEDOWN_TIME,"easetype",iTween.EaseType.easeInBack,"oncomplete","OnCompleteScaleDown","oncompletetarget",gameObject));
	}

	void StateScaleDown(){
	}

	void OnCompleteScaleDown(){
		SetState(StateEndInit,StateEnd);
	}
	void StateEndInit(){
		//オブジェクトへの操作権を渡す
		//ターンをセット
		SingletonCustom<PlayerManager>.Instance.SetNowTurn(PlayerManager.PLAYER_TYPE.PLAYER_1);
		SingletonCustom<PlayerManager>.Instance.SetEraserStandBy(0);
		//ゲームの開始吹き出しを表示
		SingletonCustom<WordsManager>.Instance.PlayMessage(WordsManager.MessageType.START_GIRL);
		SingletonCustom<WordsManager>.Instance.PlayMessage(WordsManager.MessageType.START_MY);
		StartCoroutine(PlayStartVoice());
	}

	void StateEnd(){

	}

	public float GetDirectionTime(){
		return (SCALEUP_TIME);
	}

	/// <summary>
	/// ゲーム開始の女の子のボイスを再生する
	/// </summary>
	/// <returns>The start voice.</returns>
	private IEnumerator PlayStartVoice(){
		yield return new WaitForSeconds(SCALEDOWN_TIME);
		SingletonCustom<GirlVoiceManager>.Instance.Play(GameSaveData.GetPlayMode(),GirlVoiceManager.VOICE_INDEX.START);
	}
}
