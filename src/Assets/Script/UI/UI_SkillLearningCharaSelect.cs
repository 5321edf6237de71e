/*
 * Character list for the skill-book screen, built on PlayerSelectUIBase. The book index comes from
 * UI_SkillLearning, and the skill slot used is that index plus one. Pushing a character when at
 * least one book of that type is held does the following: teaches the skill or raises its
 * awakening rate via TreasureBoxManager, prepends a result line to the log label, runs the base
 * SkillLearning display, schedules a refresh of counts half a second later, and saves. Closing the
 * list hands control back to the book grid.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_LearningCharacterSelectWindow : PlayerSelectUIBase
{
    GameObject _skillLearningBaseObject;

    UI_SkillLearning _ui_SkillLearning;

    UIButton _turnButton;

    UILabel _learningLabel;

    /// <summary>
    /// Component that runs the refresh coroutine. It is set through SetMono and needed before any
    /// push.
    /// </summary>
    MonoBehaviour _mono;

    Coroutine _coroutine;

    public UI_LearningCharacterSelectWindow(GameObject window, GameObject baseObject, UIButton button, UI_SkillLearning skillLearning, UILabel label) : base(window)
    {
        _ui_SkillLearning = skillLearning;
        _turnButton = button;
        _turnButton.onClick.Clear();

        _skillLearningBaseObject = baseObject;

        _learningLabel = label;
        _turnButton.onClick.Add(new EventDelegate(() => 
        {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
            OffWindow();
        }));
    }

    public void SetMono(MonoBehaviour mono)
    {
        _mono = mono;
    }

    protected override void CharaButtonPush(int charaID)
    {
        base.CharaButtonPush(charaID);

        // Without a book of the selected type, the push only sounds a buzzer.
        if (SaveLoad.MaterialData.GetSkillBock(_ui_SkillLearning.GetKeyIndex()) <= 0)
        {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.Buzzer);
            return;
        }

        string text = string.Empty;
        string buttonText = string.Empty;
        // Skill slots are numbered from 1 while book indices start at 0, so book 0 maps to skill
        // 1.
        int skillTreasureId = _ui_SkillLearning.GetKeyIndex() + 1;
        SkillFixingBase skillData = SkillStatusFixingManager.getInstance().
            getSkillData((SkillStatusFixingManager.CHARA_KIND)charaID);
        text += skillData.player_name;
        string skillName = skillData.getSkillName(skillTreasureId);


        bool isNewSkill = false;

        // Read before SettingGiveBockTreasure, so it holds the rate from before this push.
        int awakeningPar = SaveLoad.GetSkillAwakeningPar(charaID, _ui_SkillLearning.GetKeyIndex() + 1);
        if (SaveLoad.get_skill_Level(charaID, _ui_SkillLearning.GetKeyIndex() + 1) <= 0)
        {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.congratulations);
            text += "が" + skillName + "を習得!";
            buttonText = "習得";
            isNewSkill = true;
        }

        int val = TreasureBoxManager.GetInstance().SettingGiveBockTreasure((SkillStatusFixingManager.CHARA_KIND)charaID, _ui_SkillLearning.GetKeyIndex());

        if (!isNewSkill)
        {
            // Example: a rate of 80 plus a gain of 25 reaches 105, so the skill awakens; a gain of
            // 15 gives 95, and the line reports a 15% rise.
            if (val + awakeningPar >= 100)
            {
                text += "の" + skillName + "を覚醒!";
                buttonText = "覚醒";
                SoundManager.main.Play(SoundManager.SOUND_TYPE.congratulations);
            }
            else
            {
                text += "の" + skillName + "の覚醒率が" + val + "%UP！";
                buttonText = val + "%UP！";
                SoundManager.main.Play(SoundManager.SOUND_TYPE.lvUp);
            }
        }

        text += "\n";


        // Inserting at position 0 keeps the newest result at the top of the log.
        _learningLabel.text = _learningLabel.text.Insert(0, text);

        SkillLearning(charaID, buttonText);

        // The title count and the list are redrawn 0.5 s later, not at once.
        _coroutine = _mono.StartCoroutine(IconMoveCoroutine());

        SaveLoad.SaveAll();
    }

    IEnumerator IconMoveCoroutine()
    {
        yield return new WaitForSeconds(0.5f);

        UpdateDisplays();
    }

    /// <summary>
    /// The title shows the book name with its current count, indexing SKILL_BOCK_NAMES with the
    /// 0-based book index.
    /// </summary>
    void UpdateDisplays()
    {
        int keyIndex = _ui_SkillLearning.GetKeyIndex();
        string titleName = TreasureBoxDataBase.SKILL_BOCK_NAMES[keyIndex];
        int skillBockNum = (int)SaveLoad.MaterialData.GetSkillBock(keyIndex);
        _ui_SkillLearning.SetTitleLabel(titleName + " " + skillBockNum + "個\nどのキャラのスキルを覚える？");
        UpdateCharaWindow();
    }

    public override void OnWindow()
    {
        base.OnWindow();

        UpdateDisplays();

        SortPartyMember();



        _skillLearningBaseObject.SetActive(true);

        // A single space empties the log for this opening.
        _learningLabel.text = " ";
    }

    public override void OffWindow()
    {
        base.OffWindow();

        // Returning the parent to its book grid also clears the parent's open-list flag.
        _ui_SkillLearning.OpenKeySelect();

        _skillLearningBaseObject.SetActive(false);
    }

    protected override string SettingStatusText(int charaId)
    {
        // _ui_SkillLearning is assigned only in the constructor body, after the base constructor
        // has run, so any call before then returns an empty string.
        if (_ui_SkillLearning == null)
        {
            return string.Empty;
        }

        // Characters without the skill get a not-learned label; the others show awakening level
        // and rate.
        if (SaveLoad.get_skill_Level(charaId, _ui_SkillLearning.GetKeyIndex() + 1) <= 0)
        {
            return "未修得";
        }
        else
        {
            int awakeningLv = SaveLoad.GetSkillAwakening(charaId, _ui_SkillLearning.GetKeyIndex() + 1);
            int awakeningPar = SaveLoad.GetSkillAwakeningPar(charaId, _ui_SkillLearning.GetKeyIndex() + 1);
            return "覚醒Lv" + awakeningLv + " " + awakeningPar + "%";
        }
    }

    protected override void SettingActionMark(int index)
    {
        if (_ui_SkillLearning == null)
        {
            return;
        }

        // The mark appears only when a book of the selected type is in stock and the character has
        // not yet learned that skill.
        if (SaveLoad.MaterialData.GetSkillBock(_ui_SkillLearning.GetKeyIndex()) >= 1)
        {
            if (SaveLoad.get_skill_Level(index, _ui_SkillLearning.GetKeyIndex() + 1) <= 0)
            {
                charaButtonIconList[index].objs[0].gameObject.SetActive(true);
            }
            else
            {
                charaButtonIconList[index].objs[0].gameObject.SetActive(false);
            }
        }
        else
        {
            charaButtonIconList[index].objs[0].gameObject.SetActive(false);
        }
    }

}
