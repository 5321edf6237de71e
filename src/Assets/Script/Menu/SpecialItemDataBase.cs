/*
 * Loads the item master from a CSV resource and turns the items the save data marks as owned into
 * bonus totals per character. UpdateSpecialItemData recomputes every total from scratch using each
 * item's level-scaled power, and the getters only read those cached totals, so it must run again
 * after item levels change. Items whose character kind is at or beyond CHARA_NUM apply to everyone
 * and are folded into each character's entry.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//===============================================================
/// <summary>
/// どうぐのマスターと、持っているどうぐの効果の合計
/// </summary>
//===============================================================
public class SpecialItemDataBase
{
	const int CHARA_NUM = (int)SkillStatusFixingManager.CHARA_KIND.CHARA_MAX;

	List<SpecialItemBase> itemDatas;

	//キャラごとの効果 (全員への効果を含む)
	float[] addPower = new float[CHARA_NUM];
	float[] addHp = new float[CHARA_NUM];
	int[] addDamage = new int[CHARA_NUM];

	//全員への効果
	float allAddPower;
	float allAddHp;
	int allAddDamage;
	long expUp;

	public SpecialItemDataBase()
	{
		itemDatas = new List<SpecialItemBase>();
		TextAsset asset = Resources.Load("Master/specialItem_master") as TextAsset;
		foreach (ArrayList row in Library.ConvertCSV(asset.ToString()))
		{
			// Columns are read as id, name, power, c[3], type, character kind, place, c[7], then
			// the description from column 8 with literal \n turned into newlines; Enum.Parse
			// throws on a name it does not know.
			string[] c = (string[])row.ToArray(typeof(string));
			itemDatas.Add(new SpecialItemBase(
				int.Parse(c[0]),
				c[1],
				float.Parse(c[2], System.Globalization.CultureInfo.InvariantCulture),
				c[3],
				(SpecialItemBase.SPECIAL_ITEM_TYPE)System.Enum.Parse(typeof(SpecialItemBase.SPECIAL_ITEM_TYPE), c[4]),
				(SkillStatusFixingManager.CHARA_KIND)System.Enum.Parse(typeof(SkillStatusFixingManager.CHARA_KIND), c[5]),
				c[8].Replace("\\n", "\n"),
				(SpecialItemBase.SPECIAL_ITEM_PLACE)System.Enum.Parse(typeof(SpecialItemBase.SPECIAL_ITEM_PLACE), c[6]),
				int.Parse(c[7])));
		}
		UpdateSpecialItemData();
	}

	public SpecialItemBase GetItemData(int id)
	{
		return itemDatas.Find(x => x.id == id);
	}

	public List<SpecialItemBase> GetItemDataToPlace(SpecialItemBase.SPECIAL_ITEM_PLACE place)
	{
		return itemDatas.FindAll(x => x.Special_Item_Place == place);
	}

	//持っているか (Lv1 以上)
	int GetItemLevel(int id)
	{
		Save_SpecialItemStatus data = SaveLoad.MySystemData.GetSpecialItemToId(id);
		// An item with no save entry counts as level 0, that is, not owned.
		return data == null ? 0 : data.itemLevel;
	}

	//集めた割合 (%)
	float HavePercent(List<SpecialItemBase> items)
	{
		if (items.Count == 0)
		{
			return 0f;
		}
		// For example 3 owned items out of 4 gives 75; the empty-list case above returns 0 instead
		// of dividing by zero.
		return items.FindAll(x => GetItemLevel(x.id) >= 1).Count * 100f / items.Count;
	}

	public float GetItemPlacePercent(SpecialItemBase.SPECIAL_ITEM_PLACE place)
	{
		return HavePercent(GetItemDataToPlace(place));
	}

	public float GetAllItemPercent()
	{
		return HavePercent(itemDatas);
	}

	//Lv が1上がるごとに効果が2割上がる
	public float GetSpecialItemPower(int id)
	{
		SpecialItemBase item = GetItemData(id);
		// Unowned items are treated as Lv1: Lv1 gives power × 5 / 5, while Lv3 gives power × 7 /
		// 5, which is 1.4 times the base.
		return item.power * (4 + System.Math.Max(1, GetItemLevel(id))) / 5f;
	}

	//持っているどうぐから効果を計算しなおす
	public void UpdateSpecialItemData()
	{
		// Fresh arrays are allocated here, so an array returned earlier by GetAddPower or GetAddHp
		// keeps the old totals.
		addPower = new float[CHARA_NUM];
		addHp = new float[CHARA_NUM];
		addDamage = new int[CHARA_NUM];
		allAddPower = 0f;
		allAddHp = 0f;
		allAddDamage = 0;
		expUp = 0;

		foreach (SpecialItemBase item in itemDatas)
		{
			if (GetItemLevel(item.id) == 0)
			{
				continue;
			}
			float power = GetSpecialItemPower(item.id);
			int chara = (int)item.charaKind;
			bool all = chara >= CHARA_NUM;
			switch (item.specialItemType)
			{
				case SpecialItemBase.SPECIAL_ITEM_TYPE.ATTACK_UP:
					if (all) allAddPower += power; else addPower[chara] += power;
					break;
				case SpecialItemBase.SPECIAL_ITEM_TYPE.TIME_UP:
					if (all) allAddHp += power; else addHp[chara] += power;
					break;
				case SpecialItemBase.SPECIAL_ITEM_TYPE.DAMAGE_ADD:
					// Each item's power is truncated before it is added, so two items of 2.8 sum
					// to 4, not 5.
					if (all) allAddDamage += (int)power; else addDamage[chara] += (int)power;
					break;
				case SpecialItemBase.SPECIAL_ITEM_TYPE.EXP_UP:
					expUp += (long)power;
					break;
			}
		}
		for (int i = 0; i < CHARA_NUM; i++)
		{
			// Runs after the loop so the shared totals reach every character's entry exactly once;
			// the all-character getters still return the shared part alone.
			addPower[i] += allAddPower;
			addHp[i] += allAddHp;
			addDamage[i] += allAddDamage;
		}
	}

	public float[] GetAddPower()
	{
		return addPower;
	}

	public float GetAddPower(int chara)
	{
		return addPower[chara];
	}

	public float[] GetAddHp()
	{
		return addHp;
	}

	public float GetAddHp(int chara)
	{
		return addHp[chara];
	}

	public int GetAddDamage(int chara)
	{
		return addDamage[chara];
	}

	public float GetAllAddPower()
	{
		return allAddPower;
	}

	public float GetAllAddHP()
	{
		return allAddHp;
	}

	public int GetAllAddDamage()
	{
		return allAddDamage;
	}

	//経験値アップ (%)
	public long GetExpUp()
	{
		return expUp;
	}

	//パーティーのHP (バトルの時間)
	public float GetPlayerHp()
	{
		float hp = 0f;
		foreach (int id in SaveLoad.get_player_Id_List())
		{
			// Sums each party member's HP from SaveLoad.GetPlayerHP; ids at or above CHARA_NUM add
			// nothing.
			if (id < CHARA_NUM)
			{
				hp += SaveLoad.GetPlayerHP((SkillStatusFixingManager.CHARA_KIND)id);
			}
		}
		return hp;
	}
}
