using UnityEngine;

/// <summary>
/// Shows one help page at a time from helpList or helpListEnglish, by language. Paging past the end
/// page calls the callback.
/// </summary>
public class HelpManager : SingletonCustom<HelpManager>
{
	/*--------------- serialize変数 ここから ---------------*/
	[SerializeField]
	private GameObject helpObject;	//	ヘルプの親オブジェクト
	[SerializeField]
	private GameObject[] helpList;	//	ヘルプオブジェクトリスト
	[SerializeField]
	private GameObject[] helpListEnglish;	//	ヘルプオブジェクトリスト
	[SerializeField]
	private tk2dSpriteController pageNoSprite;	//  ページ番号
	/*--------------- serialize変数 ここまで ---------------*/
	
	/*--------------- private変数 ここから ---------------*/
	private	int		helpNo;				//	表示番号
	/// <summary>
	/// Inclusive index of the last page shown.
	/// </summary>
	private int		endPageNo;			//	終了ページ番号
	private System.Action callBack;		//	コールバック
	/*--------------- private変数 ここまで ---------------*/

	/*--------------- Unity組み込み関数 ここから ---------------*/
	//	初期化
	private void Start () 
	{
		//	初期値
		helpObject.SetActive(false);
	}
	/*--------------- Unity組み込み関数 ここまで ---------------*/

	/*---------------- public関数 ここから ----------------*/
	/// <summary>
	/// ヘルプを表示する
	/// </summary>
	/// <param name="_startPageNo"> 開始ページ番号</param>
	/// <param name="_endPageNo"> 終了ページ番号</param>
	/// <param name="_isEnabledPageNo"> ページ番号の表示 </param>
	/// <param name="_callBack"> コールバック </param>
	public void ShowHelp(int _startPageNo = 0, int _endPageNo = -1, bool _isEnabledPageNo = true, System.Action _callBack = null)
	{
		// Must be a valid index in the list for the current language.
		helpNo = _startPageNo;

		//	ページ番号を変更
		pageNoSprite.TextureName = "help_page_" + helpNo;
		
		//	ページ番号表示
		pageNoSprite.gameObject.SetActive(_isEnabledPageNo);
		
		//	終了ページ番号
		if ( _endPageNo <= -1 )
		{
			// Measured on helpList even in English, so both lists need the same length for this
			// default.
			_endPageNo = helpList.Length - 1;
		}
		endPageNo = _endPageNo;

		InitHelp();
		
		//	コールバック登録
		callBack = _callBack;
	}
	//	ヘルプを表示
	private void InitHelp()
	{
		//	ヘルプ表示
		if (Define.IsEnglishLanguage())
		{
			helpListEnglish[helpNo].SetActive(true);
		}
		else
		{
			helpList[helpNo].SetActive(true);
		}
		helpObject.SetActive(true);

		//	バナー切り替え
		AdManager.Instance.ShowBanner(AdManager.BANNER_POS.TOP, false);
		// Hides the top banner and shows the bottom one while help is open.
		AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, true);
	}
	
	//	ヘルプを閉じる
	public void ClickCloseHelp()
	{	
		//	現ページのオブジェクトを非表示
		if (Define.IsEnglishLanguage())
		{
			// Hides the current page so the next ShowHelp does not leave two pages visible.
			helpListEnglish[helpNo].SetActive(false);
		}
		else
		{
			helpList[helpNo].SetActive(false);
		}
		
		//	ますオブジェクト
		helpObject.SetActive(false);
		
		//	効果音
		AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);
	}

	//	ヘルプボタンを押して前にすすめる
	public void ClickHelp()
	{
		//	現ページのオブジェクトを非表示
		if (Define.IsEnglishLanguage())
		{
			helpListEnglish[helpNo].SetActive(false);

			// With endPageNo 2 and helpNo 2, this becomes 3, fails the check and closes.
			helpNo++;

			if (helpNo <= endPageNo)
			{
				//	次ページオブジェクト表示
				helpListEnglish[helpNo].SetActive(true);

				//	ページ数
				pageNoSprite.TextureName = "help_page_" + helpNo;
			}
			else
			{
				// Only paging past the end runs the callback; ClickCloseHelp never does.
				CloseHelp();
			}
		}
		else
		{
			helpList[helpNo].SetActive(false);

			helpNo++;

			if (helpNo <= endPageNo)
			{
				//	次ページオブジェクト表示
				helpList[helpNo].SetActive(true);

				//	ページ数
				pageNoSprite.TextureName = "help_page_" + helpNo;
			}
			else
			{
				CloseHelp();
			}
		}
		
		//	効果音
		AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);
		
	}
	/*---------------- public関数 ここまで ----------------*/

	/*---------------- private関数 ここから ----------------*/
	//	ヘルプめくり終了
	private void CloseHelp()
	{
		//	ますオブジェクト
		helpObject.SetActive(false);
		
		//	コールバック処理
		if ( callBack != null )
		{
			callBack();
		}
	}
	/*---------------- private関数 ここまで ----------------*/

	/*-------------------- get/set関数 ここから --------------------*/
	public bool IsShowHelp()
	{
		// Reflects only the parent object's own active flag.
		return helpObject.activeSelf;
	}
	/*-------------------- get/set関数 ここまで --------------------*/
}
