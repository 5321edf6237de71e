/*
 * Grid of five skill-book buttons for UI_SkillLearning. Each button's count label, color and
 * enabled state follow the stored book count. Clicking one hides the grid, passes the index to the
 * parent and opens the character list. OnKeySelect and UpdateKeyWindow together bring the grid
 * back.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_SkillLearningLevelSelect
{
    UI_SkillLearning _ui_SkillLearning;

    List<ViewLabels> _keyWindowList;

    GameObject _keyWindow;

    int _selectKeyIndex;

    public UI_SkillLearningLevelSelect(UI_SkillLearning skillLearning, ViewLabels keyButtonOriginal, GameObject window)
    {
        _ui_SkillLearning = skillLearning;

        _keyWindow = window;

        _keyWindowList = new List<ViewLabels>();

        // Requires SKILL_BOCK_NAMES to hold at least five entries.
        for (int i = 0; i < 5; i++)
        {
            ViewLabels keyButton = Object.Instantiate(keyButtonOriginal);
            keyButton.transform.parent = _keyWindow.transform;
            // Three per row: i = 0..2 sit at y 140 with x -240, 0 and 240; i = 3 and 4 sit at y
            // -100 with x -240 and 0.
            keyButton.transform.localPosition = new Vector3(-240 + 240 * (i % 3),
                140 - i / 3 * 240, 0);
            keyButton.transform.localScale = new Vector3(1, 1, 1);
            _keyWindowList.Add(keyButton);

            keyButton.labels[0].text = TreasureBoxDataBase.SKILL_BOCK_NAMES[i];

            UIButton button = keyButton.buttons[0];
            // The index is kept in the button name and parsed back on click.
            button.name = i + "";
            button.onClick.Clear();
            button.onClick.Add(new EventDelegate(() =>
            {
                SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
                _selectKeyIndex = int.Parse(button.name);
                OffKeySelect();
                // The index has to reach the parent before OpenCharaSelect, because the list reads
                // it while opening.
                _ui_SkillLearning.SetKeyIndex(_selectKeyIndex);
                _ui_SkillLearning.OpenCharaSelect();
            }));

            keyButton.objs[0].gameObject.SetActive(false);
        }

        // Hides the template so that only the clones show.
        keyButtonOriginal.gameObject.SetActive(false);

        UpdateKeyWindow();
    }

    public void OnKeySelect()
    {
        _keyWindow.gameObject.SetActive(true);
        _ui_SkillLearning.SetTitleLabel("どのスキル書を使う？");
    }

    public int GetSelectKeyIndex()
    {
        return _selectKeyIndex;
    }

    void OffKeySelect()
    {
        _keyWindow.gameObject.SetActive(false);
    }

    public void UpdateKeyWindow()
    {
        for (int i = 0; i < _keyWindowList.Count; i++)
        {
            ViewLabels keyButton = _keyWindowList[i];
            int getSkillBockNum = (int)SaveLoad.MaterialData.GetSkillBock(i);
            keyButton.labels[1].text = getSkillBockNum + "こ";
            UISprite sprite = keyButton.buttons[0].GetComponent<UISprite>();
            // Buttons with no books are disabled and greyed to 0.6, so they can't be picked.
            if (getSkillBockNum >= 1)
            {
                keyButton.objs[0].gameObject.SetActive(true);
                keyButton.buttons[0].enabled = true;
                sprite.color = new Color(1f, 1f, 1f);
            }
            else
            {
                keyButton.objs[0].gameObject.SetActive(false);
                keyButton.buttons[0].enabled = false;
                sprite.color = new Color(0.6f, 0.6f, 0.6f);
            }
        }
    }
}
