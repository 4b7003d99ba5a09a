/*
 * Shows short chat bubbles during play. PlayMessage picks a random line for the requested kind and
 * the current girl index, then a coroutine spawns a bubble prefab, slides it up and schedules its
 * removal. Each side has at most one bubble: girl bubbles for START_GIRL, MAIN and DROP_GIRL, and
 * player bubbles for START_MY and DROP_MY. A new bubble replaces the old one on its side. The girl
 * line pools are jagged arrays indexed by the girl index, while the player pools are shared by
 * every mode.
 */
using UnityEngine;
using System.Collections;

public class WordsManager : SingletonCustom<WordsManager> 
{  
    /// <summary>
    /// MAIN goes to the girl side and uses mainWords with no spawn delay. The _GIRL or _MY suffix
    /// on the other kinds decides which side's prefab, anchor and line pool are used.
    /// </summary>
    public enum MessageType
    {
        START_GIRL,
        START_MY,
        MAIN,
        DROP_GIRL,
        DROP_MY,
    }

    /// <summary>
    /// Girl bubble prefab; each clone is placed at girlMsgInitAnchor and parented under this
    /// object.
    /// </summary>
    [SerializeField]
    private PhoneMessageScript girlMessageObj;
    
    [SerializeField]
    private PhoneMessageScript myMessageObj;

    /// <summary>
    /// Spawn points for the bubbles. Each bubble rises 150 units above its anchor, so the anchor
    /// sets both where a bubble appears and where it stops.
    /// </summary>
    [SerializeField]
    private Transform girlMsgInitAnchor;
    
    [SerializeField]
    private Transform myMsgInitAnchor;

    /// <summary>
    /// The current bubble on each side. Unity's overloaded bool test treats a destroyed object as
    /// false, so the if(obj) checks below also skip bubbles that were already destroyed.
    /// </summary>
    private PhoneMessageScript msgGirlObj;
    private PhoneMessageScript msgMyObj;

    /// <summary>
    /// Row index into the girl pools, set on each PlayMessage call. The coroutine reads it again
    /// after any delay when it passes it to ChangeIcon.
    /// </summary>
    private int girlType;
    #region 外部から呼ばれる

    public void PlayMessage(MessageType _type)
    {
        // In challenge mode only the two start kinds get through; MAIN, DROP_GIRL and DROP_MY
        // return before any bubble is made.
        if (GameSaveData.GetPlayMode() == GameSaveData.PlayMode.CHALLENGE)
        {
            if (_type == MessageType.MAIN || _type == MessageType.DROP_GIRL || _type == MessageType.DROP_MY)
            {
                return;
            }
        }
        
        // The row index is the play mode value, except in challenge mode, which uses the challenge
        // girl mode value. Either value must fall within the six rows of each girl pool, or the
        // lookup below throws.
        girlType = (int)GameSaveData.GetPlayMode();
        if (GameSaveData.GetPlayMode() == GameSaveData.PlayMode.CHALLENGE)
        {
            girlType = (int)GameSaveData.GetChallengeGirlMode();
        }


        string[] words;
        switch (_type)
        {
            case MessageType.START_GIRL:
                words = startGirlWords[girlType];
                break;
            case MessageType.START_MY:
                words = startMyWords;
                break;
            case MessageType.MAIN:
                words = mainWords[girlType];
                break;
            case MessageType.DROP_GIRL:
                words = dropGirlWords[girlType];
                break;
            case MessageType.DROP_MY:
                words = dropMyWords;
                break;

            // Only reached for a value outside the five defined kinds; it falls back to the girl
            // start pool.
            default:
                words = startGirlWords[girlType];
                break;
        }

        // Random.Range with int arguments excludes the upper bound, so a pool of 3 yields index 0,
        // 1 or 2. A one-entry pool always gives its single line, and an empty pool would throw on
        // the index.
        string msg = words[Random.Range(0, words.Length)];
        StartCoroutine(CreateMessage(_type, msg));
    }
    #endregion

