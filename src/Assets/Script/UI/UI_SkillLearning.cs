/*
 * Skill-book screen with two views: a grid of book types from UI_SkillLearningLevelSelect and a
 * character list from UI_LearningCharacterSelectWindow. Picking a book stores its index here and
 * opens the character list, which reads the index back through GetKeyIndex to teach or awaken the
 * matching skill. The close button steps back from the list to the grid, or from the grid to the
 * UI_YADO screen. A commentary window shows an intro, then a random tip on each touch or timed
 * event.
 */
using UnityEngine;

public class UI_SkillLearning : UIBase
{
    /// <summary>
    /// Set in OnStart to the most recently started instance.
    /// </summary>
    public static UI_SkillLearning main;

    [SerializeField]
    UILabel titleLabel;

    [SerializeField]
    UIButton CloseButton;

    [SerializeField]
    GameObject keyWindow;

    [SerializeField]
    GameObject charaWindowOriginal;

    [SerializeField]
    GameObject skillLearningObject;

    [SerializeField]
    ViewLabels keyButtonOriginal;

    [SerializeField]
    UIButton turnButton;

    [SerializeField]
    UILabel learningLabel;

    GameObject charaWindow;

    UI_SkillLearningLevelSelect _skillLearningLevelSelect;
    UI_LearningCharacterSelectWindow _learningCharaSelect;

    int selectKeyIndex;

    CommentaryWindow commentaryWindow;

    /// <summary>
    /// Tracks which view is showing, so the close button knows whether to step back or leave.
    /// </summary>
    bool isOpenCharaSelectWindow;

    public override void OnStart(UIManager manager)
    {
        base.OnStart(manager);

        charaWindow = Instantiate(charaWindowOriginal);
        charaWindow.transform.parent = this.transform;
        charaWindow.transform.localScale = new Vector3(1, 1, 1);
        // charaWindow has to exist before the character-select helper is built from it.
        charaWindow.transform.localPosition = new Vector3(0, -15, 0);

        commentaryWindow = manager.CreateCommentaryWindow(this.gameObject);
        commentaryWindow.SettingCharaAnime("Home_Azito");
        commentaryWindow.SettingCommentary("スキル習得", "ここではスキル書を使って\nスキルを習得できる\nスキル書を手に入れたらここで使うといいよ");

        string[] randomText = new string[] {
            "スキルは自動発動するよ\n普通の攻撃の２，３倍以上強いよ",
            "スキル書は育成クエストのスキル書ダンジョンで手に入るよ。ボスもよく落とすねぇ",
            "すでに習得しているスキルは\nスキル書を使うことで覚醒率をあげれるよ\nスキルが覚醒すると攻撃力もアップ",
            "覚醒スキルはキャラごとに違う\n詳しくはキャラ詳細を見てちょ",
            "まずは全員が全部のスキルを覚えるところを目指すといいね",
        };
        // These handlers are added in OnStart, which UIManager calls once per instance, so they do
        // not stack up on reopening.
        commentaryWindow.OnTouchEvent += () =>
        {
            commentaryWindow.SettingCommentary("スキル習得", randomText[Random.Range(0, randomText.Length)]);
        };
        commentaryWindow.OnTimeEvent += () =>
        {
            commentaryWindow.SettingCommentary("スキル習得", randomText[Random.Range(0, randomText.Length)]);
        };

        _skillLearningLevelSelect = new UI_SkillLearningLevelSelect(this, keyButtonOriginal, keyWindow);

        _learningCharaSelect = new UI_LearningCharacterSelectWindow(charaWindow, skillLearningObject, turnButton, this, learningLabel);

        // Must be set before any character is chosen, because the helper starts its refresh
        // coroutine on this component.
        _learningCharaSelect.SetMono(this);

        main = this;

        type = UIEnum.UI_TYPE.UI_SKILL_LEARNING;

        CloseButton.onClick.Clear();
        CloseButton.onClick.Add(new EventDelegate(() => 
        {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
            if(isOpenCharaSelectWindow)
            {
                _learningCharaSelect.OffWindow();
                isOpenCharaSelectWindow = false;
            }
            else
            {
                // Opens UI_YADO before closing. In the stage select scene, Close then finds
                // another active non-home screen and does not release the input stop.
                UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_YADO);
                Close();
            }
        }));
    }

    public override void OpenMove()
    {
        base.OpenMove();

        // Every opening returns to the book grid with fresh counts and hides the character list.
        _skillLearningLevelSelect.OnKeySelect();
        _skillLearningLevelSelect.UpdateKeyWindow();
        _learningCharaSelect.OffWindow();
        isOpenCharaSelectWindow = false;
    }

    public void OpenCharaSelect()
    {
        _learningCharaSelect.OnWindow();
        isOpenCharaSelectWindow = true;
    }

    public void OpenKeySelect()
    {
        isOpenCharaSelectWindow = false;
        _skillLearningLevelSelect.OnKeySelect();
        _skillLearningLevelSelect.UpdateKeyWindow();
    }

    public void SetTitleLabel(string text)
    {
        titleLabel.text = text;
    }

    /// <summary>
    /// Written by the grid's button handler before OpenCharaSelect, since the character list reads
    /// it while opening.
    /// </summary>
    public void SetKeyIndex(int index)
    {
        selectKeyIndex = index;
    }

    public int GetKeyIndex()
    {
        return selectKeyIndex;
    }

    /// <summary>
    /// Returns the grid's own copy; both hold the same index after a book is picked.
    /// </summary>
    public int GetSelectKeyIndex()
    {
        return _skillLearningLevelSelect.GetSelectKeyIndex();
    }
}
