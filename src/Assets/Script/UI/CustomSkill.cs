/*
 * Drives the six-row skill list for the selected character. SelectCharaIdOfSkill stores the
 * character id and loads that character's skill table, so it has to run before the other methods.
 * FirstSkillWindowCreate clones the row template six times, once per instance, and wires a
 * level-up and a detail button on each row. Those handlers recover the row index from the button
 * name and read the character id at click time, so they follow later character switches without a
 * rebuild. SpriteSkillUpdate repaints every row from save data. A successful level-up also
 * refreshes the status panel and icons through CustomChara.
 */
using UnityEngine;
using System.Collections.Generic;

public class CustomSkill
{
    private CustomChara customChara;
    private int nowSelectSkill;

    private List<ViewLabels> skillButtonList;

    UIScrollView skillListWindow;
    ViewLabels skillButtonOriginal;
    ViewLabels _skillDetailObject;


    //口口口口口口口口
    //クラス初期化処理
    //口口口口口口口口
    //各クラスインスタンスを記憶
    public CustomSkill(CustomChara charaStatus,
                       UIScrollView skillList,
                       ViewLabels skillButton,
                       ViewLabels skillDetailObject)
    {
        customChara = charaStatus;
        skillListWindow = skillList;
        skillButtonOriginal = skillButton;

        _skillDetailObject = skillDetailObject;
    }




    //口口口口口口口口
    //キャラ情報受け取り処理
    //口口口口口口口口
    //渡された情報を記憶
    public void SelectCharaIdOfSkill(int id)
    {
        nowSelectCharaId = id;
        // The id is cast directly to CHARA_KIND. The resulting table is used both by
        // SpriteSkillUpdate and by the detail click handler.
        _skillDataBase = SkillStatusFixingManager.getInstance().getSkillData((SkillStatusFixingManager.CHARA_KIND)nowSelectCharaId);
    }