    #region 内部処理
    /// <summary>
    /// Builds one bubble on the side chosen by the kind. Both branches follow the same steps with a
    /// different prefab, anchor and field, but only the girl side can wait and sets an icon.
    /// </summary>
    private IEnumerator CreateMessage(MessageType _type, string _message)
    {
        if (_type != MessageType.DROP_MY && _type != MessageType.START_MY)
        {
            if (_type == MessageType.DROP_GIRL || _type == MessageType.START_GIRL)
            {
                // START_GIRL and DROP_GIRL wait 0.5 s before spawning, while MAIN spawns at once.
                // The old girl bubble is removed after this wait, so it stays visible during it.
                yield return new WaitForSeconds(0.5f);
            }

            // The old bubble is removed and its pending destroy is cancelled to keep one girl
            // bubble at a time. Without the cancel, the earlier 2.5 s timer would remove the new
            // bubble early.
            if (msgGirlObj)
            {
                Destroy(msgGirlObj.gameObject);
                CancelInvoke("DestroyGirlMessage");
            }

            Vector3 createPos = girlMsgInitAnchor.position;
            Vector3 stopPos = girlMsgInitAnchor.position;
            // With the anchor at y 100, the bubble spawns at 100 and stops at 250, reaching it in
            // 0.7 s with a cubic ease-out.
            stopPos.y += 150.0f;
            msgGirlObj = (PhoneMessageScript)Instantiate(girlMessageObj, createPos, Quaternion.identity);
            msgGirlObj.transform.parent = transform;
            msgGirlObj.ChangeText(_message);
            // Bubbles from this manager always use the one-line size.
            msgGirlObj.ScaleBack(1);
            // The flag is true only for DROP_GIRL and goes with the girl row index.
            msgGirlObj.ChangeIcon(girlType, _type == MessageType.DROP_GIRL);
            iTween.MoveTo(msgGirlObj.gameObject, iTween.Hash(
                "position", stopPos,
                "time", 0.7f,
                "easetype", iTween.EaseType.easeOutCubic
                ));

            // The bubble is removed 2.5 s after spawning, unless a newer bubble on the same side
            // replaces it first.
            Invoke("DestroyGirlMessage", 2.5f);
        }
        else
        {
            // The player side spawns with no wait and no icon change; otherwise it follows the
            // same replace, rise and timed removal as the girl side.
            if (msgMyObj)
            {
                Destroy(msgMyObj.gameObject);
                CancelInvoke("DestroyMyMessage");
            }

            Vector3 createPos = myMsgInitAnchor.position;
            Vector3 stopPos = myMsgInitAnchor.position;
            stopPos.y += 150.0f;
            msgMyObj = (PhoneMessageScript)Instantiate(myMessageObj, createPos, Quaternion.identity);
            msgMyObj.transform.parent = transform;
            msgMyObj.ChangeText(_message);
            msgMyObj.ScaleBack(1);
            iTween.MoveTo(msgMyObj.gameObject, iTween.Hash(
                "position", stopPos,
                "time", 0.7f,
                "easetype", iTween.EaseType.easeOutCubic
                ));
            Invoke("DestroyMyMessage", 2.5f);
        }
    }

    /// <summary>
    /// Runs only through Invoke; the check covers a bubble that a replacement has already
    /// destroyed.
    /// </summary>
    private void DestroyGirlMessage()
    {
        if (msgGirlObj)
        {
            Destroy(msgGirlObj.gameObject);
        }
    }

    private void DestroyMyMessage()
    {
        if (msgMyObj)
        {
            Destroy(msgMyObj.gameObject);
        }
    }

    #endregion

    // 本編
    string[][] startGirlWords = new string[][]{
        // 初級
        new string[]{
            "待ってるよ！"
        },
    
        // 中級
        new string[]{ 
            "はやくね！"
        },
        
        // 上級
        new string[]{ 
            "お待ちしています",
        },

        new string[]{ 
            "待ってます",
        },

        new string[]{ 
            "待ってます",
        },

        // 死に際くんステージ
        new string[]{ 
            "･････。",
        },
    };

