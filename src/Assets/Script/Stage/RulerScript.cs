/*
 * Ruler state machine on StateBaseClass. It starts in the appear state with a one-shot appear
 * effect and moves to standby when asked, unless it has hit a FieldWall. It can also be sent to
 * drop, and both standby and drop keep the turn effect running.
 */
using UnityEngine;

public class RulerScript : StateBaseClass {

	public ParticleSystem turnEffect;
	public ParticleSystem apperEffect;
	public ParticleSystem deathEffect;
	public ParticleSystem crashEffect;
	public ParticleSystem afterEffect;
	public bool dropFlg;
	// Use this for initialization
	void Start () {
		Reset ();
	}
	private void Reset() {
		dropFlg = false;
		SetState (StateApperInit, StateApper);
	}

	private void StateApperInit() {
		EffectPlayOnce (apperEffect);
	}

	private void StateApper() {
	}

	public bool IsApper() {
		return IsState (StateApper);
	}

	public void STATE_STANDBY() {
		// Once a FieldWall collision sets dropFlg, standby requests are ignored until Reset clears
		// it.
		if (!dropFlg) {
			SetState(StandbyInit,Standby);
		}
	}

	private void StandbyInit() {
	}

	private void Standby() {
		EffectPlayAlways(turnEffect);
	}

	public bool IsStandby() {
		return IsState(Standby);
	}

	public void STATE_DROP() {
		SetState (DropInit, Drop);
	}
	private void DropInit() {

	}
	private void Drop() {
		EffectPlayAlways(turnEffect);
	}
	public bool IsDrop() {
		return IsState(Drop);
	}

	private void EffectPlayAlways(ParticleSystem _effect) {
		// Restarts only when stopped, so calling it every frame keeps the effect going without
		// cutting it short.
		if (!_effect.isPlaying) {
			_effect.Stop ();
			_effect.Play ();
		}
	}
	private void EffectPlayOnce(ParticleSystem _effect) {
		_effect.Stop ();
		_effect.Clear ();
		_effect.Play ();
	}

	void OnCollisionEnter(Collision col){
		if (col.gameObject.tag == "FieldWall") {
		dropFlg = true;
		}
	}

}
