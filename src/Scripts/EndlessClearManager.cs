/*
 * Shows the endless-mode clear banner. Start parks endlessClearObject hidden at local x 800.
 * PlayClearDirection plays the new-record sound effect and one of three clear voices, then slides
 * the banner to local x 0 in 0.5 s and, after a 3 s delay, on to x -800.
 */
using UnityEngine;

public class EndlessClearManager : SingletonCustom<EndlessClearManager>
{
	[SerializeField]
	private GameObject endlessClearObject;

	private void Start()
	{
		endlessClearObject.transform.SetLocalPositionX( 800 );
		endlessClearObject.gameObject.SetActive( false );
	}
	
	public void PlayClearDirection()
	{
		//	SE再生
		AudioManager.Instance.SePlay( AudioManager.SE_INDEX.NEW_RECORD );
		
		//	ボイス
		int num = Random.Range( 0, 3 );
		// Random.Range with int bounds excludes the maximum, so num is 0, 1 or 2 and exactly one
		// case runs.
		switch ( num )
		{
		case 0:	GirlVoiceManager.Instance.Play( GameSaveData.PlayMode.ENDLESS, GirlVoiceManager.VOICE_INDEX.CLEAR_0 );
				break;
		case 1:	GirlVoiceManager.Instance.Play( GameSaveData.PlayMode.ENDLESS, GirlVoiceManager.VOICE_INDEX.CLEAR_1 );
				break;
		case 2: GirlVoiceManager.Instance.Play( GameSaveData.PlayMode.ENDLESS, GirlVoiceManager.VOICE_INDEX.CLEAR_2 );
				break;
		}
		
		//	オブジェクト
		endlessClearObject.transform.SetLocalPositionX( 800 );
		// The banner is reset to 800 just above, so a repeat call starts from the right even after
		// an earlier run left it at -800.
		endlessClearObject.gameObject.SetActive( true );
		
		iTween.MoveTo( endlessClearObject, iTween.Hash( "x", 0.0f, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeOutCubic ) );
		
		iTween.MoveTo( endlessClearObject, iTween.Hash( "x", -800.0f, "time", 0.5f, "delay", 3.0f, "islocal", true, "easetype", iTween.EaseType.easeOutCubic ) );
	}
}
