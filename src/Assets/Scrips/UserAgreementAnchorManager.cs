/*
 * Builds the agreement text as a column of TextMesh lines, created only when needed, in Japanese
 * or English depending on Define.IsEnglishLanguage. The distance between the two create anchors
 * sets the line spacing. Awake sizes the line array, moves the scroll-end anchor by the whole
 * column height and computes the visible and fade lengths. Each LateUpdate, UpdateTextAlpha
 * measures each line slot's vertical distance from this transform. Slots inside the visible length
 * are created and shown opaque. Slots within one spacing beyond it are created and faded linearly.
 * Slots farther out stay uncreated or go transparent. CalcManager.mCalcVector3 serves throughout
 * as a shared scratch vector.
 */
using UnityEngine;

public class UserAgreementAnchorManager : MonoBehaviour
{
	public TextMesh mTextPref;
	public Transform mTextCreateAnchor;
	public Transform mTextCreateSpaceAnchor;
	public Transform mTextFadeAnchorTop;
	public Transform mTextFadeAnchorUnder;
	public ScrollManager mScrollManager;
	public GameObject mScrollObj;
	/// <summary>
	/// One slot per text line. A slot stays null until CreateText builds it.
	/// </summary>
	TextMesh[] mText;
	public Transform mScrollEndAnchor;
	/// <summary>
	/// Vertical distance from the first line's anchor to this transform. Lines closer than this are
	/// fully visible.
	/// </summary>
	float mShowLength;
	/// <summary>
	/// Equal to one line spacing, so the fade band is exactly one line deep.
	/// </summary>
	float mFadeLength;
	float mTextPos;
	Color mTextColor;

	string[] mTextJP = {
		"第1条（利用規約について）",
		"1.アプリ利用規約（以下、「本利用規約」とします）は、",
		"　株式会社brimelia（以下、「当社」とします）が",
		"　モンスターダッシュ（以下、「本アプリ」とします）上で",
		"　提供するコンテンツをアプリ利用者（以下、「ユーザー」",
		"　とします）が利用する一切の行為に適用されるものとします。",
		"2.本利用規約は本アプリの利用についての条件を定めるものです。",
		"　ユーザーは本利用規約に基づき本アプリを利用するものと",
		"　します。",
		"3.当社は当社独自の判断において本利用規約の記載内容を",
		"　任意の理由で変更することができるものとします。",
		"4.ユーザーが本アプリのコンテンツを利用する場合、",
		"　本利用規約の記載内容に同意したものとみなします。",
		"第2条（利用条件等）",
		"1.ユーザーは、自己の責任において本アプリをユーザーの",
		"　スマートフォン等（以下、「携帯端末」とします）に",
		"　ダウンロードし、インストールするものとします。",
		"2.ユーザーは、本アプリのダウンロードを完了し、",
		"　その利用を開始することが可能になった時点から",
		"　本アプリを利用することができます。",
		"　本アプリは該当携帯端末のみにダウンロードおよび",
		"　インストールできるものとします。",
		"3.本アプリの著作権その他の権利は、当社に帰属します。",
		"　本規約は、明示的に定めがある場合を除き",
		"　ユーザーに本アプリの著作権その他いかなる権利も",
		"　移転することを許諾するものではありません。",
		"4.ユーザーは本アプリ内通貨等につき、本アプリによって",
		"　定められた範囲の利用権を有するのみであるものとします。",
		"5.ユーザーは、以下の行為を行ってはならないものとします。",
		"　　5-1.本アプリをリバースエンジニアリング、逆アセンブル、",
		"　　　　逆コンパイル、その他アプリのソースコードや構造を",
		"　　　　解析するような行為。",
		"　　5-2.当社が本来意図しない動作を利用して本アプリにて",
		"　　　　利益を得ようとする行為。",
		"　　5-3.本アプリを複製、貸与、譲渡、改変、その他",
		"　　　　ソフトウェアと結合等する行為。",
		"　　5-4.本アプリに組み込まれているセキュリティに関する",
		"　　　　コードおよびデバイスを破壊する行為。",
		"　　5-5.その他、本アプリに関して当社が有する権利を",
		"　　　　侵害する行為",
		"　　5-6.その他、当社が本アプリ利用に関して不適切と",
		"　　　　判断する行為。",
		"6.ユーザーが本利用規約のいずれかの条項に違反した場合、",
		"　当社はユーザーに対し何時でも本利用規約に基づき",
		"　本アプリの利用を終了させることができます。",
		"　またその場合、当社はユーザーに対して何ら責任を",
		"　負うものではありません。",
		"第3条（免責）",
		"1.当社は本アプリの利用により発生したユーザーの損害に",
		"　ついては一切の賠償責任を負いません。",
		"2.ユーザーが本アプリを利用することにより第三者に対して",
		"　損害を与えた場合、ユーザーは自己の費用と責任において",
		"　これを賠償するものとします。",
		"3.当社は本アプリに発生した不具合、エラー、障害等により",
		"　引き起こされた損害について一切の賠償責任を負いません。",
		"4.当社は、本アプリのバグその他不具合を修正、改良または",
		"　改善する義務は負いません。",
		"5.本アプリが何らかの外的要因においてデータ破損等の問題を",
		"　引き起こした場合、当社はその責任を負いません。",
		"第4条（法律の適用及び裁判管轄）",
		"1.本利用規約は、日本法に準拠し、日本法によって",
		"　解釈されるものとします。",
		"2.本利用規約に関する紛争に関しては、名古屋地方裁判所",
		"　または名古屋簡易裁判所を第一の専属的合意管轄裁判所",
		"　とします。",
	};

