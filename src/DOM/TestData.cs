/*
 * Groups the text labels for one stage's fields; TestNetwork's callbacks write into them.
 */
using UnityEngine;

public class TestData : MonoBehaviour {

	public TextMesh stageId;
	public TextMesh creatorId;
	public TextMesh stageIndex;
	public TextMesh stageName;
	public TextMesh playNum;
	public TextMesh clearNum;
	public TextMesh recommend;
	public TextMesh stageData;
}
