/*
 * Before each camera renders the object, passes its world position, lossy scale and that camera's
 * world-to-camera matrix and inverse to its material.
 */
using UnityEngine;

public class ParticleScaling : MonoBehaviour {
	public void OnWillRenderObject()
	{
		//	エフェクトの中心・スケール・カメラ行列をマテリアルに設定する
		renderer.material.SetVector( "_Center", transform.position );
		renderer.material.SetVector( "_Scaling", transform.lossyScale );
		renderer.material.SetMatrix( "_Camera", Camera.current.worldToCameraMatrix );
		renderer.material.SetMatrix( "_CameraInv", Camera.current.worldToCameraMatrix.inverse );
	}
}
