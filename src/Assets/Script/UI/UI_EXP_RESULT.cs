/*
 * Fills one row per party slot after a battle, comparing the pre-battle levels in ExpResultData
 * with the levels now saved to show level-ups, and plays the level-up sound once if any row rose.
 * It relies on the save already holding the new values, because the current level and the
 * remaining experience are both read from charaStatusSaveData.
 */
using UnityEngine;

//===============================================================
/// <summary>
/// 勝利後の経験値リザルト: キャラごとにもらった経験値と Lv (上がったら LvUP!)
/// </summary>
//===============================================================
public class UI_EXP_RESULT : UIBase
{
	public static UI_EXP_RESULT main;

	//キャラごと: sprites[0] アイコン、labels[0] 名前、[1] Lv、[2] もらった経験値、[3] 次のLvまで
	[SerializeField]
	ViewLabels[] charaViews;
	[SerializeField]
	UIButton closeButton;

	const int LABEL_NAME = 0;
	const int LABEL_LEVEL = 1;
	const int LABEL_ADD_EXP = 2;
	const int LABEL_NEXT_EXP = 3;

	public override void OnStart(UIManager manager)
	{
		base.OnStart(manager);
		type = UIEnum.UI_TYPE.UI_EXP_RESULT;
		main = this;

		closeButton.onClick.Clear();
		closeButton.onClick.Add(new EventDelegate(() =>
		{
			Close();
		}));
	}

	/// <summary>
	/// data は経験値を足す前の値 (levels, allExps) ともらった経験値。今の Lv はセーブから
	/// </summary>
	public void SetExpResultData(ExpResultData data)
	{
		SaveLoadCharaStatus charaStatus = GameManager.getInstance().charaStatusSaveData;
		bool isLevelUp = false;
		for (int i = 0; i < charaViews.Length; i++)
		{
			CharaBase chara = PlayerManager.GetInstance().GetPlayer(i);
			ViewLabels view = charaViews[i];
			// Rows for empty slots, or beyond the length of the data arrays, are hidden.
			if (chara == null || i >= data.addExps.Length)
			{
				view.gameObject.SetActive(false);
				continue;
			}
			view.gameObject.SetActive(true);

			// The slot index is mapped to a character id before levels and experience are read
			// from the save.
			int charaId = charaStatus.GetPartyCharaId(i);
			int level = charaStatus.Get_player_Levels(charaId);
			isLevelUp |= level > data.levels[i];
			view.sprites[0].spriteName = chara.skillFixingStatus.charaIcon;
			view.labels[LABEL_NAME].text = chara.skillFixingStatus.player_name;
			view.labels[LABEL_LEVEL].text = level > data.levels[i]
				? "Lv" + data.levels[i] + "→" + level + " LvUP!"
				: "Lv" + level;
			view.labels[LABEL_ADD_EXP].text = "+" + data.addExps[i] + " EXP";
			// For example a next-level threshold of 500 with 320 experience held shows 180.
			view.labels[LABEL_NEXT_EXP].text = "次のLvまで " + (charaStatus.GetPlayerNextExp(charaId) - charaStatus.Get_player_Exps(charaId));
		}
		if (isLevelUp)
		{
			SoundManager.main.Play(SoundManager.SOUND_TYPE.lvUp);
		}
	}
}
