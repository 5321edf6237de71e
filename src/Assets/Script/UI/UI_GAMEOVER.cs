/*
 * Runs the game-over sequence. Opening stops all sound, plays a fade flash and the game-over
 * sound, and drops msgObj into place. After 3.5 seconds, end clears the enemies, resets the boss,
 * shows a dialog chosen by the stored lose count, and records the loss. Counts 0 to 3 each show a
 * hint dialog that returns to town, three of them granting materials on close. Any other count
 * offers town, retry or quest selection.
 */
using UnityEngine;

// ゲームオーバー
public class UI_GAMEOVER : UIBase
{
    /// <summary>
    /// Set in OnStart so other code can reach the active instance.
    /// </summary>
    public static UI_GAMEOVER main;

    [SerializeField]
    private GameObject msgObj;

    public override void OnStart(UIManager manager)
    {
        base.OnStart(manager);
        this.type = UIEnum.UI_TYPE.UI_GAMEOVER;
        main = this;
    }

    public override void OpenMove()
    {
        base.OpenMove();

        SoundManager.main.allStop();

        Flash flash = EffectManager.main.EffectCreate(EffectConst.EFFECT_TYPE.Flash) as Flash;
        flash.FlashSetting(Flash.FLASH_TYPE.Fade);
        flash.SetEffectPattern(4);

        SoundManager.main.Play(SoundManager.SOUND_TYPE.ori_gameover);

        iTween.Stop(msgObj);
        // Starts at local y 450 and eases to 300 over 2 seconds; the back easing overshoots
        // slightly before settling.
        this.msgObj.transform.localPosition = new Vector3(0.0f, 450f, 0f);
        iTween.MoveTo(this.msgObj, iTween.Hash(new object[]
        {
            "y",
            300,
            "time",
            2f,
            "easetype",
            iTween.EaseType.easeInOutBack,
            "islocal",
            true
        }));

        // end fires 1.5 seconds after the drop finishes, leaving the banner on screen before the
        // dialog appears.
        base.Invoke("end", 3.5f);
    }

    private void end()
    {
        iTween.Stop(msgObj);
        EnemyManager.getInstance().EnemyClear();
        BossManager.getInstance().InitBoss();

        // DialogCreate runs before SaveLoad.AddLose, so the dialog is chosen from the count as it
        // stood before this loss is recorded.
        this.DialogCreate();
        SaveLoad.AddLose();
    }

