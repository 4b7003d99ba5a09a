/*
 * Holds static scratch values shared by callers and two vector helpers: the distance between two
 * points, and the z part of the cross product of two vectors in the XY plane.
 */
using UnityEngine;

//==============================
// 計算用の共有変数と計算関数
//==============================
public static class CalcManager
{
	public static Vector3	mCalcVector3;					// 計算用
	public static int		mCalcInt;						// 計算用
	public static float		mCalcFloat;						// 計算用
	public static Vector3	mVector3Zero = Vector3.zero;	// ゼロベクトル

	//---------------------------------
	// 二点間の距離
	//---------------------------------
	public static float Length( Vector3 _a, Vector3 _b ) {
		return ( _a - _b ).magnitude;
	}

	//---------------------------------
	// XY平面での外積（正：_bは_aの左回り側）
	//---------------------------------
	public static float Vec2Cross( Vector3 _a, Vector3 _b ) {
		// For example, a = (1, 0) and b = (0, 1) give 1·1 − 0·0 = 1.
		return _a.x * _b.y - _a.y * _b.x;
	}
}
