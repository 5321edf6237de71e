/*
 * Fills the selected character's status panel and owns the button that raises that character's
 * first skill (skill 0). SelectCharaIdOfStatus only stores the id, so CharaStatusUpdate must be
 * called afterwards to redraw. CharaStatusUpdate also decides whether the level-up button is
 * enabled, based on IsOkSkillLevelUp. The click handler spends gold, saves, then refreshes the
 * skill list, this panel and the icon markers.
 */
using UnityEngine;

public class SettingCharaStatus
{
    private CustomChara customChara;
    private CustomSkill customSkill;
    private int nowSelectCharaId;



    private ViewLabels charaStatusBase;




    //ステータス部分
    private const int Label_PowerVal = 1;
    private const int Label_ExpVal = 2;
    private const int Label_ExpValPar = 4;
    private const int Label_ExpNextVal = 5;
    private const int Label_LifeVal = 6;
    private const int Label_SkillLevel = 7;
    private const int Label_SkillLevelCost = 8;

    private const int Sprite_ExpParGage = 1;
    private const int Sprite_OffButton = 2;


    //お金かかる
    private UIButton _skillLevelUpButton;



    //口口口口口口口口
    //クラス初期化処理
    //口口口口口口口口
    //各クラスインスタンスを記憶
    public SettingCharaStatus(CustomChara charaStatus,
                              CustomSkill cusSkill,
                              ViewLabels statusBase)
    {
        customChara = charaStatus;
        customSkill = cusSkill;
        charaStatusBase = statusBase;


        //スキルLV上げボタン
        _skillLevelUpButton = charaStatusBase.buttons[0];
        _skillLevelUpButton.onClick.Clear();
        // While the tutorial help phase is 1, a click advances it to 2 and shows a guidance
        // dialog, and the level-up below still runs. The handler itself checks neither gold nor
        // max level; whether it can be clicked is set in CharaStatusUpdate.
        _skillLevelUpButton.onClick.Add(new EventDelegate(() =>
        {
            //初回＆最後のヘルプフェーズ２だったら
            if (SaveLoad.GetTutorialHelp() == 1)
            {
                //ヘルプ進める
                SaveLoad.SetTutorialFirstHelp(2);
                //メッセージ表示
                DialogManager.GetInstance().createDialog(null, "いよいよクエスト", "火力アップだ！少しはましになったな！\nこれでいきなりあの世いきはないだろうぜ\n[ff0000]ほかの連中のスキルLvも上げときな![-]\n[ff0000]気が向いたらスキル習得もしときな![-]\nよし、[ff0000]" + StageDataBase.StageLankText[0] + "クエスト[-]に行こうぜ！", DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE.S);
            }

            //０スキルLv上げる
            int nextMoney = SaveLoad.getSkillLevelUpMoney(nowSelectCharaId, 0);

            //決定音
            SoundManager.main.Play(SoundManager.SOUND_TYPE.coin05);
            // The cost was read before raising the level, then gold is deducted and everything is
            // saved before the views redraw.
            SaveLoad.add_skill_Levels(nowSelectCharaId, 0);
            SaveLoad.MaterialData.delGold(nextMoney);
            SaveLoad.SaveAll();
            //スキル画像更新
            customSkill.SpriteSkillUpdate();
            //該当キャラ情報更新
            CharaStatusUpdate();
            //キャラアイコン情報更新
            customChara.CharaIconClass.UpdateCharaIcon(false);
        }));
    }


    //口口口口口口口口
    //キャラ情報受け取り処理
    //口口口口口口口口
    //渡された情報を記憶
    public void SelectCharaIdOfStatus(int id)
    {
        // No redraw happens here; callers follow up with CharaStatusUpdate.
        nowSelectCharaId = id;
    }



