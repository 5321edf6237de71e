/*
 * Castle gacha screen built on UI_PrivateHome: it wires its buttons and supplies the texts, rarity
 * roll and effect height that the base screen asks for, at a price of 30 crystals per pull. GoRun
 * checks the balance and stores the cost in _useCristal for DelMaterial to deduct. It then hands
 * off to the base run, refreshes the multi-pull button and adds to the saved pull counter.
 * GetMaxGachaNum drives the multi-pull button and allows up to ten pulls. When a result window
 * closes after ten or more counted pulls, the screen may offer a review prompt with a 100-crystal
 * reward, and the counter is reset either way.
 */
using UnityEngine;
using System;

/// <summary>
/// UIBattlePre.jsonの管理をする
/// こまごましてるんでViewLabelsはそのままここ入れた
/// </summary>
public class UI_CASTLE_GACHA : UI_PrivateHome
{
    [SerializeField]
    UIButton OneRunButton;

    [SerializeField]
    UIButton DetailButton;

    [SerializeField]
    UILabel RunOwnGachaCristalLabel;

    [SerializeField]
    UILabel RunGachaNumLabel;

    [SerializeField]
    UILabel RunGachaCristalLabel;

    int _useCristal;

    public override void OnStart(UIManager manager)
    {
        base.OnStart(manager);

        type = UIEnum.UI_TYPE.UI_CASTLE_GACHA;

        //こまごましてるの全部ここで初期設定します。
        OneRunButton.onClick.Clear();

        // The single-run button always requests one pull; the crystal check happens inside GoRun.
        OneRunButton.onClick.Add(new EventDelegate(() =>
        {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.button5, false, 1.0f, 0.8f);

            GoRun(1);
		}));

        DetailButton.onClick.Clear();