    //口口口口口口口口
    //初期化処理
    //口口口口口口口口
    //スキル画面を初期に一回だけ作る
    public void FirstSkillWindowCreate()
    {
        //ダメだったら
        if(firstSkillFlag)
        {
            // Once the rows exist, reopening the screen reuses them, and only SpriteSkillUpdate
            // changes their contents.
            return;
        }




        skillButtonList = new List<ViewLabels>();

        //６回繰り返し
        for (int i = 0; i < 6; i++)
        {
            //複製物を作りつつ情報を記憶
            ViewLabels obj = GameObject.Instantiate(skillButtonOriginal);
            
            //名前記憶
            obj.buttons[(int)BUTTON.LEVEL_UP].name = "" + i;
            //押されたとき
            {
                // Each loop pass declares a fresh local, so every lambda captures its own button.
                // The row index is parsed back from the name, so row 3's button yields skill 3.
                UIButton button = obj.buttons[(int)BUTTON.LEVEL_UP];
                button.onClick.Clear();
                button.onClick.Add(new EventDelegate(() =>
                {
                    nowSelectSkill = int.Parse(button.name);
                    //スキルLv上げる

                    int nextMoney = SaveLoad.getSkillLevelUpMoney(nowSelectCharaId, nowSelectSkill);
                    int nowLevel = SaveLoad.get_skill_Level(nowSelectCharaId, nowSelectSkill);
                    // The click is refused with a buzzer when the skill is not learned (level 0 or
                    // below), when gold is below the cost, or when the level has reached the
                    // maximum. For example, level 5 of max 5 buzzes.
                    int MaxLevel = SaveLoad.GetSkillMaxLevel(nowSelectCharaId, nowSelectSkill);

                    //レベルが最大｜お金たりない
                    if (nowLevel <= 0 ||
                        SaveLoad.MaterialData.getGold() < nextMoney ||
                        nowLevel >= MaxLevel)
                    {
                        SoundManager.main.Play(SoundManager.SOUND_TYPE.Buzzer);
                    }
                    //それ以外
                    else
                    {
                        SoundManager.main.Play(SoundManager.SOUND_TYPE.coin05);
                        // The cost was read before the level rises, so the cost charged is the
                        // price of this step. The save happens after the gold is taken, and the
                        // redraws follow because cost, gold and level-up availability have all
                        // changed.
                        SaveLoad.add_skill_Levels(nowSelectCharaId, nowSelectSkill);
                        SaveLoad.MaterialData.delGold(nextMoney);
                        SaveLoad.SaveAll();

                        //画像更新
                        SpriteSkillUpdate();
                        //キャラ情報とアイコンも更新
                        customChara.charaStatusClass.CharaStatusUpdate();
                        // Passing false refreshes only the level-up marks on the icons, not the
                        // names and portraits.
                        customChara.CharaIconClass.UpdateCharaIcon(false);
                    }
                }));
            }

            //名前記憶
            obj.buttons[(int)BUTTON.DETAIL].name = "" + i;
            //押されたとき
            {
                UIButton button = obj.buttons[(int)BUTTON.DETAIL];
                button.onClick.Clear();
                button.onClick.Add(new EventDelegate(() =>
                {
                    // Each click clones a new detail panel from the hidden template and activates
                    // it. The panel is handed to a dialog titled with the skill name, which is
                    // then resized to M.
                    nowSelectSkill = int.Parse(button.name);

                    //詳細画面開きます
                    ViewLabels detail = GameObject.Instantiate(_skillDetailObject);
                    detail.gameObject.SetActive(true);

                    SkillFixingBase.SkillData data = _skillDataBase.GetSkillData(nowSelectSkill);
                    //:親クラスからデータを持ってくる。
                    detail.labels[(int)SKILL_DETAIL.MSG].text = data.skill_details;
                    SkillStatusFixingManager.CHARA_KIND charaKind = (SkillStatusFixingManager.CHARA_KIND)nowSelectCharaId;
                    int nowDamage = SaveLoad.GetSkillUIDamage(nowSelectSkill, charaKind);
                    int SkillLevelPower = SaveLoad.GetSkillLevelPower(data.skillPower, charaKind);
                    int AwakeningPower = SaveLoad.GetAwakeningPower(SkillLevelPower, charaKind, nowSelectSkill);
                    // The player part is the base power times the player attack rate, truncated to
                    // an integer.
                    int AttakPlayerPower = (int)(data.skillPower * SaveLoad.GetPlayerAttakPar(charaKind));
                    // Other is whatever remains, so the lines add up to the shown total. For
                    // example, base 100, level 20, awakening 10 and player 5 with damage 150 give
                    // other 15.
                    int otherPower = nowDamage - data.skillPower - SkillLevelPower - AwakeningPower - AttakPlayerPower;
                    //:親クラスからデータを持ってくる。
                    detail.labels[(int)SKILL_DETAIL.ATTACK].text
                            = "" + data.skillPower +
                            "\n+" + SkillLevelPower +
                            "\n+" + AwakeningPower +
                            "\n+" + AttakPlayerPower +
                            "\n+" + otherPower +
                            "\n\n" + nowDamage;
                    //:親クラスからデータを持ってくる。
                    detail.labels[(int)SKILL_DETAIL.AREA].text = "[0000ff]同時攻撃数:[-][000000]" + data.skill_Area + "体";




                    //////覚醒スキル//////
                    //覚醒スキル
                    int skillAwakening = SaveLoad.GetSkillAwakening(nowSelectCharaId, nowSelectSkill);
                    //まだ覚えていない
                    if (1 > skillAwakening)
                    {
                        // An awakening level below 1 means not yet awakened, so the name and text
                        // stay masked.
                        detail.labels[(int)SKILL_DETAIL.AwakeiningName].text = "[ffff33]覚醒スキル　[ffffff]?????";
                        detail.labels[(int)SKILL_DETAIL.AwakeiningDMsg].text = "?????????";
                    }
                    else
                    {
                        string color = "000000";
                        //最大10
                        if (skillAwakening >= 10)
                        {
                            // The displayed level is capped at 10 and turns red at the cap, so a
                            // stored 12 reads "Lv 10 / 10".
                            skillAwakening = 10;
                            color = "ff0000";
                        }

                        // The awakening kind indexes both the name table and the description
                        // table.
                        SkillFixingBase.Awakening_Skill awakingData = data.skill_Awakening;

                        //:親クラスからデータを持ってくる。
                        detail.labels[(int)SKILL_DETAIL.AwakeiningName].text
                                = "[ffff33]覚醒スキル　" + "[" + color + "]"
                                + SkillFixingBase.AWAKENING_SKILL_NAME[(int)awakingData.kind] + " Lv " + skillAwakening + " / " + 10;
                        //:親クラスからデータを持ってくる。
                        detail.labels[(int)SKILL_DETAIL.AwakeiningDMsg].text
                                = SkillFixingBase.AWAKENING_SKILL_DETAIL[(int)awakingData.kind];
                    }
                    //:親クラスから持ってくる。
                    DialogBase dialog = DialogManager.GetInstance().createDialog(null, _skillDataBase.getSkillName(nowSelectSkill), "", DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE.S);
                    //いくつかの情報を入れて
                    dialog.setObjct(detail.gameObject);
                    //大きさを決める
                    dialog.SetScreenSize(DialogBase.SCREEN_SIZE.M);
                }));
            }
            //SKILL
            obj.transform.parent = skillListWindow.transform;
            // Parenting comes first so the position is in the scroll window's space. Rows step
            // down 155 units each, so row 0 sits at y 0 and row 5 at y -775.
            obj.transform.localPosition = new Vector3(-325, i * -155, 1);
            obj.transform.localScale = new Vector3(1, 1, 1);
            //リストに追加。
            obj.name = "" + i;
            // The list position equals the skill index, and SpriteSkillUpdate depends on that when
            // it indexes rows.
            skillButtonList.Add(obj);
        }

        //コピー元は必要ないので見えなくします
        skillButtonOriginal.gameObject.SetActive(false);
        //一回だけ出来るようにします
        firstSkillFlag = true;
    }









