/*
 * Drives the online ranking screen: the player's own record and rank, a scrollable list of other
 * players, and a once-a-day crystal reward. The list can switch between the rows around the player
 * and the top of the board. OnStart wires the buttons and builds a fixed pool of 30 row objects.
 * OpenMove refreshes the player's data and calls RankerUpdate, which fills the pool and recomputes
 * the reward amount. Move runs every frame and shows or disables the reward button from the daily
 * flag in save data, using the amount last computed. The static main lets row objects call
 * RankerUpdate after a name change.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_RANK : UIBase
{
    /// <summary>
    /// Set in OnStart, so the last instance to start is the one other objects reach.
    /// </summary>
    public static UI_RANK main;

    [SerializeField]
    private UIButton TurnButton;//ホームへぐへへ

    [SerializeField]
    private UIButton RankingPresentButton;//ランキング報酬
    [SerializeField]
    private UILabel RankingPresentLabel;

    [SerializeField]
    private UIButton AroundRankingButton;//次点
    [SerializeField]
    private UIButton TopRankingButton;//一位から
    [SerializeField]
    private GameObject PresentCristalIcon;//クリスタルをプレゼントする。

    //マイデーター
    [SerializeField]
    private UIRankMyData UIRankMyDataObject;

    //ランキングデーター
    [SerializeField]
    private UIScrollView RankerScrollObject;
    [SerializeField]
    private UIRankMyData UIRankersObjectOriginal;


    private List<UIRankMyData> UIRankersObjectList;

    [SerializeField]
    private UILabel MyRankLabel;

    [SerializeField]
    private PresentSnsButton SnsObject;

    public enum RANK_KIND
    {
        AROUND_RANK,
        TOP_RANK
    }
    /// <summary>
    /// Cached from RankingPresentButton in OnStart; Move tints it to show whether the reward is
    /// available.
    /// </summary>
    private UISprite RankingButtonSprite;

    //計算処理
    private RankingPresentCalculation _rankingPresentCalculation;
    //計算結果
    private int _presentCristal;
    /// <summary>
    /// Defaults to AROUND_RANK, the enum's first value, so the first list shown is the rows around
    /// the player.
    /// </summary>
    RANK_KIND _rankKind;
    //すたーとも
    public override void OnStart(UIManager manager)
    {
        base.OnStart(manager);
        main = this;
        type = UIEnum.UI_TYPE.UI_RANK;
        _rankingPresentCalculation = new RankingPresentCalculation();

        //どうぐやに戻るボタンです。
        TurnButton.onClick.Clear();
        TurnButton.onClick.Add(new EventDelegate(() =>
        {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select, false, 1.0f, 0.8f);
            this.Close();
        }));

        RankingPresentButton.onClick.Clear();
        RankingPresentButton.onClick.Add(new EventDelegate(() =>
        {
            string text = "1日1回ゆうしゃ殿にはオンラインランキング\nに応じたオーブをプレゼント！\n" +
                            "スコア（敵に与えたダメージ）で順位を\n決めてますぞ。\n\n[ff1111]1位30個 上位1%26個 上位5%24個 上位10%22個\n\n" +
                            "[1111ff]上位20%20個 上位30%18個 上位50%16個 \n\n[11ffff]" + "上位60%14個 上位80%12個 それ以下10個\n\n";

            string msg = string.Empty;
            // Recomputes the tier just before showing it, so the dialog text and the amount
            // granted match the current rank.
            _rankingPresentCalculation.Calculation(out _presentCristal, out msg);
            // The tier message opens with a colour tag; the appended [-] closes it.
            text += "[000000]現在は" + msg + "[-]が適応されますな。\n今日の分をうけとりますかな？";

            DialogBase dialog = DialogManager.GetInstance().createDialog(this.gameObject, "ランキング報酬", text, DialogBase.DIALOG_TYPE.YES_NO, DialogBase.SCREEN_SIZE.L);
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select, false, 1.0f, 0.8f);
            dialog.OnYes += () =>
            {
                // Starts the daily cooldown before granting, so Move disables the button from the
                // next frame.
                SaveLoad.MaterialData.SettingRankingPresentTimer();
                PresentCristal();

                DialogBase dialogSNS = DialogManager.GetInstance().createDialog(this.gameObject, "SNSで2倍ゲット！", "SNSで宣伝するとさらにオーブがゲット！" +
                            "\nTwitterかFacebookで宣伝よろしく！", DialogBase.DIALOG_TYPE.NO_BUTTON, DialogBase.SCREEN_SIZE.S);
                
                 // SnsObject is deactivated at the end of OnStart, so the copy starts inactive and
                 // has to be switched on; the template itself stays hidden.
                 PresentSnsButton presentSnsButton = Instantiate(SnsObject);
                presentSnsButton.gameObject.SetActive(true);
                dialogSNS.setObjct(presentSnsButton.gameObject);
                presentSnsButton.transform.localPosition = new Vector3(0, 150, 0);

                // Each share path grants _presentCristal once more, doubling the day's reward,
                // while closing grants nothing extra. Every path closes the SNS dialog and runs
                // the tutorial check.
                presentSnsButton.OnTwitter += () =>
                {
                    dialogSNS.close();
                    Library.OpenTwitter(SaveLoad.MySystemData.getRanking(), PlayerManager.GetInstance().GetPlayer(0).charakind);
                    PresentCristal();
                    Tutorial();
                };

                presentSnsButton.OnFaceBook += () =>
                {
                    dialogSNS.close();
                    Library.FacebockForWebPlayer();
                    PresentCristal();
                    Tutorial();
                };

                presentSnsButton.OnClose += () =>
                {
                    dialogSNS.close();
                    Tutorial();
                };
            };
        }));

        RankingButtonSprite = RankingPresentButton.GetComponent<UISprite>();

        AroundRankingButton.onClick.Clear();
        AroundRankingButton.onClick.Add(new EventDelegate(() =>
        {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select, false, 1.0f, 0.8f);
            _rankKind = RANK_KIND.AROUND_RANK;
            RankerUpdate();
        }));

        TopRankingButton.onClick.Clear();
        TopRankingButton.onClick.Add(new EventDelegate(() =>
        {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select, false, 1.0f, 0.8f);
            _rankKind = RANK_KIND.TOP_RANK;
            RankerUpdate();
        }));

        //ランキング　ここから　
        UIRankersObjectList = new List<UIRankMyData>();
        // Fixed pool size; RankerUpdate can show at most this many rows.
        int objCount = 30;
        for (int i = 0; i < objCount; i++)
        {
            UIRankMyData uiData_Rraker = Instantiate(UIRankersObjectOriginal);
            uiData_Rraker.transform.parent = RankerScrollObject.transform;
            // Rows are stacked 200 units apart going down, at the template's x. For example, the
            // fourth row (i = 3) sits at y = -600.
            uiData_Rraker.transform.localPosition = new Vector3(UIRankersObjectOriginal.transform.localPosition.x, -200 * i, 0);
            uiData_Rraker.transform.localScale = new Vector3(1, 1, 1);
            uiData_Rraker.gameObject.SetActive(true);
            UIRankersObjectList.Add(uiData_Rraker);
        }
        // The template is hidden after cloning so it never appears as an extra row.
        UIRankersObjectOriginal.gameObject.SetActive(false);
        // Resets the scroll view once all rows are in place, so it starts at its top.
        RankerScrollObject.ResetPosition();
        SnsObject.gameObject.SetActive(false);
    }

    private void Tutorial()
    {
        // Acts only at tutorial step 8: it moves to step 9, shows the boss hint dialog and
        // refreshes the home screen's help.
        if (SaveLoad.GetTutorialHelp() == 8)
        {
            SaveLoad.SetTutorialFirstHelp(9);
            DialogManager.GetInstance().createDialog(null, "VSスライムキング", "そろそろゆうしゃ業も慣れたか？\n" +
                                                                               "雑魚ばっか倒しても何の自慢にもならん！\n" +
                                                                               "ボスをぶっ倒そうぜ！\n" +
                                                                               "死んでも骨は拾ってやる！\n" +
                                                                               "[ff0000]クエストからボス[-]を選択だ！",
                                                                               DialogBase.DIALOG_TYPE.OK,
                                                                               DialogBase.SCREEN_SIZE.S);

            UI_HOME.main.UpdateHelp();
        }
    }

    /// <summary>
    /// クリスタルをプレゼントする。
    /// </summary>
    private void PresentCristal()
    {
        // Adds the crystals to save data, spawns the crystal pickup visual at the origin with the
        // same count, then saves everything.
        SaveLoad.MaterialData.AddCristal(_presentCristal);
        ItemManager.getInstance().createItem(Vector3.zero, _presentCristal, ItemMove.ITEM_TYPE.CRISTAL,false);
        SaveLoad.SaveAll();
    }
    /// <summary>
    /// ぼたんの色とか変えると思う。
    /// </summary>
    public override void Move()
    {
        base.Move();
        // Checked every frame, so the button unlocks when the daily timer elapses while the screen
        // is open.
        if (SaveLoad.MaterialData.IsRankingPresent())
        {
            PresentCristalIcon.gameObject.SetActive(true);
            RankingPresentButton.enabled = true;
            RankingButtonSprite.color = new Color(1.0f, 1.0f, 1.0f);
            RankingPresentLabel.text = "報酬 " + _presentCristal + "個";
        }
        else
        {
            PresentCristalIcon.gameObject.SetActive(false);
            RankingPresentButton.enabled = false;
            RankingPresentLabel.text = "明日まで待ちな!";
            RankingButtonSprite.color = new Color(0.2f, 0.2f, 0.2f);
        }//１日１回地時の更新が反映されるように
    }

    public override void OpenMove()
    {
        base.OpenMove();
        UIRankMyDataObject.UpdateMyData();
        // Uses the player's stored ranking, the same value RankerUpdate compares each row against.
        MyRankLabel.text = "マイランク\n" + SaveLoad.MySystemData.getRanking() + "位";
        RankerUpdate();
    }


    public void RankerUpdate()
    {
        SaveLoad_Ranking.RankingData[] RankingData = null;

        // Both enum values are handled, so RankingData is assigned for either choice.
        switch (_rankKind)
        {
            case RANK_KIND.AROUND_RANK:
                RankingData = SaveLoad.RankingData.GetAroundRanking();
                break;
            case RANK_KIND.TOP_RANK:
                RankingData = SaveLoad.RankingData.GetTopRanking();
                break;
        }

        // All pooled rows are hidden first, so rows left over from a longer previous list do not
        // remain on screen.
        foreach (UIRankMyData UIData in UIRankersObjectList)
        {
            UIData.gameObject.SetActive(false);
        }

        // Some entries throw inside the try: any entry beyond the 30 pooled rows, or a party text
        // the conversion cannot map. The error is logged with its index, that row stays hidden and
        // the remaining rows continue.
        for (int i = 0; i < RankingData.Length; i++)
        {
            try
            {
                // A row is highlighted when its rank equals the player's stored ranking.
                UIRankersObjectList[i].ChangeMyRankColor((SaveLoad.MySystemData.getRanking() == RankingData[i].Rank) ? true : false);
                UIRankersObjectList[i].UpdateData(RankingData[i].Rank + ":" + RankingData[i].Name,
                                                  "スコア:" + RankingData[i].Score,
                                                  "戦闘力:" + RankingData[i].BattlePower,
                                                  SaveLoad_Ranking.ConvertRankingPartyTextToIdList(RankingData[i].Party));
                UIRankersObjectList[i].gameObject.SetActive(true);
            }
            catch
            {
                Debug.LogError("RankerUpdate Error i " + i);
            }
        }

        string msg = string.Empty;
        // The message is discarded; only the amount is kept for Move's label.
        _rankingPresentCalculation.Calculation(out _presentCristal, out msg);
    }
}
