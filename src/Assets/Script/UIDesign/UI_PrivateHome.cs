/*
 * Screen for the free private-home gacha, built as a base class. Virtual hooks supply the title,
 * messages, character animation, pull count, material use, tier roll, effect position and an
 * after-result action, so derived screens can reuse the flow. OnStart sets up a commentary window
 * that speaks a random line on touch or on a timer, and wires the close and run buttons. Move
 * polls the free-pull counter each frame and either enables the run button or shows a countdown. A
 * run rolls one treasure tier per pull, registers the drops, consumes the pulls and saves. It then
 * plays the chest effect while blocking input, and opens the result screen after a delay that
 * grows with the pull count.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UI_PrivateHome : UIBase
{
    [SerializeField]
    private UIButton CloseButton;

    [SerializeField]
    protected UIButton RunButton;//探索

    [SerializeField]
    private UILabel TimeLabel;//時間が入ってるラベル（自動探索したら引くから変数で持っておこう_

    [SerializeField]
    private tk2dSpriteAnimator originalTreasure;//デーブル上にある宝箱
    [SerializeField]
    private GameObject treasureEffectWindow;//エフェクト出す親
    [SerializeField]
    private GameObject notTouchWindow;

    [SerializeField]
    private List<tk2dSpriteAnimationClip> animationClip;//宝箱のアニメーションに対応

    public const int MAX_DROP = 10;//マックスだそうぜ
    PrivateHomeDropEffect privateHomeDropEffect;//エフェクトアチッチ

    #region　コメンタリー関連
    protected CommentaryWindow commentaryWindow;
    #endregion

    #region　どこから来たかによって提示するメッセージを変える
    protected int GachaNum = 0;//でたガチャの回数。結果画面に知らせていくから
    #endregion

    bool isResultClose;
    #region OnStart

    //すたーとも
    public override void OnStart(UIManager manager)
    {
        // The input blocker starts hidden; GoRun shows it during the effect and RunEffectEnd hides
        // it again.
        notTouchWindow.gameObject.SetActive(false);

        privateHomeDropEffect = new PrivateHomeDropEffect(originalTreasure, treasureEffectWindow);
        commentaryWindow = manager.CreateCommentaryWindow(this.gameObject);

        string title = TitleName();
        commentaryWindow.SettingCommentary(title, FirstMsg());//ビギニング
        // Messages and titles are fetched once here. The handlers pick one index from
        // randomText.Length and use it in both arrays, so an override must return arrays of equal
        // length (10 here); a shorter title array throws.
        string[] randomText = RandomMsg();
        string[] randomTitle = RandomTitle();

        //タッチしたらランダムで喋る
        commentaryWindow.OnTouchEvent += () =>
        {
            int messageNum = UnityEngine.Random.Range(0, randomText.Length);
            commentaryWindow.SettingCommentary(randomTitle[messageNum], randomText[messageNum]);
        };

        //タイマーでも喋る
        commentaryWindow.OnTimeEvent += () =>
        {
            int messageNum = UnityEngine.Random.Range(0, randomText.Length);
            commentaryWindow.SettingCommentary(randomTitle[messageNum], randomText[messageNum]);
        };

        //!!いろんなとこから来るからアニメーションの指定ができるようにしたげた
        SettingCharaAnime();

        base.OnStart(manager);

        type = UIEnum.UI_TYPE.UI_PRIVATE_HOME;

        CloseButton.onClick.Clear();
        CloseButton.onClick.Add(new EventDelegate(() =>
        {
            // Closing returns to the gacha selection menu.
            UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_TOP_GACHA_SEL);
            this.Close();
        }));

        RunButton.onClick.Clear();
        RunButton.onClick.Add(new EventDelegate(() =>
        {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.button5, false, 1.0f, 0.8f);
            // Each run uses the full number of pulls that GetMaxGachaNum returns, not a single
            // pull.
            GoRun(GetMaxGachaNum());
        }));

    }
    #endregion

    #region きゃらアニメ
    protected virtual void SettingCharaAnime()
    {
        commentaryWindow.SettingCharaAnime("Home_Gacha1");
    }
    #endregion

    #region メッセージ系OnStart
    protected virtual string TitleName()
    {
        return "民家ガチャ";

    }
    protected virtual string FirstMsg()
    {
        return "こ、これはこれはゆうしゃどの！このようなぼろ家にいちいち来なくてもよいぞい！" +
            "さっさと魔物退治に行って欲しいぞい！";
    }

    protected virtual String[] RandomMsg()
    {
        String[] sessage = {
                    "すでに手に入れたどうぐを手に入れるとLvが上がるらしいぞい。やくそうのLvが上がったところでたかが知れてるがなぁ",
                    "ひぃー！これ以上家を荒らさないでくれぇー！",
                    "そ、それは婆さんとの思い出の品！もっていかんでくれぇ〜！",
                    "家を荒らすのは1時間に1回までと法律で決まっておる。遠慮して荒らしてほしいぞい",
                    "うちで手に入るのはやくそうとか毒消し草とかしょぼいものだけ！う、うそではない！だからあらすのはやめるぞい！",
                    "うう・・ゆうしゃ税をとられるだけじゃなく家まで荒らされるとは・・もう年金もない！わしはおしまいだぞい！",
                    "民家の「探索権」（ガチャ）は1時間1回　最大10回分までたまるようになってるぞい。いちいち探索するのも面倒だろうし遠慮してもよいぞい",
                    "こんなにうちを荒らしたんだからせめて魔王くらいはやっつけてほしいぞい！",
                    "ゆうしゃといっても盗賊と変わらん！嫌王が無能だからわしら民衆がわりを食うぞい。あっいまのはないしょ！告げ口はやめてほしいぞい！",
                    "嫌王の代になってからこの国はいいことは何もないぞい",
                    };

        return sessage;
    }

    protected virtual string[] RandomTitle()
    {
        string[] title ={
                         "どうぐのLvアップ",
                         "民の悲鳴",
                         "民の悲鳴2",
                         "探索は1時間一回",
                         "どうぐをどんどん集めよう",
                         "ゆうしゃ税",
                         "探索は10回分たまる",
                         "民の願い",
                         "国王への悪口",
                         "国王への悪口2",
                     };
        return title;
    }
    #endregion

    public override void Move()
    {
        base.Move();

        //1時間たったかチェック
        SaveLoad.GachaData.UpdateFreeGachaNUM();

        //1時間経った！タッチできる状態じゃないと
        if (SaveLoad.GachaData.IsFreeGachaOk())
        {
            // Colour tag followed by the stored count of free pulls.
            TimeLabel.text = "[0033ff]" + SaveLoad.GachaData.GetFreeGachaNum() + "回探索可能です。";

            RunButton.enabled = true;
            RunButton.GetComponent<UISprite>().color = new Color(1.0f, 1.0f, 1.0f);
        }
        else
        {

            TimeSpan timeSpan = SaveLoad.getRestTimeSpan((int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_FREE_GACHA);

            // hour works out to -Hours, and minutes and seconds count down from 59. For a timeSpan
            // of 0:12:30 the label reads 0:47:29.
            int hour = 1 - timeSpan.Hours - 1;
            int sec = 59 - timeSpan.Seconds;
            int min = 59 - timeSpan.Minutes;

            // PadLeft keeps two digits, so 5 becomes 05.
            string minStr = min.ToString().PadLeft(2, '0');
            string secStr = sec.ToString().PadLeft(2, '0');
            TimeLabel.text = "[ff0000]次の探索できる時間 あと " + hour + ":" + minStr + ":" + secStr;

            RunButton.enabled = false;
            RunButton.GetComponent<UISprite>().color = new Color(0.5f, 0.5f, 0.5f);
        }
    }

    /// <summary>
    /// 探索任せた！フィーバータイムの始まり始まり〜
    /// </summary>
    /// <param name="numRandom">回す回数。固定や。</param>
    protected virtual void GoRun(int numRandom)
    {

        //増えるアイテム情報記憶
        MakeSpecialItemParameterWindow.MemoryBeforeItemData();

        // RandomTreasureKind returns 0 to 3 and indexes this list, so it needs at least four
        // entries.
        List<CsvLoadBase.DropData> drops = uiManager.GetHomeManager().HomeDropMasterData.GetPrivateHomeDrop();//ドロップ情報持ってこい
        List<int> getKindList = new List<int>();//どの種族が抽選されたか記憶するやつ

        // Clears the previous run's results so the result screen shows only this run's drops.
        UIManager.getInstance().ClearItemResultData();

        for (int i = 0; i < numRandom; i++)//設定された数回す
        {
            int kind = RandomTreasureKind();//種族決定
            // Each pull hands the chosen tier's random and fixed treasure lists to
            // TreasureBoxManager; the tier is also recorded for the effect.
            TreasureBoxManager.GetInstance().SettingGiveDropTreasure(drops[kind].TreasureDataList, drops[kind].fixednessTreasureDataList);
            getKindList.Add(kind);
        }

        // The pulls are consumed only after all of them are registered, and the result is saved at
        // once.
        DelMaterial();
        SaveLoad.SaveAll();//消費したのでセーブしとく
        StartCoroutine(privateHomeDropEffect.PlayAnimation(getKindList, GetBaseEffectYPoint()));//エフェクトたち頼んだぞ

        notTouchWindow.gameObject.SetActive(true);//エフェクト再生する時はおしたらあかんよ
        // The wait grows with the pull count: 10 pulls wait 0.8 + 10 × 0.3 = 3.8 seconds. Invoke
        // finds the method by its name string, so renaming RunEffectEnd breaks this without a
        // compile error.
        Invoke("RunEffectEnd", 0.8f + numRandom * 0.3f);//終ったらリザルト開こうなー終ったらね！
        GachaNum = numRandom;
    }

    /// <summary>
    /// SaveDataからマテリアル減らす形式が違とよー。
    /// </summary>
    protected virtual void DelMaterial()
    {
        // The base screen spends all stored free pulls at once by resetting the counter.
        SaveLoad.GachaData.ResetFreeGachaNum();
    }

    /// <summary>
    /// 回すガチャの回数の取得。
    /// </summary>
    /// <returns>The max gacha number.</returns>
    protected virtual int GetMaxGachaNum()
    {
        return SaveLoad.GachaData.GetFreeGachaNum();
    }

    /// <summary>
    /// ランダムで何を取るか決める！
    /// </summary>
    /// <returns>The treasure munber.</returns>
    protected virtual int RandomTreasureKind()
    {
        // Range with int bounds returns 0 to 99. Tier 0 covers 0–60 (61%), tier 1 covers 61–85
        // (25%), tier 2 covers 86–98 (13%) and tier 3 only 99 (1%).
        int random = UnityEngine.Random.Range(0, 100);
        int num = 0;

        //確率でどの宝箱になるか決めてねどんだけぇ！
        if (random <= 60)
        {
            num = 0;
        }
        else if (random <= 85)
        {
            num = 1;
        }
        else if (random <= 98)
        {
            num = 2;
        }
        else
        {
            num = 3;
        }

        return num;
    }

    /// <summary>
    /// 画面上でガチャ出す場所決めてねー
    /// </summary>
    /// <returns>The base effect Y point.</returns>
    protected virtual float GetBaseEffectYPoint()
    {
        // Y offset passed to the effect coroutine to place the chests on screen.
        return 80.0f;
    }

    /// <summary>
    /// 終了したらコメントなかったことにしながらリザルト開けてー
    /// </summary>
    private void RunEffectEnd()
    {
        // Hides the commentary while the result screen is up; the OnClose handler shows it again.
        commentaryWindow.OnOffCommentObject(false);
        notTouchWindow.gameObject.SetActive(false);
        var result = UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_ITEM_RESULT_GACHA);
        // Reset on each opening, so ResultCloseAction runs at most once per result screen even if
        // OnClose fires more than once.
        isResultClose = false;
        result.OnClose += () =>
        {
            commentaryWindow.OnOffCommentObject(true);
            #region　終わったらやらしたい事
            if(!isResultClose)
            {
                ResultCloseAction();
                isResultClose = true;
            }
            #endregion
            #region
            // At tutorial step 0 this moves to step 1 and updates the home tutorial. It then
            // pauses the game with timeScale 0 until the hint dialog closes.
            if(SaveLoad.GetTutorialHelp() == 0)
            {
                SaveLoad.SetTutorialFirstHelp(1);
                UI_HOME.main.HelpCommentManagerBaseHome.UpdateTutorial();
                var tutorial = DialogManager.GetInstance().createDialog(null, "次は強化", "あの爺さんしこたまため込んでやがったな!\n" +
                                                                       "[ff0000]10時間ぐらい[-]したらまた探索できそうだぜ！\n" +
                                                                       "次はお金を使ってスキル強化だ！\n" +
                                                                       "[ff0000]「編成/強化」[-]にいくぜ！",
                                      DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE.S);
                Library.timeScaleChange(0.0f);
                tutorial.OnClose+=()=>
                {
                    Library.timeScaleChange(1.0f);
                };
            }

            #endregion
        };
    }
    #region リザルト終わったやつ
    /// <summary>
    /// Empty hook for derived screens, called once after the result screen closes.
    /// </summary>
    protected virtual void ResultCloseAction()
    {
    }
    #endregion
}