	string[] mTextEN = {
		"Article 1 (About the User Agreement) ",
		"1. This User Agreement shall cover all acts of the user of ",
		"   this application (Monster Dash), contents offered by  ",
		"   Sample Works Co., Ltd. ",
		"2. This User Agreement outlines the use of this application. ",
		"   The user shall use this application based of this  ",
		"   User Agreement. ",
		"3. We (Sample Works Co., Ltd.) have the right to chage the ",
		"   contents of this User agreement based on our judgments. ",
		"4. When the user uses this application, thay ar agreeing to ",
		"   to all contents listed in this User Agreement.  ",
		"Article 2 (Conditions of use) ",
		"1. The user is responsible for downloading and installing ",
		"   this application on their smartphone. ",
		"2. The user may use this application after successfully ",
		"   downloading and installing this application. ",
		"   This application may be downloaded and installed on  ",
		"   supported smartphone. ",
		"3. The user dose not hold any rights to use any of the  ",
		"   copyrighted content, only when stated otherwise. ",
		"4. In application currency can only be used at the prices ",
		"   defined by this application. ",
		"5. The user is not allowed to do any of the following. ",
		"   5-1 Reverse engineer, assemble, compile, or use any of  ",
		"       this applications source code. ",
		"   5-2 Use this application for monetary gain that we did ",
		"       not originally aim for. ",
		"   5-3 The act of re-releasing, transferring, modifying of ",
		"       this application ",
		"   5-4 Violate the security of this application or the ",
		"       device this application is running on. ",
		"   5-5 Violating any of the rights he have concerning ",
		"       this application ",
		"   5-6 In addition we deem what actions are inappropriate ",
		"       of this application ",
		"6. If a user violates anything in this User Agreement we ",
		"   reserve the right to terminate that users ability to use  ",
		"   this application and any responsibilities we have towards ",
		"   the user.  ",
		"Article 3 (Disclaimer) ",
		"1. We assume no liability for any damages to the users ",
		"   device when operating this application ",
		"2. The user assumes all liability when third parties are ",
		"   damaged as this is the responsibility of the user ",
		"3. We assume no liability for any damages caused by  ",
		"   defects, errors or crashes in this application. ",
		"4. We are under no obligation to improve or fix any part ",
		"   of this application. ",
		"5. We do not take responsibility of any data corruption ",
		"   or loss while using this application ",
		"Article 4 (Jurisdiction and applicable law) ",
		"1. This user agreement shall be governed by Japanese law ",
		"   and interpreted by the laws of Japan. ",
		"2. Any conflicts with this User Agreement should be taken up ",
		"   with the Nagoya high court ",
	};
	// Use this for initialization
	void Awake()
	{
		if( Define.IsEnglishLanguage() ){
			mText = new TextMesh[mTextEN.Length];
		}else{
			mText = new TextMesh[mTextJP.Length];
		}
		// Computes the y of the last line, which sits spacing times (count - 1) from the first.
		CalcManager.mCalcVector3 = mTextCreateAnchor.position;
		CalcManager.mCalcVector3.y 
						= CalcManager.mCalcVector3.y - ( mTextCreateAnchor.position.y - mTextCreateSpaceAnchor.position.y ) * ( mText.Length - 1 );
		// Shifts the scroll-end anchor by the column's span. With spacing 40 and 60 lines, it
		// moves 2360 along y.
		mScrollEndAnchor.position += ( mTextCreateAnchor.position - CalcManager.mCalcVector3 );
		mShowLength = mTextCreateAnchor.position.y - transform.position.y;
		mFadeLength = mTextCreateAnchor.position.y - mTextCreateSpaceAnchor.position.y;
		UpdateTextAlpha();
	}

