/*
 * Plays a scripted phone chat before a stage. PlayMessage picks a message table for the play mode,
 * and CreateMessage then schedules itself with Invoke for each entry: it spawns the bubble, slides
 * it to its stop anchor and pushes the older bubbles up. After the last entry it waits 3 s and
 * asks the mode-select scene to switch, to ruler select in endless mode and to the main scene
 * otherwise. ClickNextMessageButton skips the wait before the next bubble, and OnDisable cancels
 * the chain and destroys every bubble made.
 */
using UnityEngine;

/// <summary>
/// One scripted chat entry; the tables below are arrays of these, played in order.
/// </summary>
public class MessageInformation
{
    public PhoneMessageManager.MessageType messageType;
	
    //メッセージを表示するまでの時間
    public float delayTime;
    
    //行数
    public int lineNum;

    //メッセージ本文
    public string messageStr;

    //『メッセージを読む』または『クリック』を表示するまでの時間
    public float readDelay;

    public MessageInformation(PhoneMessageManager.MessageType _type, float _delay, int _line, string _message, float _readDelay)
    {
        messageType = _type;
        delayTime = _delay;
        lineNum = _line;
        messageStr = _message;
        readDelay = _readDelay;
    }
}

/// <summary>
/// Owns the Invoke chain. msgInfo, msgObj, messageCount and readTextNo are shared between the
/// invoked methods, so PlayMessage must run before any of them.
/// </summary>
public class PhoneMessageManager : SingletonCustom<PhoneMessageManager> 
{
    public enum MessageType
    {
        GIRL,
        MY,
    }

    //女の子のメッセージのオブジェクト
    [SerializeField] 
    private PhoneMessageScript girlMessageObj;

    //自分のメッセージのオブジェクト
    [SerializeField]
    private PhoneMessageScript myMessageObj;
    
    //停止するアンカー
    [SerializeField] 
    private Transform girlMessageStopAnchor;
    [SerializeField] 
    private Transform myMessageStopAnchor;
    
    //生成位置のアンカー
    [SerializeField] 
    private Transform girlMessageInitAnchor;
    [SerializeField] 
    private Transform myMessageInitAnchor;
    
    [SerializeField]
    private Scene_ModeSelect sceneModeSelect;

    [SerializeField]
    private GameObject maskObj;

    /// <summary>
    /// One slot per entry of the chosen table; slot i holds the bubble for entry i once it has been
    /// created.
    /// </summary>
    private PhoneMessageScript[] msgObj;

    private MessageInformation[] msgInfo;

    /// <summary>
    /// Serves as both the index of the next entry to create and the number of bubbles already made,
    /// which bounds the loops in MoveMessage and OnDisable.
    /// </summary>
    private int messageCount;

    /// <summary>
    /// The entry whose read prompt ShowReadText will show. It is read when the Invoke fires, so it
    /// names the latest bubble created by that moment.
    /// </summary>
    private int readTextNo;

    /// <summary>
    /// True from a bubble's spawn until its slide finishes; ClickNextMessageButton ignores clicks
    /// while it is set.
    /// </summary>
    private bool isMoveMessage;
    #region メッセージデータ

    //初級のメッセージ
    MessageInformation[] beginnerMessageInfo = new MessageInformation[]
    {
        new MessageInformation(MessageType.GIRL, 1.0f, 1, "ねえ、定規かして", 0.0f),
        new MessageInformation(MessageType.MY, 2.5f, 1, "ん？", 0.5f),
        new MessageInformation(MessageType.GIRL, 2.5f, 2, "定規が見当たら" + System.Environment.NewLine + " なくって…", 0.0f),
        new MessageInformation(MessageType.MY, 2.5f, 1, "忘れたの？", 0.1f),
        new MessageInformation(MessageType.GIRL, 1.5f, 1, "かも…", 0.0f),
        new MessageInformation(MessageType.MY, 2.0f, 1, "ちょっと待ってね！", 0.1f),
        new MessageInformation(MessageType.MY, 3.0f, 2, "ええっと、あ！" + System.Environment.NewLine + "あった！", 0.1f),
        new MessageInformation(MessageType.MY, 2.0f, 1, "まってて！", 0.1f),
        new MessageInformation(MessageType.MY, 1.5f, 1, "今届けるよ！", 0.1f),
        new MessageInformation(MessageType.GIRL, 2.0f, 1, "ありがとう", 0.0f),
        new MessageInformation(MessageType.GIRL, 1.5f, 1, "まってる！", 0.0f),
    };

