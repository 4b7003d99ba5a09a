/*
 * Keeps one persistent billing object that maps store SKUs to point rewards. After a paid purchase
 * it adds the reward to a PlayerPrefs counter. The first instance to wake becomes the shared
 * instance and survives scene loads, and later instances destroy themselves.
 */
using System;
using UnityEngine;

public class BillingManager : MonoBehaviour {

    private static BillingManager	instance_ = null;

	[Serializable]
	public class BillingSetting{
		public string SKU;
		public int GetPoint;
	}

	public BillingSetting[]	mBillingSettings;

	/// <summary>
	///  Base64エンコード済みの公開鍵
	/// </summary>
	public string base64EncodedPublicKey;

	public string PointPrefsKey;

	public int ShopPoint{
		get{
			// The balance is read from PlayerPrefs on every access, with 0 if the key is missing.
			return PlayerPrefs.GetInt( PointPrefsKey, 0 );
		}
		set{
			PlayerPrefs.SetInt( PointPrefsKey, value );
		}
	}
    public static BillingManager instance
	{
		get
		{
			return instance_;
		}
	}

    void Awake()
    {
		if( null == instance )
		{
			instance_ = this;
			DontDestroyOnLoad( this.gameObject );
		}
		else
		{
			Destroy( this.gameObject );
		}
    }

    /// <summary>
    /// アイテムを購入
    /// </summary>
    public void ShowBillingWindow( string _sku )
	{
		for( int n=0; n<mBillingSettings.Length; n++ ){
			if ((mBillingSettings [n].SKU) == _sku ) {
				int point = mBillingSettings [n].GetPoint;
				// Only the first setting whose SKU matches is used, and an unknown SKU starts no
				// purchase. The captured point value is added only when the callback reports paid.
				BillingStore.Purchase( _sku, ( bool paid ) => { if( paid ) ShopPoint += point; } );
				break;
			}
		}
    }

}