        DetailButton.onClick.Add(new EventDelegate(() =>
        {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.button5, false, 1.0f, 0.8f);

            // Shows a fixed rate-table text in a small OK dialog. The text is static and is not
            // read from RandomTreasureKind.
            DialogManager.GetInstance()
                .createDialog(null,"確率表記","[ffff00]★6\u3000どうぐ  3%\n[ff0000]★5\u3000どうぐ  7%\n[ff44ff]★4\u3000どうぐ 15%\n[8888ff]★3\u3000どうぐ 25%\n[44ff44]★2\u3000どうぐ 50%",DialogBase.DIALOG_TYPE.OK,DialogBase.SCREEN_SIZE.S);
                

        }));

        // Shows the single-pull price, matching the 30 per pull charged in GoRun.
        RunOwnGachaCristalLabel.text = 30 + "こ";
    }

    protected override void SettingCharaAnime()
    {
        commentaryWindow.SettingCharaAnime("Home_Gacha2");
    }

    protected override string TitleName()
    {
        return "城ガチャ";
    }

    protected override string FirstMsg()
    {
        return "よく来られたゆうしゃ殿！ここではこっそり伝説の宝箱をあけることができますぞ。対価としてオーブを頂きますがな！ようするにガチャです！";
    }

    protected override string[] RandomMsg()
    {
        string[] text = { "出てくるどうぐはすべて[ff0000]キャラクター専用武具[-]となっております。他のどうぐとは桁違いの強さですぞ！",
                          "伝説のどうぐもゆうしゃ殿の役に立てたほうが喜びますな！拙者もオーブで懐が潤う！WINWINですな！",
            "ゆうしゃ殿のおかげで我が国にも希望が見えてきました！まじリスペクトでございます！",
            "賢王様は武具コレクション収集家でしてな。城には優秀な武具が大量にありますぞ",
            "賢王様もああみえてぬけてますからな。少しくらいどうぐが減ってもばれないから安心ですな！いや、案外何か考えがあって見逃してくださってるのかもしれませんな",
            "ガチャで出てきたどうぐでメンバーを決めるのもいいかもですな。",
            "同じどうぐが出たら[ff0000]どうぐのLvが上がりますぞ。[-]Lvが上がるほど効果がよくなりますがもちろん上がりにくくなっていきますぞ",
        "魔物が出てくるようになった当初、城の兵士100人がかりでスライムキングの討伐を試みたのですが皆ぼこぼこにされて命からがら帰ったのです"};

        return text;
    }

    protected override string[] RandomTitle()
    {
        string[] title = { "城ガチャで出るもの","WINWIN","兵士のリスペクト",
                             "国王について","国王について2","どうぐアドバイス","どうぐのLvアップ",
            "兵士の戦闘力",};

        return title;
    }

    protected override int RandomTreasureKind()
    {
        // Range with integer bounds yields 0 to 99, so each branch's width is its percentage: 0-49
        // gives 4 (50%), 50-74 gives 5 (25%), 75-96 gives 6 (22%) and 97-99 gives 7 (3%).
        int rand=UnityEngine.Random.Range(0, 100);

        int rareKind=0;

        if (rand < 50)
        {
            rareKind = 4;//★2
        }
        else if (rand < 75)
        {
            rareKind = 5;//★3
        }
        else if (rand < 97)
        {
            rareKind = 6;//★4
        }
        else
        {
            rareKind = 7;//★5
        }

        return rareKind;
    }

    public override void OpenMove()
    {
        base.OpenMove();

        UpdateButtonEnabled();
    }

    //毎フレームやる
    public override void Move()
    {

    }

    /// <summary>
    /// ガチャを開始する関数
    /// </summary>
    protected override void GoRun(int numRandom)
    {

        // The cost scales with the pull count; 3 pulls cost 90, for example. It is kept in a field
        // because DelMaterial deducts it later without being told the count.
        _useCristal = 30 * numRandom;
        if (SaveLoad.MaterialData.GetCristal() >= _useCristal)
        {
            
        }
        else
        {
            // With too few crystals this shows the crystal dialog and stops before the base run or
            // any counter update.
            DialogManager.GetInstance().CreateCrystalOkNoDialog();
            return;
        }

        base.GoRun(numRandom);

        UpdateButtonEnabled();

        // GachaNum comes from the base class after the run. ResultCloseAction reads this saved
        // counter to decide on the review prompt.
        SaveLoad.MySystemData.AddCristalGachaNum(GachaNum);
    }

    protected override void DelMaterial()
    {
        SaveLoad.MaterialData.AddCristal(-_useCristal);
    }

    //連続でガチャをまわせるかどうか
    protected override int GetMaxGachaNum()
    {
        //持っているオーブを30で割る。10以上は10に丸める
        int gachaMaxNum = (int)SaveLoad.MaterialData.GetCristal() / 30;

        if (gachaMaxNum >= 10)
        {
            gachaMaxNum = 10;
        }

        return gachaMaxNum;
    }

    protected override float GetBaseEffectYPoint()
    {
        return 120;
    }

    /// <summary>
    /// Enables the multi-pull RunButton only when two or more pulls are affordable, labelling it
    /// with that count and its total cost. Otherwise the button is greyed to half brightness,
    /// disabled and given dash placeholders. It is called on open and after each run because the
    /// balance changes.
    /// </summary>
    void UpdateButtonEnabled()
    {
        //2回以上ガチャできる
        if (GetMaxGachaNum() >= 2)
        {
            RunButton.enabled = true;
            RunButton.GetComponent<UISprite>().color = new Color(1f, 1f, 1f);

            RunGachaNumLabel.text = "ガチャ" + GetMaxGachaNum().ToString() + "回";

            RunGachaCristalLabel.text = (GetMaxGachaNum() * 30 )+ "こ";
        }
        else
        {
            RunButton.enabled = false;

            RunButton.GetComponent<UISprite>().color = new Color(0.5f, 0.5f, 0.5f);

            RunGachaNumLabel.text = "ガチャ-回";

            RunGachaCristalLabel.text = "-こ";
        }
    }

    /// <summary>
    /// ガチャ結果ウィンドウを閉じた時の挙動
    /// </summary>
    protected override void ResultCloseAction()
    {
        base.ResultCloseAction();

        //10回ガチャ引くごとに確率で出る
        //かつ、過去10回ガチャるごとにも少しずつ下げる
        if (SaveLoad.MySystemData.GetCristalGachaNum() >= 10)
        {
            // Total pulls divided by 10, capped at 5, is the exclusive upper bound of the roll
            // below, and only a roll of 0 shows the prompt. So 23 total pulls give a 1 in 2
            // chance, and 50 or more give 1 in 5.
            int rankigRandom = SaveLoad.MySystemData.GetCristalGachaAllNum() / 10;
            
            if (rankigRandom >= 5)
            {
                rankigRandom = 5;
            }
            
            int rand = UnityEngine.Random.Range(0, rankigRandom);
            if (rand == 0)
            {
                DialogBase reviewDialog = DialogManager.GetInstance().createDialog(null, "オーブプレゼント！", "おう！ガチャの結果はどうだった？\nいい結果でも悪い結果でもまた\nガチャ引きたいよな？\n今レビューしたら特別に\n[ff0000]オーブを100個[-]くれてやるぜ！\nレビューに付ける星の数は・・・・\n言わなくてもわかってるな？", DialogBase.DIALOG_TYPE.YES_NO,DialogBase.SCREEN_SIZE.M);

                // Accepting opens the review page, grants 100 crystals with a pickup effect,
                // saves, shows a thank-you dialog and closes the prompt.
                reviewDialog.OnYes += () =>
                {
                    Library.openReview();
                    SaveLoad.MaterialData.AddCristal(100);
                    ItemManager.getInstance().createItem(Vector3.zero, 100, ItemMove.ITEM_TYPE.CRISTAL, false);

                    SaveLoad.SaveAll();

                    //あんがと!次もよろしく!
                    DialogManager.GetInstance().createDialog(null, "レビューあんがと！", "高評価のレビューをつけてくれたよな？\nあんたはさいこーだぜ！ありがとよ！\nこのオーブを使っていいどうぐをゲットして\nドラモスの野郎をぶっ飛ばしてくれよな！", DialogBase.DIALOG_TYPE.OK,DialogBase.SCREEN_SIZE.S);

                    reviewDialog.close();
                };

                reviewDialog.OnNo += () =>
                {
                    reviewDialog.close();
                };

                //閉じたらカウントをリセットする
                reviewDialog.OnClose += () =>
                {
                    // The reset runs in OnClose, so the counter is cleared whether the player
                    // answered yes or no.
                    SaveLoad.MySystemData.InitCristalGachaNum();
                    SaveLoad.SaveAll();
                };
            }
            else
            {
                // No prompt this time, but the counter still resets, so another ten pulls are
                // needed before the next roll.
                SaveLoad.MySystemData.InitCristalGachaNum();
                SaveLoad.SaveAll();
            }
        }
    }
}
