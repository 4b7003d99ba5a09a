/*
 * Plain data holder that is not a Unity component, so it is created with new and its seven public
 * fields are filled in one constructor call.
 */
using UnityEngine;

public class RulerStatus {
	public float mSpeed;
	public float mMass;
	public float mRot;
	public int mStock;
	public int mSpecialAbilityNo; 
	public float mEnemySpeed; 
	public bool mEnemyRotFlg; 
	
	/// <summary>
	/// Each argument is copied, in order, into the matching field declared above.
	/// </summary>
	public RulerStatus(float _speed, float _mass, float _rot, int _stock, int _specialAbilityNo, float _enemySpeed, bool _enemyRotFlg) {
		mSpeed = _speed;
		mMass = _mass;
		mRot = _rot;
		mStock = _stock;
		mSpecialAbilityNo = _specialAbilityNo;
		mEnemySpeed = _enemySpeed;
		mEnemyRotFlg = _enemyRotFlg;
	}
}