    //中級のメッセージ
    MessageInformation[] intermediateMessageInfo = new MessageInformation[]
    {
        new MessageInformation(MessageType.GIRL, 1.0f, 2, "ねえ、三角定規" + System.Environment.NewLine + "かしてよ", 0.0f),
        new MessageInformation(MessageType.GIRL, 1.5f, 1, "忘れちゃった", 0.0f),
        new MessageInformation(MessageType.MY, 2.0f, 1, "おっけー！", 1.0f),
        new MessageInformation(MessageType.GIRL, 2.2f, 1, "さんきゅ", 0.0f),
        new MessageInformation(MessageType.MY, 1.5f, 1, "すぐいくよ！", 1.5f),
        new MessageInformation(MessageType.MY, 3.5f, 2, "宇宙の果てまで" + System.Environment.NewLine + "届けるよ！", 1.5f),
        new MessageInformation(MessageType.GIRL, 4.0f, 1, "うい", 0.0f),
    };

    //上級のメッセージ
    MessageInformation[] advancedMessageInfo = new MessageInformation[]
    {
        new MessageInformation(MessageType.GIRL, 1.0f, 2, "あのぉ、分度器" + System.Environment.NewLine + "かしてください", 0.0f),
        new MessageInformation(MessageType.MY, 2.5f, 1, "もちろん！", 1.0f),
        new MessageInformation(MessageType.GIRL, 3.0f, 2, "ありがとうござい" + System.Environment.NewLine + "ます！", 0.0f),
        new MessageInformation(MessageType.GIRL, 2.5f, 2, "実は友達に貸した" + System.Environment.NewLine + "ままなんです…", 0.0f),
        new MessageInformation(MessageType.MY, 2.5f, 1, "大丈夫！", 0.1f),
        new MessageInformation(MessageType.MY, 1.5f, 1, "すぐ届けるから！", 0.1f),
        new MessageInformation(MessageType.GIRL, 2.5f, 2, "お手数おかけして" + System.Environment.NewLine + "すみません", 0.0f),
        new MessageInformation(MessageType.MY, 1.5f, 1, "全然いいよ！", 0.1f),
        new MessageInformation(MessageType.GIRL, 2.0f, 1, "お待ちしてます！", 0.0f),
        new MessageInformation(MessageType.MY, 1.5f, 1, "まっててね", 0.1f),
        new MessageInformation(MessageType.GIRL, 2.1f, 1, "はい！", 0.0f),
    };

    //ナラ用メッセージ
    MessageInformation[] endlessMessageInfo = new MessageInformation[]
    {
        new MessageInformation(MessageType.GIRL, 1.0f, 1, "ねえ定規かして", 0.0f),
        new MessageInformation(MessageType.GIRL, 1.5f, 1, "忘れちゃったの！", 0.0f),
        new MessageInformation(MessageType.GIRL, 2.5f, 1, "今すぐに！！", 0.0f),
        new MessageInformation(MessageType.MY, 2.5f, 1, "よろこんで！", 0.1f),
        new MessageInformation(MessageType.GIRL, 2.0f, 1, "急いできてね！", 0.0f),
        new MessageInformation(MessageType.MY, 1.5f, 1, "らじゃ！", 0.1f),
        new MessageInformation(MessageType.GIRL, 2.0f, 1, "ぜったいだよ！！", 0.0f),
        new MessageInformation(MessageType.GIRL, 4.5f, 1, "まだー？", 0.0f),
        new MessageInformation(MessageType.GIRL, 2.5f, 1, "授業始まっちゃう", 0.0f),
        new MessageInformation(MessageType.GIRL, 2.5f, 1, "はやくぅー！！！", 0.0f),
    };

