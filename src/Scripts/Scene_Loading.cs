/*
 * Loads Scene_Main as soon as this object wakes; that scene must be listed in the build settings.
 */
using UnityEngine;

public class Scene_Loading : MonoBehaviour {

	/*--------------- Unity組み込み関数 ここから ---------------*/
	void Awake()
	{
		Application.LoadLevel( "Scene_Main" );

	}
}
