/*
 * Displays one ranking row or the player's own record: name, score and battle-point labels plus
 * one party icon per sprite slot. UI_RANK uses one instance for the player's data and clones
 * others as rows, filling them through UpdateData and tinting them through ChangeMyRankColor. The
 * optional name-edit button opens a name dialog. Confirming it refreshes this panel from save
 * data, saves, then asks UI_RANK.main to rebuild the rows, so the ranking screen must have started
 * first.
 */
using System.Collections.Generic;
using UnityEngine;


public class UIRankMyData : MonoBehaviour
{
    [SerializeField]
    private UILabel MyNameLabel;
    [SerializeField]
    private UILabel MyScoreLabel;
    [SerializeField]
    private UILabel MyBattlePointLabel;
    [SerializeField]
    private UIButton NameEditButton;
    [SerializeField]
    private List<UISprite> CharaIconSpriteList;

    void Start()
    {
        // Only an instance that has the button assigned gets name editing; row clones can leave it
        // unset.
        if (NameEditButton != null)
        {
            NameEditButton.onClick.Clear();
            NameEditButton.onClick.Add(new EventDelegate(() =>
            {
                var dialog = DialogManager.GetInstance().CreateNameDialog();
                dialog.OnYes = () =>
                {
                    UpdateMyData();
                    SaveLoad.SaveAll();
                    UI_RANK.main.RankerUpdate();
                };
            }));
        }
    }

    /// <summary>
    /// マイデータの更新
    /// </summary>
    public void UpdateMyData()
    {
        // Reads the current user name, score, battle point and party id list from SaveLoad and
        // passes them through the same path that ranking rows use.
        UpdateData(SaveLoad.GetUserName(), SaveLoad.MaterialData.GetScore().ToString(),
            SaveLoad.CalculationBattlePoint().ToString(), SaveLoad.get_player_Id_List());
    }

    /// <summary>
    /// 個人戦績の更新
    /// </summary>
    /// <param name="name">ユーザー名</param>
    /// <param name="score">スコア　</param>
    /// <param name="battlePoint">戦闘力　</param>
    /// <param name="charaIdList">パーティ編成</param>
    public void UpdateData(string name, string score, string battlePoint, List<int> charaIdList)
    {
        MyNameLabel.text = name;
        MyScoreLabel.text = score;
        MyBattlePointLabel.text = battlePoint;

        // Loops over the sprite slots, not the ids, so charaIdList needs at least as many entries
        // as CharaIconSpriteList; a shorter list throws on the index.
        for (int i = 0; i < CharaIconSpriteList.Count; i++)
        {
            UISprite Icon = CharaIconSpriteList[i];
            // Each party id is cast to CHARA_KIND to look up that character's icon name in the
            // skill data.
            SkillFixingBase charaData = SkillStatusFixingManager.getInstance().getSkillData((SkillStatusFixingManager.CHARA_KIND)charaIdList[i]);
            Icon.spriteName = charaData.charaIcon;
        }
    }

    /// <summary>
    /// 自分のランクを書いていた場合は名前を光らせる
    /// </summary>
    /// <param name="isPlayer"></param>
    public void ChangeMyRankColor(bool isPlayer)
    {
        // Other rows turn black and the player's row red (1, 0, 0).
        Color chageColor = new Color(0, 0, 0);
        if (isPlayer)
        {
            chageColor = new Color(1, 0, 0);
            // In UI_RANK.RankerUpdate this runs before UpdateData, which sets the name text again,
            // so there only the colour has an effect.
            MyNameLabel.text = SaveLoad.GetUserName();
        }
        MyNameLabel.color = chageColor;
        MyScoreLabel.color = chageColor;
        MyBattlePointLabel.color = chageColor;
    }
}