    //口口口口口口口口
    //メイン処理
    //口口口口口口口口
    //カスタム画面の画像を設定します
    public void SpriteSkillUpdate()
    {
        //指定したキャラのスキルを
        //スキルを持っているかどうか、

        //６回繰り返して抜き出し
        for (int i = 0; i < 6; i++)
        {
            //情報を取得
            SkillFixingBase.SkillData data = _skillDataBase.GetSkillData(i);
            //現在のレベル取得
            int nowSkillLevel = SaveLoad.get_skill_Level(nowSelectCharaId, i);
            // Requires FirstSkillWindowCreate to have built skillButtonList and
            // SelectCharaIdOfSkill to have set the table. Each pass reads everything for skill i
            // from the save data.
            int maxSkillLevel = SaveLoad.GetSkillMaxLevel(nowSelectCharaId, i);
            //覚醒率取得
            int skillAwakeningLevel = SaveLoad.GetSkillAwakening(nowSelectCharaId, i);
            // The gauge is a percentage mapped to horizontal scale, so 40 becomes an x scale of
            // 0.4.
            int awakeningGage = SaveLoad.GetSkillAwakeningPar(nowSelectCharaId, i);
            //お金
            int nextMoney = SaveLoad.getSkillLevelUpMoney(nowSelectCharaId, i);


            //レベルが0以下だったら灰色にします。
            if(nowSkillLevel >= 1)
            {
                // A learned skill (level 1 or more) gets a full-colour panel, and an unlearned one
                // is dimmed to half brightness.
                skillButtonList[i].sprites[(int)SPRITE.SKILL_PANEL].color = new Color(1, 1, 1);
            }
            else
            {
                skillButtonList[i].sprites[(int)SPRITE.SKILL_PANEL].color = new Color(0.5f, 0.5f, 0.5f);
            }



            //もしスキルを持っていたら
            if (nowSkillLevel >= 1)
            {
                //まず空を入れる
                skillButtonList[i].labels[(int)LABELS.SKILL_NAME].text = "";
                //でスキル名を入手。
                if(i == 5)
                {
                    // Row 5 gets a bracket prefix before its name. The "+" suffix shows the
                    // awakening level, for example "+3".
                    skillButtonList[i].labels[(int)LABELS.SKILL_NAME].text += "[奥義]";
                }
                skillButtonList[i].labels[(int)LABELS.SKILL_NAME].text += _skillDataBase.getSkillName(i) + "+" + skillAwakeningLevel;
            }
            //持っていなかったら
            else
            {
                skillButtonList[i].labels[(int)LABELS.SKILL_NAME].text = "????";
            }


            //もしスキルを持っていたら
            if (nowSkillLevel >= 1)
            {
                //親クラスからダメージ取得
                int nowDamage = SaveLoad.GetSkillUIDamage(i, (SkillStatusFixingManager.CHARA_KIND)nowSelectCharaId);
                //情報を表示
                skillButtonList[i].labels[(int)LABELS.ATTACK].text = "" + nowDamage;
            }
            //持っていなかったら
            else
            {
                skillButtonList[i].labels[(int)LABELS.ATTACK].text = "????";
            }



            //もしスキルを持っていたら
            if (nowSkillLevel >= 1)
            {
                // Shown as current over maximum, for example "4/10".
                skillButtonList[i].labels[(int)LABELS.LEVEL].text = "" + nowSkillLevel + "/" + maxSkillLevel;
            }
            //持っていなかったら
            else
            {
                skillButtonList[i].labels[(int)LABELS.LEVEL].text = "????";
            }



            //もしスキルを持っていたら
            if (nowSkillLevel >= 1)
            {
                skillButtonList[i].labels[(int)LABELS.LEVEL_UP_MONEY].text = "" + nextMoney + "G\nLvアップ";
            }
            //持っていなかったら
            else
            {
                skillButtonList[i].labels[(int)LABELS.LEVEL_UP_MONEY].text = "";
            }



            //レベルが0以下だったら灰色に
            if (nowSkillLevel <= 0)
            {
                // The cases are tested in the same order as the level-up handler's refusal rules.
                // Unlearned gives grey with red cost text, maxed gives pink with black text, short
                // of gold gives light grey with red text, and otherwise the button is white. The
                // colour therefore predicts whether a click will buzz.
                skillButtonList[i].sprites[(int)SPRITE.LEVEL_UP_BUTTON].color = new Color(0.5f, 0.5f, 0.5f);
                skillButtonList[i].labels[(int)LABELS.LEVEL_UP_MONEY].color = new Color(1, 0.1f, 0.1f);
            }
            else if(nowSkillLevel >= maxSkillLevel)
            {
                skillButtonList[i].sprites[(int)SPRITE.LEVEL_UP_BUTTON].color = new Color(1, 0.5f, 0.5f);
                skillButtonList[i].labels[(int)LABELS.LEVEL_UP_MONEY].color = new Color(0, 0, 0);
            }
            else if (SaveLoad.MaterialData.getGold() < nextMoney)
            {
                skillButtonList[i].sprites[(int)SPRITE.LEVEL_UP_BUTTON].color = new Color(0.75f, 0.75f, 0.75f);
                skillButtonList[i].labels[(int)LABELS.LEVEL_UP_MONEY].color = new Color(1, 0.1f, 0.1f);
            }
            else
            {
                skillButtonList[i].sprites[(int)SPRITE.LEVEL_UP_BUTTON].color = new Color(1, 1, 1);
                skillButtonList[i].labels[(int)LABELS.LEVEL_UP_MONEY].color = new Color(0, 0, 0);
            }




            //もしスキルを持っていたら
            if (nowSkillLevel >= 1)
            {
                //詳細ボタンを使えるように
                skillButtonList[i].buttons[(int)BUTTON.DETAIL].gameObject.SetActive(true);
            }
            //持っていなかったら
            else
            {
                //詳細ボタンを使えないように
                skillButtonList[i].buttons[(int)BUTTON.DETAIL].gameObject.SetActive(false);
            }




            //覚醒ゲージを増減する
            skillButtonList[i].sprites[(int)SPRITE.COMBO_GAGE].transform.localScale = new Vector3((float)awakeningGage / 100, 1, 1);
            //数字も表示
            skillButtonList[i].labels[(int)LABELS.COMBO_GAGE_NUMBER].text = "" + awakeningGage + "%";
            



            //初期スキルだったら
            if(0 == i ||
               5 == i)
            {
                //ディレイラベルを表示しないようにします
                skillButtonList[i].objs[0].gameObject.SetActive(false);
            }
            //発動までの時間セット
            else
            {
                //発動までの時間を増減する
                skillButtonList[i].labels[(int)LABELS.DELAY].text = _skillDataBase.getSkillFixingDelay(i).ToString();
                //ディレイラベルを表示するようにします
                skillButtonList[i].objs[0].gameObject.SetActive(true);
            }




            //覚醒スキルを持っていなかったら
            int skillAwakeningLv = SaveLoad.GetSkillAwakening(nowSelectCharaId, i);
            // The awakening level is read again here. Below 1 shows a grey mask, otherwise the
            // awakening kind name in yellow.
            if (1 > skillAwakeningLv)
            {
                skillButtonList[i].labels[(int)LABELS.AwakeiningName].text
                        = "[444444]" + "?????";
            }
            //持っていたら
            else
            {
                SkillFixingBase.Awakening_Skill awakeningData = data.skill_Awakening;
                //スキル名表示
                skillButtonList[i].labels[(int)LABELS.AwakeiningName].text
                        = "[ffff00]" + SkillFixingBase.AWAKENING_SKILL_NAME[(int)awakeningData.kind];
            }
        }
    }






