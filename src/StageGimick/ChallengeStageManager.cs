/*
 * Holds the prefabs for challenge stages; the start and goal getters return only the first
 * element, so those arrays need at least one entry.
 */
using UnityEngine;

public class ChallengeStageManager : MonoBehaviour {

	//生成するステージ
	[SerializeField]
	private ChallengeStageObject[] goalStagePrefab;
	[SerializeField]
	private ChallengeStageObject[] startStagePrefab;
	[SerializeField]
	private ChallengeStageObject[] stegePrefab;

	public ChallengeStageObject[] GetStagePrefab(){
		return stegePrefab;
	}
	public ChallengeStageObject GetStartStagePrefab(){
		return startStagePrefab[0];
	}
	public ChallengeStageObject GetGoalStagePrefab(){
		return goalStagePrefab[0];
	}
}
