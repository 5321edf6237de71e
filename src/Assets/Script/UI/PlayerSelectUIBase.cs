/*
 * Builds seven character buttons by cloning a template inside the window, so each button's list
 * index equals its character kind, and keeps them in step with the party saved in SaveLoad.
 * SortPartyMember places party members first in a four-column grid, and UpdateCharaWindow
 * refreshes slot numbers, status text and marks. Subclasses change what a click, the status text
 * and the mark do through the virtual methods.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// キャラ7人のボタンが並ぶウィンドウ (スキル習得・パーティ編成で使う)
/// ボタンの番号はキャラの種類 (CHARA_KIND)
/// </summary>
public class PlayerSelectUIBase
{
	const int CHARA_NUM = 7;

	//ボタンの中身
	protected const int Label_Name = 0;
	protected const int Label_PartyNumber = 1;
	protected const int Label_Status = 2;
	protected const int Label_Learning = 3;

	protected const int Sprite_CharaIcon = 0;
	protected const int Sprite_Cursor = 1;
	protected const int Sprite_PartyMark = 2;

	protected List<ViewLabels> charaButtonIconList;

	GameObject _window;

	public PlayerSelectUIBase(GameObject window)
	{
		_window = window;

		//ボタンのコピー元はウィンドウの中の "CharaButton"
		ViewLabels original = window.transform.Find("CharaButton").GetComponent<ViewLabels>();

		charaButtonIconList = new List<ViewLabels>();

		for (int i = 0; i < CHARA_NUM; i++)
		{
			// Each clone is reparented next to the template and given unit scale, so it shares the
			// template's layout parent.
			ViewLabels icon = Object.Instantiate(original);
			icon.transform.parent = original.transform.parent;
			icon.transform.localScale = new Vector3(1, 1, 1);

			SkillFixingBase data = SkillStatusFixingManager.getInstance().getSkillData((SkillStatusFixingManager.CHARA_KIND)i);
			icon.labels[Label_Name].text = data.player_name;
			icon.sprites[Sprite_CharaIcon].spriteName = data.charaIcon;
			icon.sprites[Sprite_Cursor].gameObject.SetActive(false);
			icon.labels[Label_Learning].text = string.Empty;

			UIButton button = icon.buttons[0];
			// The index is stored in the button name and parsed back on click, because the handler
			// reads button.name rather than the loop variable.
			button.name = string.Empty + i;
			button.onClick.Clear();
			button.onClick.Add(new EventDelegate(() =>
			{
				SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
				CharaButtonPush(int.Parse(button.name));
			}));

			charaButtonIconList.Add(icon);
		}

		// The template is hidden after cloning so that only the seven copies show.
		original.gameObject.SetActive(false);

		SortPartyMember();
	}

	//押したキャラにカーソルをつける
	protected virtual void CharaButtonPush(int charaID)
	{
		for (int i = 0; i < charaButtonIconList.Count; i++)
		{
			// Only the button whose index equals charaID shows its cursor; an id outside the list
			// clears every cursor.
			charaButtonIconList[i].sprites[Sprite_Cursor].gameObject.SetActive(i == charaID);
		}
	}

	//キャラごとのお知らせマーク (スキルLvを上げられる)
	protected virtual void SettingActionMark(int charaID)
	{
		charaButtonIconList[charaID].objs[0].SetActive(SaveLoad.IsOkSkillLevelUp(charaID));
	}

	//キャラごとの表示 (キャラLv)
	protected virtual string SettingStatusText(int charaID)
	{
		return "Lv" + GameManager.getInstance().charaStatusSaveData.Get_player_Levels(charaID);
	}

	public virtual void OnWindow()
	{
		_window.SetActive(true);

		foreach (ViewLabels icon in charaButtonIconList)
		{
			icon.labels[Label_Learning].text = string.Empty;
			icon.sprites[Sprite_Cursor].gameObject.SetActive(false);
		}

		UpdateCharaWindow();
	}

	public virtual void OffWindow()
	{
		_window.SetActive(false);
	}

	//覚えたスキルをキャラのボタンの上に出す
	public void SkillLearning(int charaID, string text)
	{
		UILabel label = charaButtonIconList[charaID].labels[Label_Learning];
		label.text = text;
		label.transform.localPosition = new Vector3(0, 0, 0);
		// The label jumps back to the button centre first, so a repeated call restarts the 0.5 s
		// rise of 50 local units.
		iTween.MoveTo(label.gameObject, iTween.Hash("y", 50, "time", 0.5f, "islocal", true));
	}

	//パーティのキャラを前に、残りをキャラ順に並べる
	public void SortPartyMember()
	{
		List<int> order = new List<int>();
		foreach (int id in SaveLoad.get_player_Id_List())
		{
			// Empty party slots are skipped; the characters not in the party follow in ascending
			// kind order.
			if (id != SaveLoad.PARTY_EMPTY)
			{
				order.Add(id);
			}
		}
		for (int i = 0; i < charaButtonIconList.Count; i++)
		{
			if (!order.Contains(i))
			{
				order.Add(i);
			}
		}

		for (int a = 0; a < order.Count; a++)
		{
			// Position a goes to column a % 4 and row a / 4: a = 0 is (-210, 65), a = 3 is (210,
			// 65), and a = 4 wraps to (-210, -90).
			charaButtonIconList[order[a]].transform.localPosition = new Vector3(-210 + (a % 4) * 140, 65 - (a / 4) * 155, 0);
		}
	}

	//パーティの番号・表示・マークを更新
	public void UpdateCharaWindow()
	{
		List<int> party = SaveLoad.get_player_Id_List();

		for (int i = 0; i < charaButtonIconList.Count; i++)
		{
			ViewLabels icon = charaButtonIconList[i];
			int partyIndex = party.IndexOf(i);

			// Shows the 1-based slot, so a character in party index 1 reads "2"; characters
			// outside the party get neither a number nor a mark.
			icon.labels[Label_PartyNumber].text = partyIndex == -1 ? string.Empty : string.Empty + (partyIndex + 1);
			icon.sprites[Sprite_PartyMark].gameObject.SetActive(partyIndex != -1);
			icon.labels[Label_Status].text = SettingStatusText(i);
			icon.labels[Label_Learning].text = string.Empty;

			SettingActionMark(i);
		}
	}
}