    /// <summary>
    /// Each girl pool has six rows, and girlType picks the row. startGirlWords, mainWords and
    /// dropGirlWords must keep the same row count and order so that one index means the same girl
    /// in all three.
    /// </summary>
    string[][] mainWords = new string[][]{
        // 初級
        new string[]{
            // 共通       
            "まだかなぁ",
            "授業始まっちゃうよー",
            "何してるのー？",
            "いい天気だね",
            "調子はどう？",
            "テスト勉強してる？",
            "なんか今日はいい気分",
            "もうすぐかなー？",
            "まってるね！",
            "頑張ってね",
            "充電きれそうだよ",
            "今週末は晴れるって！",
            "定規どうかな？",
            "ごめんね",
            "どうしたの？",
            "今日はサンドイッチだょ",
            "お腹すいたなぁ",
            "今どこにいるの？",
            "あ、先生きた",
            "最近調子がいいんだ",
            "話すの久しぶりだね",
            "どうしたの？",
            "返事してくれないの？",
            "昨日カレー作ったんだよ",
            "定規楽しみだなー",

            // 対応
            "そこを右ね",
            "そこを左ね",
            "そこをまっすぐ！",
            "慎重にね",
            "うんうん",
            "そう行くと思ってた",
            "そっちでいいの？",
            "順調？",
            "先は長いよ",
            "大丈夫頑張って！",
            "だよね",
            "そっちは危険だよ",
            "来週テストだよね",
            "あっ、窓の外！",
            "なんでもないよ",
        },

        // 中級
        new string[]{ 
            // 共通
            "ねぇ、まだぁ",
            "もう帰りたいなぁ",
            "お腹すいたなぁ",
            "なかなか来ないなぁ",
            "定規忘れちゃったんだよね",
            "ねぇねぇ、何してるの？",
            "他の子から借りようかなー",
            "がんばれ！",
            "よろしくね！",
            "ふぁーー",
            "ねえ、どうしたの？",
            "まだなのー",
            "忘れてない？",
            "ひまー",
            "やばい！",
            "えっ、なになに？！",
            "何か言った？",
            "来週からテストだよぉ；",
            "マッサージに行きたいなぁ",
            "最近どう？",
            "笑える",
            "最近元気なくない？",
            "その発想はなかったょ",
            "この間の漫画読んだ？",
            "レッツゴー！",
            "返事してよ",
            "宇宙っていつ始まったんだろ",

            // 対応   
            "そこを右！",
            "そこを左！",
            "そこをまっすぐ！",
            "なるほどー",
            "そうきたかー",
            "週末あいてる？",
            "だよねー",
            "大丈夫なの？",
            "ほんとに来てる？",
            "しょうがないなー",
            "だから言ったのにー",
            "まだかなー",
            "早くしてね",
            "テスト勉強してる？",
            "来週テストだねー",
            "そう行くよねー",
            "借りてる漫画返さないとね",
            "よろしくぅ",
            "いい感じ",
            "今日ひま？",
        },
        
        // 上級
        new string[]{ 
            // 共通
            "調子はどうですか？",
            "良い天気ですね",
            "少し眠たいです",
            "テスト勉強は順調ですか？",
            "いまどのへんですか？",
            "頑張ってくださいね！",
            "その調子です！",
            "見直しました！",
            "楽しみにしてますね！",
            "大丈夫ですか？",
            "今日は暖かいですね♪",
            "風が気持ちいいです",
            "少しお腹すきました",
            "今日お弁当作ってきたんです",
            "昨日のドラマみました？",
            "携帯の充電が切れそうです",
            "あのう、まだでしょうか？",
            "いまどちらですか？",
            "ファイトです！",
            "応援してます！",
            "何か嫌な予感がします",
            "信じています",
            "分度器忘れてしまいました",

            // 対応
            "そこを右です！",
            "そこを左です！",
            "そこでジャンプです！",
            "良い感じです",
            "そこはまっすぐです！",
            "その気持ちが嬉しいです",
            "迷ってませんか？",
            "聞こえてますか？",
            "届いてますか？",
            "来週テストですね",
            "ハトって可愛いですよね",
            "ですよね",
            "あっ、窓の外に猫さんです",
           
        },
        
        new string[]{ 
            // 共通
            "ふふ",
            "楽しみだなぁ",
            "なんかひまだなぁ",
            "風が気持ちいいなぁ",
            "なんか肩こるなぁ",
            "がんばってね！",
            "いい感じ！",
            "そうそう！",
            "そこでジャンプ！",
            "どうしたの？",
            "あっ、そうだ！",
            "わたしの事どう思う？",
            "ふぅーー",
            "早く会いたいな",
            "すごいね！",
            "どこか遠くへいきたいな",

            // 対応
            "慎重にね！",
            "あぶない！",

            "そこを右だよ",
            "そこを左だよ",
            "まっすぐいこう！",
            "少し寂しいな",
            "無理しないでね",
            "待ってるね",
            "どんな定規かな",
            "来週テストだよ",
            "テストはばっちり？",
            "このあと空いてる？",
            "なんか照れるね",
            "定規わすれちゃった",
            "南の島にいきたいな",
            "ちょっと眠いかも",
            "やさしいね",
            "ありがとう",
        },

        // ナラ
        new string[]{
            string.Empty,
        },

        // 死に際くん
        new string[]{
            "･･････。",
            "･･･。",
            "･･････････。",
        }
    };
    string[][] dropGirlWords = new string[][]{
        // 初級
        new string[]{
            "あーあ",
            "そんなぁ、、",
            "はぁ、、",
            "もぅ、、",
            "なんでぇ、、",
            "もういい、、",
            "定規、、、",
            "届けてくれないの？",
        },
    
        // 中級
        new string[]{ 
            "あちゃー",
            "もうーー",
            "何やってるのー",
            "ないよねー",
            "がっかりだょ",
            "嘘！？",
            "は？",
            "どーしよ、、",
            "もういいよ",
            "えっ、マジで、、",
            "なんで？？",
            "意味わかんない",
            "まさかねー",
            "あのさあ、、",
            "期待して損したよ",
            "届けてくれるって言ったよね",
        },
        
        // 上級
        new string[]{ 
            "何やってるんですか！",
            "今日は厄日みたいですね",
            "残念です",
            "もう結構です",
            "冗談ですよね、、",
            "嘘ですよね、、",
            "嫌な予感があたりました",
            "責任とってくれますか",
            "期待はずれです",
            "怒りますよ",
        },
        
        new string[]{ 
            "定規、、、",
            "えーーーー",
            "えっと、あのぉ、、",
            "しょうがないよね",
            "あーぁ",
            "さみしいな",
            "そっか、、",
            "えぇっ？！",
        },

        // ナラ
        new string[]{
            string.Empty,
        },

        // 死に際くん
        new string[]{
            "････････。",
            "････････････。",
            "･･････････････。",
        }
    };