    //死に際くん用メッセージ
    MessageInformation[] veryHardMessageInfo = new MessageInformation[]
    {
        new MessageInformation(MessageType.GIRL, 1.0f, 1, "･･････････。", 0.0f),
        new MessageInformation(MessageType.MY, 2.5f, 1, "どうしたの！？", 1.0f),
        new MessageInformation(MessageType.GIRL, 2.0f, 1, "･･････。", 0.0f),
        new MessageInformation(MessageType.MY, 2.0f, 1, "もしかして…", 0.1f),
        new MessageInformation(MessageType.MY, 1.7f, 1, "定規忘れたの？", 0.1f),
        new MessageInformation(MessageType.GIRL, 3.0f, 1, "････････。", 0.0f),
        new MessageInformation(MessageType.MY, 2.5f, 1, "やっぱり！", 0.1f),
        new MessageInformation(MessageType.MY, 3.0f, 1, "まかせて", 0.1f),
        new MessageInformation(MessageType.MY, 1.7f, 1, "今届けるから！！", 0.1f),
        new MessageInformation(MessageType.GIRL, 2.5f, 1, "･･･。", 0.0f),
        new MessageInformation(MessageType.MY, 1.7f, 1, "急いでいくよ！", 0.1f),
        new MessageInformation(MessageType.GIRL, 3.0f, 1, "･･･。", 0.0f),
        new MessageInformation(MessageType.MY, 2.0f, 1, "ん？心配しないで", 0.1f),
        new MessageInformation(MessageType.MY, 2.0f, 1, "必ず届けるから！", 0.1f),
        new MessageInformation(MessageType.GIRL, 3.5f, 1, "･････。", 0.0f),
    };
    #endregion

    // Use this for initialization
    void Start () 
    {
        // The mask stays hidden until PlayMessage shows it.
        maskObj.SetActive(false);
	}

    //モード選択から引っ張ってくる
    public void PlayMessage()
    {
        // Modes not listed here, such as CHALLENGE, fall back to the beginner table.
        switch (GameSaveData.GetPlayMode())
        {
            case GameSaveData.PlayMode.EASY:
                msgInfo = beginnerMessageInfo;
                break;
            case GameSaveData.PlayMode.NORMAL:
                msgInfo = intermediateMessageInfo;
                break;
            case GameSaveData.PlayMode.HARD:
                msgInfo = advancedMessageInfo;
                break;
            case GameSaveData.PlayMode.ENDLESS:
                msgInfo = endlessMessageInfo;
                break;
            case GameSaveData.PlayMode.VERY_HARD:
                msgInfo = veryHardMessageInfo;
                break;

            default:
                msgInfo = beginnerMessageInfo;
                break;
        }

        // Each call resets the slot array and the count. Every table here is non-empty, which the
        // msgInfo[0] read below relies on.
        msgObj = new PhoneMessageScript[msgInfo.Length];
        messageCount = 0;
        maskObj.SetActive(true);

        // delayTime is the gap before an entry appears, measured from the previous entry's
        // creation; for the first entry it is measured from this call.
        Invoke("CreateMessage", msgInfo[0].delayTime);
    }

    void CreateMessage()
    {
        PhoneMessageScript obj;
        Vector3 createPos;
        Vector3 stopPos;
        // Only girl entries play the message sound effect.
        if (msgInfo[messageCount].messageType == MessageType.GIRL)
        {
            obj = girlMessageObj;
            createPos = girlMessageInitAnchor.position;
            stopPos = girlMessageStopAnchor.position;
            SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.MESSAGE);
        }
        else
        {
            obj = myMessageObj;
            createPos = myMessageInitAnchor.position;
            stopPos = myMessageStopAnchor.position;
        }

        msgObj[messageCount] = (PhoneMessageScript)Instantiate(obj, createPos, Quaternion.identity);
        msgObj[messageCount].transform.parent = transform;
        msgObj[messageCount].ChangeText(msgInfo[messageCount].messageStr);
        // lineNum sizes the bubble; the entries built with a line break use 2.
        msgObj[messageCount].ScaleBack(msgInfo[messageCount].lineNum);

