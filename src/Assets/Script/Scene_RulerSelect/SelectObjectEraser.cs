/*
 * Holds inspector-set data for one eraser on the selection screen: four object groups, each paired
 * with a change material set and a normal material set, plus the point cost to release it.
 */
using UnityEngine;

public class SelectObjectEraser : MonoBehaviour {

	public Scene_RulerSelect mSceneEraserSelect;

	public GameObject[] mChangeColorObject;
	public Material[] mChangeColorMaterial;

	public GameObject[] mChangeColorObject2;
	public Material[] mChangeColorMaterial2;

	public GameObject[] mChangeColorObject3;
	public Material[] mChangeColorMaterial3;

	public GameObject[] mChangeColorObject4;
	public Material[] mChangeColorMaterial4;

	public Material[] mNomalColorMaterial;
	public Material[] mNomalColorMaterial2;
	public Material[] mNomalColorMaterial3;
	public Material[] mNomalColorMaterial4;

	// 消しゴム解放ポイント
	public int mReleasePoint;
	private int mTurnPlayer;

	private void OnEnable() {
	}

	void Start () {
	}
}