    //口口口口口口口口
    //メイン処理
    //口口口口口口口口
    //渡された情報を記憶
    public void CharaStatusUpdate()
    {
        //入力
        SkillFixingBase data = SkillStatusFixingManager.getInstance().getSkillData((SkillStatusFixingManager.CHARA_KIND)nowSelectCharaId);

        //名前表示
        string charaName = data.player_name;
        charaStatusBase.labels[0].text = charaName;




        //パワー表示
        int power = SaveLoad.GetPlayerLevelPower((SkillStatusFixingManager.CHARA_KIND)nowSelectCharaId);
        //:0なので100足す。
        power = power + 100;
        //表示用に色を選択
        string color = "000000";
        //ボーナス値取得
        float BonusPower = GameManager.getInstance().specialItemDataBase.GetAddPower(nowSelectCharaId);
        //パワー表示
        charaStatusBase.labels[Label_PowerVal].text = "[" + color + "]" + power + "[-][ff0000]+" + BonusPower.ToString("F1") + "%[-]";


        //HP表示
        float Hp = SaveLoad.GetPlayerHP((SkillStatusFixingManager.CHARA_KIND)nowSelectCharaId);
        //ボーナス値取得
        float BonusHp = GameManager.getInstance().specialItemDataBase.GetAddHp(nowSelectCharaId);
        // The HP from save data apparently includes the item bonus, which is subtracted so the
        // label reads base plus bonus. For example, 120 with bonus 20 shows "100.0+20.0".
        Hp -= BonusHp;
        //黒＋赤
        charaStatusBase.labels[Label_LifeVal].text = "[" + "000000" + "]" + Hp.ToString("F1") + "[-][ff0000]+" + BonusHp.ToString("F1") + "[-]";



        //レベル表示
        int level = GameManager.getInstance().charaStatusSaveData.Get_player_Levels(nowSelectCharaId);
        // Label 3 holds the level and has no named constant.
        charaStatusBase.labels[3].text = "" + level;




        //次のレベルまでの経験値
        long nowExp = GameManager.getInstance().charaStatusSaveData.Get_player_Exps(nowSelectCharaId);
        long beforeExp = GameManager.getInstance().charaStatusSaveData.GetBeforePlayerNextExp(nowSelectCharaId);
        // Experience is measured from the threshold of the current level. For example, a previous
        // threshold of 1000, next of 1500 and current of 1200 give 200 of 500, which is 40%, and a
        // gauge x scale of 0.4.
        long nowPat = nowExp - beforeExp;
        long nextPat = GameManager.getInstance().charaStatusSaveData.GetPlayerNextExp(nowSelectCharaId) - beforeExp;
        int nowParcentPat = (int)(((float)(nowExp - beforeExp) / nextPat) * 100);
        charaStatusBase.labels[Label_ExpVal].text = "" + nowPat;
        charaStatusBase.labels[Label_ExpValPar].text = "" + nowParcentPat + "%";
        charaStatusBase.labels[Label_ExpNextVal].text = "" + nextPat;
        //次のレベルまでの経験値ゲージ
        charaStatusBase.sprites[Sprite_ExpParGage].transform.localScale = new Vector3((float)nowParcentPat / 100, 1, 1);


        //スキルレベル＆強化必要ゴールド
        //０スキル情報取得
        int nowLevel = SaveLoad.get_skill_Level(nowSelectCharaId, 0);
        int nextMoney = SaveLoad.getSkillLevelUpMoney(nowSelectCharaId, 0);
        int MaxLevel = SaveLoad.GetSkillMaxLevel(nowSelectCharaId, 0);
        //表示
        charaStatusBase.labels[Label_SkillLevel].text = "" + nowLevel + "/" + MaxLevel;
        //表示用に色を選択
        string color2 = "ffffff";
        // When a level-up is not allowed, the button is disabled, its marker hidden, a dark
        // overlay drawn and the cost turned red. Otherwise the overlay is made fully transparent.
        if (false == SaveLoad.IsOkSkillLevelUp(nowSelectCharaId))
        {
            _skillLevelUpButton.enabled = false;
            charaStatusBase.objs[0].gameObject.SetActive(false);
            charaStatusBase.sprites[Sprite_OffButton].color = new Color(0.2f, 0.2f, 0.2f, 0.6f);
            color2 = "ff0000";
        }
        else
        {
            _skillLevelUpButton.enabled = true;
            charaStatusBase.objs[0].gameObject.SetActive(true);
            charaStatusBase.sprites[Sprite_OffButton].color = new Color(1, 1, 1, 0);
        }
        // The cost label always shows the price of skill 0's next level, coloured by the branch
        // above.
        charaStatusBase.labels[Label_SkillLevelCost].text = "[" + color2 + "]" + nextMoney + "G";
    }
}