    /// <summary>
    /// Branches on the stored lose count. Rewards are granted only inside each dialog's OnClose, so
    /// they apply when the player dismisses it.
    /// </summary>
    private void DialogCreate()
    {
        switch (SaveLoad.GetLose())
        {
            case 0:
                {
                    var dialog = DialogManager.GetInstance().createDialog(
                        base.gameObject,
                        "ゲームオーバー",
                        "ちゃんとスキルを覚えているか？\n" +
                        "スキルを覚えればバトル中に自動で使うぜ！\n" +
                        "スキル書をやるから\n" +
                        "[ff0000]強化/編成[-]で[ff0000]スキル習得[-]して来い！",
                        DialogBase.DIALOG_TYPE.OK,
                        DialogBase.SCREEN_SIZE.S);

                    dialog.SetScreenSize(DialogBase.SCREEN_SIZE.S);
                    dialog.OnClose += () =>
                    {
                        // Grants skill book materials through AddSkillBock for two kinds, three
                        // each, before returning to town.
                        SaveLoad.MaterialData.AddSkillBock(0, 3);
                        SaveLoad.MaterialData.AddSkillBock(1, 3);
                        GoHome();
                    };
                }
                break;
            case 1:
                {
                    var dialog = DialogManager.GetInstance().createDialog(
                        base.gameObject,
                        "ゲームオーバー",
                        "スキルLvが足りないんじゃないか？\n" +
                        "スキルLvを上げれば戦闘力アップ！\n" +
                        "お金を恵んでやるから\n" +
                        "[ff0000]強化/編成[-]で[ff0000]スキル強化[-]して来い！",
                        DialogBase.DIALOG_TYPE.OK,
                        DialogBase.SCREEN_SIZE.S);
                    dialog.SetScreenSize(DialogBase.SCREEN_SIZE.S);
                    dialog.OnClose += () =>
                    {
                        // Adds 100000 gold to the save, goes home, then spawns a gold item of the
                        // same amount at the origin.
                        SaveLoad.MaterialData.addGold(100000);
                        GoHome();
                        ItemManager.getInstance().createItem(Vector3.zero, 100000, ItemMove.ITEM_TYPE.GOLD, false);
                    };
                }
                break;
            case 2:
                {
                    var dialog = DialogManager.GetInstance().createDialog(
                        base.gameObject,
                        "ゲームオーバー",
                        "育成クエストはやったか？\n" +
                        "スキル習得や経験値稼ぎお金稼ぎで\n" +
                        "戦闘力をアップさせれるぜ！\n" +
                        "挑戦回数は限られるが時間を置けば\n" +
                        "何回も挑戦できるぜ！",
                        DialogBase.DIALOG_TYPE.OK,
                        DialogBase.SCREEN_SIZE.S);
                    dialog.SetScreenSize(DialogBase.SCREEN_SIZE.S);
                    dialog.OnClose += () =>
                    {
                        GoHome();
                    };
                }
                break;
            case 3:
                {
                    var dialog = DialogManager.GetInstance().createDialog(
                       base.gameObject,
                       "ゲームオーバー",
                       "また負けたか！\n" +
                       "ガチャを引くしかないな！\n" +
                       "オーブを使って城ガチャだ！\n" +
                       "キャラクター専用「どうぐ」で\n" +
                       "運が良ければ大幅に戦闘力アップ！",
                       DialogBase.DIALOG_TYPE.OK,
                       DialogBase.SCREEN_SIZE.S);
                    dialog.SetScreenSize(DialogBase.SCREEN_SIZE.S);
                    dialog.OnClose += () =>
                     {
                         // Adds 120 crystals to the save and spawns a matching crystal item before
                         // going home.
                         SaveLoad.MaterialData.AddCristal(120);
                         ItemManager.getInstance().createItem(Vector3.zero, 120, ItemMove.ITEM_TYPE.CRISTAL, false);
                         GoHome();
                     };
                }
                break;
            // Later losses get a three-button dialog with no reward: town, retry, or quest
            // selection.
            default:
                {
                    var dialog = DialogManager.GetInstance().createDialog(
                        base.gameObject,
                              "ゲームオーバー",
                              "無念！ゆうしゃたちは力尽きた！\n" +
                              "※ヒント　お金でキャラのスキルをLvアップ！スキル書でスキルを習得！同じスキルを手に入れてスキルを覚醒！「どうぐ」をあつめて戦闘力底上げ！",
                              DialogBase.DIALOG_TYPE.THREE,
                              DialogBase.SCREEN_SIZE.S);
                    dialog.SetThreeButtonLabel("町に戻る", "リトライ", "クエスト");
                    dialog.OnOneButton =
                        () =>
                        {
                            GoHome();
                        };
                    dialog.OnTwoButton =
                        () =>
                        {
                            // Retry closes this UI, which clears effects, before sending the game
                            // to stage setup.
                            Close();
                            GameManager.getInstance().GoToStageSetting();
                        };
                    dialog.OnThreeButton =
                        () =>
                        {
                            Close();
                            var stageSelect = UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_TOP_STAGE_SEL) as UI_TOPSTAGE_SEL;
                            // The callback reopens this dialog only if the game is still in the
                            // game-over scene, then removes itself so it runs at most once.
                            stageSelect.OnNotSelectQuest = () =>
                            {
                                //クエストを選ばずに戻ったときだけダイアログへ (選んで戦ったあと町で閉じたときは出さない)
                                if (GameManager.getInstance().getScene() == GameManager.GAME_SCENE.GAMEOVER_SCENE)
                                {
                                    DialogCreate();
                                }
                                stageSelect.OnNotSelectQuest = null;
                            };
                        };
                    dialog.SetScreenSize(DialogBase.SCREEN_SIZE.S);
                }
                break;
        }
    }

    /// <summary>
    /// Closes first, which clears effects, then resets materials and returns to town.
    /// </summary>
    private void GoHome()
    {
        Close();
        GameManager.getInstance().InitMaterialAndGoHome();
    }

    /// <summary>
    /// Clears effects before the base close so the fade flash does not outlive this screen.
    /// </summary>
    public override void Close()
    {
        EffectManager.main.EffectClear();
        base.Close();
    }
}