        if (msgInfo[messageCount].messageType == MessageType.GIRL)
        {
            // The girl icon is chosen by the raw play mode value.
            msgObj[messageCount].ChangeIcon((int)GameSaveData.GetPlayMode());
        }
        // Slides the new bubble to its stop anchor in 0.7 s; the completion callback clears
        // isMoveMessage.
        iTween.MoveTo(msgObj[messageCount].gameObject, iTween.Hash(
            "position", stopPos,
            "time", 0.7f,
            "easetype", iTween.EaseType.easeOutCubic,
            "oncomplete", "OnCompleteMoveMessage",
            "oncompletetarget", gameObject
            ));

        isMoveMessage = true;

        readTextNo = messageCount;

        // A readDelay of 0 means no read prompt. Every girl entry in the tables uses 0, so only
        // player entries get one.
        if (msgInfo[readTextNo].readDelay != 0.0f)
        {
            Invoke("ShowReadText", msgInfo[readTextNo].readDelay);
        }


        // Runs before the increment, so MoveMessage lifts only the bubbles made before this one
        // while the new one slides in.
        MoveMessage();
        messageCount++;

        // Example for the beginner table: the first bubble appears at 1.0 s, the second 2.5 s
        // after it and the third 2.5 s after that. After the eleventh entry, the else branch runs
        // instead.
        if (messageCount < msgInfo.Length)
        {
            Invoke("CreateMessage", msgInfo[messageCount].delayTime);
        }
        else
        {
            if (GameSaveData.GetPlayMode() != GameSaveData.PlayMode.ENDLESS)
            {
                Invoke("ChangeMainScene", 3.0f);
            }
            else
            {
                Invoke("ChangeRulerSelectScene", 3.0f);
            }

        }
    }

    void OnCompleteMoveMessage()
    {
        isMoveMessage = false;
    }

    void ShowReadText()
    {
        msgObj[readTextNo].ShowReadText();
    }

    /// <summary>
    /// Each earlier bubble moves 130 units up from its current y over 0.7 s, so a bubble at y 200
    /// heads to 330. Every later message adds another 130.
    /// </summary>
    void MoveMessage()
    {
        for (int i = 0; i < messageCount; i++)
        {
            iTween.MoveTo(msgObj[i].gameObject, iTween.Hash(
                "y", msgObj[i].transform.position.y + 130.0f,
                "time", 0.7f,
                "easetype", iTween.EaseType.easeOutCubic
                ));
        }
    }

    void ChangeMainScene()
    {
        sceneModeSelect.ChangeMainScene();
    }

    void ChangeRulerSelectScene()
    {
        sceneModeSelect.ChangeRulerSelectScene();
    }
    /// <summary>
    /// Cancels pending creation, read prompts and scene changes, then stops and destroys each
    /// created bubble. If PlayMessage never ran, messageCount is 0 and the loop is skipped.
    /// </summary>
    void OnDisable()
    {
        CancelInvoke();
        for (int i = 0; i < messageCount; i++)
        {
            iTween.Stop(msgObj[i].gameObject, "move");
            Destroy(msgObj[i].gameObject);
        }
    }

    /// <summary>
    /// Skips ahead in the chat. A click is ignored while the latest bubble is still sliding.
    /// Otherwise every pending Invoke is cancelled, including any read prompt not yet shown, and
    /// the next entry is created at once, or the scene changes at once after the last entry.
    /// </summary>
    void ClickNextMessageButton()
    {
        if (isMoveMessage)
        {
            return;
        }

        // Without this cancel, the CreateMessage already scheduled would still fire and add a
        // second entry right after the one created here.
        CancelInvoke();

        if (messageCount < msgInfo.Length)
        {
            CreateMessage();
        }
        else
        {
            if (GameSaveData.GetPlayMode() != GameSaveData.PlayMode.ENDLESS)
            {
                ChangeMainScene();
            }
            else
            {
                ChangeRulerSelectScene();
            }
        }
    }
}