	/// <summary>
	/// Running in LateUpdate lets the alpha reflect any movement made during this frame's Update
	/// calls.
	/// </summary>
	public void LateUpdate()
	{
		UpdateTextAlpha();
	}

	// Update is called once per frame
	public void UpdateTextAlpha()
	{
		for (int i = 0; i < mText.Length; i++) {
			CalcManager.mCalcVector3 = mTextCreateAnchor.position;
			CalcManager.mCalcVector3.y 
						= CalcManager.mCalcVector3.y - ( mTextCreateAnchor.position.y - mTextCreateSpaceAnchor.position.y ) * i;
			// Slot i's y is the first anchor's y minus i spacings. Only the absolute distance from
			// this transform counts.
			mTextPos = Mathf.Abs(CalcManager.mCalcVector3.y - transform.position.y);
			if( mTextPos >= mShowLength ){ 
				//生成
				if( mTextPos <= mShowLength + mFadeLength ){
					CreateText(i);
				}
				if( mText[i] != null ){
					mTextColor = mText[i].color;
					// Alpha falls linearly across the fade band. With show 300, fade 40 and
					// distance 320, alpha is 1 - 20/40 = 0.5. Past 340 it is 0.
					mTextColor.a = ( mTextPos - mShowLength > mFadeLength ) ? 0 : 1 - ( mTextPos - mShowLength ) / mFadeLength;
					mText[i].color = mTextColor;
				}
			} else {
				// A slot inside the visible length is always created and forced fully opaque.
				CreateText(i);
				mTextColor = mText[i].color;
				mTextColor.a = 1;
				mText[i].color = mTextColor;
			}
		}
	}

	public void ClickCloseButton()
	{
		// Clicks during a scene fade are ignored. Closing only deactivates this object, so the
		// created lines are kept.
		if( SingletonCustom<SceneManager>.Instance.GetFadeFlg() ){
			return ;
		}
		gameObject.SetActive(false);
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);
	}

	/// <summary>
	/// Returns at once for an existing line, so the per-frame calls from UpdateTextAlpha create
	/// each line only once.
	/// </summary>
	void CreateText( int _textNo )
	{
		if( mText[_textNo] != null ){
			return ;
		}
		// Both branches place the line at its slot position and parent it to mScrollObj so it
		// moves with that object. They differ only in which language array supplies the text.
		if( Define.IsEnglishLanguage() ){
			CalcManager.mCalcVector3 = mTextCreateAnchor.position;
			CalcManager.mCalcVector3.y 
						= CalcManager.mCalcVector3.y - ( mTextCreateAnchor.position.y - mTextCreateSpaceAnchor.position.y ) * _textNo;
			mText[_textNo] = Instantiate( mTextPref, CalcManager.mCalcVector3, Quaternion.identity ) as TextMesh;
			mText[_textNo].transform.parent = mScrollObj.transform;
			mText[_textNo].text = mTextEN[_textNo];
		}else{
			CalcManager.mCalcVector3 = mTextCreateAnchor.position;
			CalcManager.mCalcVector3.y 
						= CalcManager.mCalcVector3.y - ( mTextCreateAnchor.position.y - mTextCreateSpaceAnchor.position.y ) * _textNo;
			mText[_textNo] = Instantiate( mTextPref, CalcManager.mCalcVector3, Quaternion.identity ) as TextMesh;
			mText[_textNo].transform.parent = mScrollObj.transform;
			mText[_textNo].text = mTextJP[_textNo];
		}
	}
}