    /// <summary>
    /// Player start lines, shared by every mode and not indexed by girlType.
    /// </summary>
    string[] startMyWords = new string[]{
        "いまいくよ！",
        "まっててね！",
        "いくぞー！",
        "届けるからねー",
        "よーし！",
        "さて、いくぞー！",
        "まっててねぇー",
        "すぐに届けるよ！",
    };
    
    /// <summary>
    /// Player drop lines, shared by every mode; never shown in challenge mode, where DROP_MY
    /// returns early.
    /// </summary>
    string[] dropMyWords = new string[]{
        "うわあああああああああ",
        "そんなーー",
        "ばかなーーーーーー",
        "嘘だ！！！！！",
        "ぐはっ",
        "ちくしょおおおおおお",
        "ぎゃーーーーーーーーー",
        "おわーーーーーー",
        "はぁ、、、",
        "ごめんね、、",
        "そんなバカなーー",
        "もうちょっとだったのにー",
        "ごめん！",
        "ゆるして！",
        "ははっ、、、",
        "うそだろ、、",
        "まじかよおおお",
        "まじかーーーー",
        "にゃすううううう",
        "まっててねーーーー",
        "ま、まじか、、",
        "あーあ。。",
        "おいおいおい",
        "ちょ、ちょっとまって",
        "手がすべったぁぁぁ",
        "じょ、定規がああああ",
        "なんでこんなことにー",
        "負けらんねー",
    };
}
