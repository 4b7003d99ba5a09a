/*
 * Extension methods that set some or all parts of a Transform's local position, local scale or
 * Euler angles, keeping the parts not given.
 */
using UnityEngine;

//==============================
// Transformの拡張メソッド
//==============================
public static class TransformExtension
{
	public static void SetLocalPosition( this Transform _t, float _x, float _y, float _z ) {
		_t.localPosition = new Vector3( _x, _y, _z );
	}

	public static void SetLocalPositionX( this Transform _t, float _x ) {
		// localPosition returns a Vector3 copy, so one part is changed on a local copy and then
		// written back; assigning .x on the property directly would not compile.
		Vector3 pos = _t.localPosition;
		pos.x = _x;
		_t.localPosition = pos;
	}

	public static void SetLocalPositionY( this Transform _t, float _y ) {
		Vector3 pos = _t.localPosition;
		pos.y = _y;
		_t.localPosition = pos;
	}

	public static void SetLocalPositionZ( this Transform _t, float _z ) {
		Vector3 pos = _t.localPosition;
		pos.z = _z;
		_t.localPosition = pos;
	}

	public static void SetLocalScale( this Transform _t, float _x, float _y ) {
		// Only x and y change; the current z scale is read and kept.
		_t.localScale = new Vector3( _x, _y, _t.localScale.z );
	}

	public static void SetLocalScale( this Transform _t, float _x, float _y, float _z ) {
		_t.localScale = new Vector3( _x, _y, _z );
	}

	public static void SetEulerAnglesY( this Transform _t, float _y ) {
		// Sets world angles, unlike SetLocalEulerAnglesZ, so any parent rotation is part of the
		// result.
		Vector3 angles = _t.eulerAngles;
		angles.y = _y;
		_t.eulerAngles = angles;
	}

	public static void SetEulerAnglesZ( this Transform _t, float _z ) {
		Vector3 angles = _t.eulerAngles;
		angles.z = _z;
		_t.eulerAngles = angles;
	}

	public static void SetLocalEulerAnglesZ( this Transform _t, float _z ) {
		Vector3 angles = _t.localEulerAngles;
		angles.z = _z;
		_t.localEulerAngles = angles;
	}
}
