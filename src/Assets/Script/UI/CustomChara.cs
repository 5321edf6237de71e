/*
 * Runs the character customize screen: it keeps which party slot and character are selected and
 * hands that choice to three helper controllers. OnStart builds the helpers in dependency order,
 * because SettingCharaStatus and SelectCharaIcon both take the CustomSkill instance. It then
 * registers the screen with UIBase, creates the character icons and wires the close button.
 * OpenMove turns the remembered party slot into a character id and pushes that id to the status
 * and skill helpers before they redraw. SetNowSelectChara is the entry point the icon click
 * handler uses to change the selection.
 */
using UnityEngine;
using System.Collections.Generic;

public class CustomChara : UIBase
{
    public static CustomChara main;


    //カスタム画面の最初が出来終わった処理
    public override void OnStart(UIManager manager)
    {
        //スキルリストを左上に起きます
        skillListWindow.ResetPosition();
        //詳細画面を非表示にします
        SkillDetailObject.gameObject.SetActive(false);

        //カスタム・ビュー制御クラスのインスタンスを作成します。
        customSkillClass = new CustomSkill(this,
                                           skillListWindow,
                                           skillButtonOriginal,
                                           SkillDetailObject);

        //ステータス・ビュー制御クラスのインスタンスを作成します。
        charaStatusClass = new SettingCharaStatus(this,
                                                  customSkillClass,
                                                  charaStatusBase);

        //キャラアイコン制御クラスのインスタンスを作成します。
        CharaIconClass = new SelectCharaIcon(this, customSkillClass, charaStatusClass,
                                             charaIconScroll, CharaIconOriginal);

        //UI_BASE側初期化
        base.OnStart(manager);

        //表示タイプ選択
        type = UIEnum.UI_TYPE.UI_CHARA;
        //自分インスタンス記憶
        main = this;

        //キャラアイコン初期化。
        CharaIconClass.CharaIconInit();

        //左上モドルを作ります
        CloseButton.onClick.Clear();
        // The list is cleared first so a second OnStart does not stack a duplicate handler. The
        // handler then plays the select sound, opens the inn screen and only after that closes
        // this one.
        CloseButton.onClick.Add(new EventDelegate(() =>
        {
            //効果音出します
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select, false);
            //宿モドル
            UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_YADO);
            //自分が消えます
            Close();
        }));
    }



    //カスタム画面が開く際の処理
    public override void OpenMove()
    {
        //キャラアイコン情報更新
        CharaIconClass.UpdateCharaIcon(true);


        //キャラ情報が無ければ先頭キャラを選択する
        if (nowSelectCharaIdx == -1)
        {
            // An index of -1 means the screen has never chosen a slot, so it falls back to party
            // slot 0.
            int id = SaveLoad.Get_Party_List(0);
            nowSelectCharaId = id;
            nowSelectCharaIdx = 0;
        }
        else
        {
            //キャラ情報があればそれを元に指定
            int id = SaveLoad.Get_Party_List(nowSelectCharaIdx);
            // The remembered slot is kept across reopenings, but its character id is read again
            // from the save data each time.
            nowSelectCharaId = id;
        }

        //それぞれのクラスにIDを通知
        charaStatusClass.SelectCharaIdOfStatus(nowSelectCharaId);
        // Both helpers must receive the id before the redraw calls below, because the skill redraw
        // reads the skill table that SelectCharaIdOfSkill loads.
        customSkillClass.SelectCharaIdOfSkill(nowSelectCharaId);

        //スキルリスト画面出力
        customSkillClass.FirstSkillWindowCreate();
        //スキル画面の画像情報更新
        customSkillClass.SpriteSkillUpdate();
        //キャラステータス更新
        charaStatusClass.CharaStatusUpdate();

        //UI_Baseの処理
        base.OpenMove();
    }




    //選択しているキャラクターの位置を指定します
    public void SetNowSelectChara(int index)
    {
        //指定したキャラのIndexを記憶
        nowSelectCharaIdx = index;
        //保存情報からキャラIDを取得
        int id = SaveLoad.Get_Party_List(index);
        //指定したキャラID記憶
        nowSelectCharaId = id;
        //それぞれのビュークラスにIDを渡す
        charaStatusClass.SelectCharaIdOfStatus(nowSelectCharaId);
        // Only the id is passed on here. The icon click handler calls SpriteSkillUpdate and
        // CharaStatusUpdate itself right after this.
        customSkillClass.SelectCharaIdOfSkill(nowSelectCharaId);
    }





    //シーン管理用
    private enum CHARA_SELECT_SCENE
    {
        FIRST,
        OPEN_MOVE,
        NORMAL,
        CLOSE_MOVE,
    }


    //キャラIcon管理クラス
    public SelectCharaIcon CharaIconClass
    {
        get; private set;
    }


    private List<ViewLabels> charaIconList;
    private List<ViewLabels> skillButtonList;



    //制御クラスのインスタンス
    private CustomSkill customSkillClass;
    [SerializeField]
    private UIScrollView skillListWindow;
    [SerializeField]
    ViewLabels skillButtonOriginal;


    //キャラステータス制御クラスのインスタンス
    public SettingCharaStatus charaStatusClass { get; private set; }
    [SerializeField]
    ViewLabels charaStatusBase;
    [SerializeField]
    UIButton CloseButton;




    //アイコン処理
    [SerializeField]
    UIScrollView charaIconScroll;
    [SerializeField]
    ViewLabels CharaIconOriginal;




    //詳細表示用
    [SerializeField]
    ViewLabels SkillDetailObject;






    /// <summary>
    /// Both fields start at -1 until the first OpenMove or icon click. OpenMove tests only the
    /// index, then derives the id from it.
    /// </summary>
    private int nowSelectCharaId = -1;
    private int nowSelectCharaIdx = -1;
}