    private int nowSelectCharaId = -1;

    private const int LEVEL_UP_BUTTON = 0;
    private const int DETAIL_BUTTON = 1;


    /// <summary>
    /// Set at the end of FirstSkillWindowCreate and never cleared, so the rows are built once per
    /// instance.
    /// </summary>
    private bool firstSkillFlag = false;




    /// <summary>
    /// Stays null until SelectCharaIdOfSkill runs.
    /// </summary>
    private SkillFixingBase _skillDataBase;
    private const int SKILL_DETAIL_MSG = 0;
    private const int SKILL_DETAIL_ATTACK = 1;
    private const int SKILL_DETAIL_AREA = 2;
    //名前
    private const int SKILL_DETAIL_AWAKEINGNAME = 3;
    //能力
    private const int SKILL_DETAIL_AWAKENINGDMSG = 4;


    //スキルボタンのボタン番号
    private enum BUTTON
    {
        LEVEL_UP = 0,
        DETAIL = 1,
    }

    //詳細画面のラベル番号
    private enum SKILL_DETAIL
    {
        MSG = 0,
        ATTACK = 1,
        AREA = 2,
        AwakeiningName = 3,
        AwakeiningDMsg = 4,
    }

    //スキルボタンの画像番号
    private enum SPRITE
    {
        SKILL_PANEL = 0,
        LEVEL_UP_BUTTON = 1,
        COMBO_GAGE = 2,
    }

    //スキルボタンのラベル番号
    private enum LABELS
    {
        /// <summary>
        /// These values are positions in the template's labels array, and the numbering skips 2 and
        /// 5.
        /// </summary>
        SKILL_NAME = 0,
        ATTACK = 1,
        LEVEL = 3,
        LEVEL_UP_MONEY = 4,
        COMBO_GAGE_NUMBER = 6,
        DELAY = 7,
        AwakeiningName = 8,
    }
}
