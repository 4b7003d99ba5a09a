/*
 * Gives each object one randomly chosen material at start, shared by every renderer in mObject,
 * and plays a hit sound on collision. The sound is chosen by this object's own tag, not the tag of
 * what it hit, and tags outside the six cases play nothing.
 */
using UnityEngine;

public class MainNormalObject : MainObjectBase {

	public GameObject[] mObject;
	public Material[] mObjectMaterial;

	private void Start()
	{
		// Random.Range with int arguments excludes the upper bound, so the chosen index stays
		// inside mObjectMaterial.
		CalcManager.mCalcInt = Random.Range(0, mObjectMaterial.Length);

		for( int i=0; i < mObject.Length; ++i )
		{
			mObject[i].renderer.material = mObjectMaterial[CalcManager.mCalcInt];
		}
	}

	private void OnCollisionEnter(Collision col)
	{

		switch (tag){
		case "NormalObj" :
			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.OBJ_HIT07);
			break;
		case "PlasticObj" :
			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.OBJ_HIT02);
			break;
		case "WoodenObj" :
			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.OBJ_HIT03);
			break;
		case "MetalObj" :
			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.OBJ_HIT06);
			break;
		case "HeavyObj" :
			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.OBJ_HIT05);
			break;
		case "LightObj" :
			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.OBJ_HIT08);
			break;
		}

	}

}
