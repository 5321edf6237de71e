/*
 * Party-select window that owns the working party list and wires the back, OK and close buttons.
 * It is exposed as main so PartyMemberList and the button manager can read and change that list.
 * Each open resets the selection, hides OK, returns the character bones home and starts from an
 * all-empty party, which PartyMemberList then draws. SetNowPartyList is the single write path and
 * shows OK only when every slot is filled. Confirming writes the list to save data and refreshes
 * the player, map, ranking and home battle point; the story flag set by StoryPartySelect adds a
 * name dialog first and changes where the map starts.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 自宅の下にあるパーティボタンを押したら表示するウィンドウ
/// UIParty_Select.jsonに1：1対応
/// 最初別々のカメラに撮影盛ってたけど
/// Characterをレイヤー変えて撮影ルール統一することにした
/// </summary>
public class UI_PARTY_SELECT : UIBase
{
    const string TITLE_NAME = "パーティ編成";

    public static UI_PARTY_SELECT main = null;    

    [SerializeField]
    private UILabel titleLabel;

    [SerializeField]
    private UIButton CloseButton;

    [SerializeField]
    UIButton turnButton;
    [SerializeField]
    UIButton okButton;

    [SerializeField]
    private PartyMemberList partyMemberListManager;

    [SerializeField]
    PartySelectButtonsManager partySelectButtonsManager;

    GameObject charaWindow;

    List<int> nowPartyList;

    int nowSelect = -1;

    CommentaryWindow commentaryWindow;

    bool _storyPartySelectFlag;

    public override void OnStart(UIManager manager)
    {
        base.OnStart(manager);

        // Runs before the OnCharaSelect subscription below. The handler is only invoked on a
        // click, so subscribing after setup is enough.
        partySelectButtonsManager.FirstSetting(this,partyMemberListManager);
        

        commentaryWindow = manager.CreateCommentaryWindow(this.gameObject);
        commentaryWindow.SettingCharaAnime("Home_Azito");

        commentaryWindow.EraseTolkButton();

        partySelectButtonsManager.OnCharaSelect += (index) =>
        {
            //nowSelect番号でないなら処理します
            if (nowSelect != index)
            {
                //スキルデータを取得して名前を入れて (ボタンの番号がキャラの種類)
                SkillFixingBase skill = SkillStatusFixingManager.getInstance().getSkillData((SkillStatusFixingManager.CHARA_KIND)index);

                //表示を更新する
                commentaryWindow.SettingCommentary(skill.player_name + "について"
                    , skill.detail);

                // Remembers the described character, so repeated taps on the same button do not
                // redraw the commentary.
                nowSelect = index;
            }
        };

        // Set after the button manager setup; PartyMemberList reads it lazily on its first draw,
        // which happens in OpenMove.
        main = this;

        type = UIEnum.UI_TYPE.UI_PARTY_SELECT;

        //戻るボタン
        turnButton.onClick.Clear();
        turnButton.onClick.Add(new EventDelegate(() =>
        {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select, false, 1.0f, 0.8f);
            // Back opens the UI_YADO screen and then closes this one.
            UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_YADO);
            Close();
        }));

        //Okボタン
        okButton.onClick.Clear();
        okButton.onClick.Add(new EventDelegate(() =>
        {
            //もしキャラが揃ってない場合はブー
            if (nowPartyList.Exists(x => x == SaveLoad.PARTY_EMPTY))
            {
                // OK stays hidden while any slot is empty; the check is repeated here so a press
                // in that state only buzzes.
                SoundManager.main.Play(SoundManager.SOUND_TYPE.Buzzer, false, 1.0f, 0.8f);
            }
            else
            {
                //決める

                SoundManager.main.Play(SoundManager.SOUND_TYPE.select, false, 1.0f, 0.8f);

                //もしストーリー側からパーティ全員決められる
                //それだけじゃないから
                if (_storyPartySelectFlag)
                {
                    //名前決めるところからはじめます、という
                    NameDialog nameDialog = DialogManager.GetInstance().CreateNameDialog();

                    // In story mode, saving happens only when the name dialog is confirmed with
                    // Yes.
                    nameDialog.OnYes = () =>
                    {
                        SaveAndClose();
                    };
                }
                else
                {
                    SaveAndClose();
                }
            }

        }));

        //×ボタン
        CloseButton.onClick.Clear();
        CloseButton.onClick.Add(new EventDelegate(() =>
        {
            // Outside story mode, closing also reopens UI_YADO; in story mode it only closes.
            if (!_storyPartySelectFlag)
            {
                UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_YADO);
            }
            
            //ストーリーから先
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select, false, 1.0f, 0.8f);
            Close();

        }));
    }

    void SaveAndClose()
    {
        //、ストレージデーターに格納しまして
        for (int a = 0; a < nowPartyList.Count; a++)
        {
            // Each working slot index maps straight to the same saved party slot.
            SaveLoad.set_party_List(a, nowPartyList[a]);
        }

        //セーブして変更を反映させます
        SaveLoad.SaveAll();

        // Reloaded after saving so the player status reflects the new party.
        PlayerManager.GetInstance().playerStatusLoad();

        if (!_storyPartySelectFlag)
        {
            // Story mode starts the map at TOWN and every other case at AZITO; SettingFirstMap
            // below uses this choice.
            PlayerManagerMap.First_Point_Type = PlayerManagerMap.FIRST_POINT_TYPE.AZITO;

            UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_YADO);
        }
        else
        {
            PlayerManagerMap.First_Point_Type = PlayerManagerMap.FIRST_POINT_TYPE.TOWN;
        }

        //パーティが新しくなったのでもう一度マップの初期ポイントを確認する
        PlayerManagerMap.GetInstance().SettingFirstMap();

        //パーティが変わったので評価を再計算してください
        GameManager.getInstance().UpdateRankingData();

        UI_HOME.main.SettingBattlePoint();

        //この画面閉じます
        Close();
    }

    public override void OpenMove()
    {
        base.OpenMove();

        nowSelect = -1;

        okButton.gameObject.SetActive(false);

        partySelectButtonsManager.SettingClear();

        commentaryWindow.SettingCommentary(TITLE_NAME,
            "3人キャラクターを選んでね\nキャラクターを選択したらそのキャラクターの説明をしてあげるよ");

        // A fresh list of MAX_PARTY_NUM empty entries, so the saved party is not preloaded and
        // every member is picked again.
        nowPartyList = new List<int>();

        for (int a = 0; a < SaveLoad.MAX_PARTY_NUM; a++)
        {
            nowPartyList.Add(SaveLoad.PARTY_EMPTY);
        }

        UpdatDispNowMember();
    }

    public override void Close()
    {
        turnButton.gameObject.SetActive(true);
        CloseButton.gameObject.SetActive(true);
        // The story flag is cleared on every close, so StoryPartySelect must be called again for
        // each story selection.
        _storyPartySelectFlag = false;

        base.Close();
    }

    //タイトルを変更する
    public void SetTitleLabel(string text)
    {
        titleLabel.text = text;
    }

    /// <summary>
    /// 現在のパーティを一番上に表示する
    /// </summary>
    void UpdatDispNowMember()
    {
        //現在のパーティメンバーをセットしておく
        for (int a = 0; a < nowPartyList.Count; a++)
        {
            partyMemberListManager.UpdateMemberDisp(a, nowPartyList[a]);
        }
    }

    /// <summary>
    /// 今パーティメンバーの構成を取得する
    /// </summary>
    /// <returns></returns>
    public List<int> GetNowPartyList()
    {
        return nowPartyList;
    }

    /// <summary>
    /// キャラを選んだ時に設定する
    /// </summary>
    /// <param name="index"></param>
    /// <param name="id"></param>
    public void SetNowPartyList(int index, int id)
    {
        // Every change goes through here, which keeps the OK button's visibility in step with the
        // list.
        nowPartyList[index] = id;

        //、メンバーに无が含まれていたらOKボタン隠しまして
        if (nowPartyList.Exists(x => x == SaveLoad.PARTY_EMPTY))
        {
            okButton.gameObject.SetActive(false);
        }
        else
        {
            okButton.gameObject.SetActive(true);
        }
    }

    public void StoryPartySelect()
    {
        // Hides the back and close buttons so story selection can end only through OK.
        turnButton.gameObject.SetActive(false);
        CloseButton.gameObject.SetActive(false);
        _storyPartySelectFlag = true;
    }

    public PartySelectButtonsManager GetPartySelectButtonsManager()
    {
        return partySelectButtonsManager;
    }
}
