/*
 * Shows stamina as a row of heart sprites, white for full and half-transparent black for empty,
 * matching GameSaveData's heart count. OnEnable rebuilds the row from the saved count and enables
 * Update. About once a second, Update asks NiftyNetwork for healing, lights that many hearts and
 * reports whether the last heart is now full. ReduceHeart and AddHeart change the saved count
 * first, then recolour hearts.
 */
using UnityEngine;

public class HeartListManager : MonoBehaviour{

	[SerializeField]
	[Header("ハート")]
	private tk2dSpriteController[] mHeart;

	private float UPDATE_INTERVAL = 1;
	private float mUpdateInterval = 0;
	private bool mInit = false;
	void Awake(){

	}

	void  OnEnable(){
		UpdateHeart ();
	}

	void Update(){
		if (mInit == false) {
			return;
		}
		// Unscaled time keeps healing ticking while Time.timeScale is 0.
		mUpdateInterval += Time.unscaledDeltaTime;
		if (mUpdateInterval >= UPDATE_INTERVAL) {
			int heal = SingletonCustom<NiftyNetwork>.Instance.StaminaHeal () ;
			if(heal > 0){
				AddHeart(heal);
				//回復しきった場合
				if(mHeart[mHeart.Length - 1].SpriteColor == Color.white){
					SingletonCustom<NiftyNetwork>.Instance.StaminaHealed(heal,true);
				}
				else{
					SingletonCustom<NiftyNetwork>.Instance.StaminaHealed(heal,false);
				}
			}
			mUpdateInterval = 0;
		}
	}

	//ライフを減らす
	public void ReduceHeart(int num = 1,bool _production = true){
		GameSaveData.SetHeartNum(GameSaveData.GetHeartNum() - num);
		//スタミナを減らす処理
		SingletonCustom<NiftyNetwork>.Instance.StaminaDamage();
		// Dims lit hearts from the end; e.g. with hearts 0 to 2 lit, ReduceHeart(1) dims heart 2.
		for(int i = mHeart.Length - 1; i >= 0; i--){
			if(mHeart[i].SpriteColor == Color.white){
				num--;
				mHeart[i].SpriteColor = new Color(0.0f , 0.0f , 0.0f , 0.5f);
				iTween.Stop(mHeart[i].gameObject);
				mHeart[i].transform.SetLocalScale(1.0f,1.0f,1.0f);

				if(num <= 0){
					return;
				}
			}
		}
	}

	//ライフを増やす
	public void AddHeart(int num = 1,bool _production = true){
		GameSaveData.SetHeartNum(GameSaveData.GetHeartNum() + num);
		for(int i = 0; i < mHeart.Length; i++){
			if(mHeart[i].SpriteColor == new Color(0.0f , 0.0f , 0.0f , 0.5f)){
				num--;
				mHeart[i].SpriteColor = Color.white;
				mHeart[i].transform.SetLocalScale(1.0f,1.0f,1.0f);
				if(num <= 0){
					return;
				}
			}
		}
	}

	//ハートを更新する
	public void UpdateHeart(){
		for(int i = 0; i < mHeart.Length; i++){
			mHeart[i].SpriteColor = new Color(0.0f , 0.0f , 0.0f , 0.5f);
			mHeart[i].transform.SetLocalScale(1.0f,1.0f,1.0f);
		}

		// Expects the saved count to lie between 0 and the number of heart sprites.
		for(int i = 0; i < GameSaveData.GetHeartNum(); i++){
			mHeart[i].SpriteColor = Color.white;
		}
		mInit = true;
	}

	
	//最後パーン感
	private float easeOutBackPowerfull(float start, float end, float value){
        // Ease-out with overshoot: gives start at value 0 and end at value 1, passing beyond end
        // in between (about 1.15 at value 0.8 for 0 to 1).
        float s = 5.00158f;
		end -= start;
        value = value/1 -1;
		return end*(value*value*((s + 1)*value + s) + 1) + start;
	}
}
