/*
 * Grants treasure rewards and builds the result entries that UIManager shows.
 * SettingGiveDropTreasure gives every fixed reward plus at most one weighted random pick.
 * SettingGiveBockTreasure grants a skill reward and consumes one skill book. Both go through
 * GiveItemAndMakeResultMsg, which applies a reward to SaveLoad data, records a result entry and
 * returns the level points gained. createTreasure replaces the single spawned treasure effect and
 * scales it three times larger for a bonus.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TreasureBoxManager : TreasureBoxDataBase
{
	private static TreasureBoxManager main;
	[SerializeField]
	private EffectTreasure originalTreasureObj;
	[SerializeField]
	iTweenPath treasurePath;

	EffectTreasure nowTreasure;
	// Use this for initialization
	void Start()
	{
		main = this;
	}
	public static TreasureBoxManager GetInstance()
	{
		return main;
	}

	public void createTreasure(bool bonus)
	{
		if (nowTreasure != null)
		{
			// Only one treasure effect exists at a time; Destroy removes the old one at the end of
			// the frame.
			Destroy(nowTreasure.gameObject);
			nowTreasure = null;
		}
		nowTreasure = Instantiate(originalTreasureObj);
		nowTreasure.transform.parent = transform;
		if (bonus)
		{
			nowTreasure.transform.localScale = new UnityEngine.Vector3(3, 3, 3);
		}
		else
		{
			nowTreasure.transform.localScale = new UnityEngine.Vector3(1, 1, 1);
		}
	}


	public void SettingGiveDropTreasure(List<TreasureData> tresureList, List<TreasureData> fixednessTreasureList)
	{
		List<TreasureData> giveItemList = new List<TreasureData>();

		// Fixed rewards are added first, so their result entries come before the random one.
		foreach (var data in fixednessTreasureList)
		{
			giveItemList.Add(data);
		}

		//*** 全確率をたすよおおお
		float allPar = tresureList.Select(d => d.itemPar).Sum();

		Library.LogNumber("====allPar " + allPar, 11);

		// This is a cumulative weighted pick. With weights 1, 3 and 6, allPar is 10, and a roll of
		// 2.5 passes 1 and stops at 4, so the second entry wins. An empty list adds nothing, and
		// all-zero weights pick the first entry.
		float randVal = UnityEngine.Random.Range(0, allPar);

		Library.LogNumber("====randomVal " + randVal, 11);
		float nowPar = 0;
		foreach (var treasure in tresureList)
		{
			nowPar += treasure.itemPar;
			if (randVal <= nowPar)
			{
				giveItemList.Add(treasure);
				break;
			}
		}

		Library.LogNumber("====giveItemList.count " + giveItemList.Count, 11);

		foreach (var data in giveItemList)
		{
			GiveItemAndMakeResultMsg(data);
		}
		// The refresh runs after every reward is applied, so newly added special items are
		// included.
		GameManager.getInstance().specialItemDataBase.UpdateSpecialItemData();
	}

	public int SettingGiveBockTreasure(SkillStatusFixingManager.CHARA_KIND charakind, int bockKind)
	{
		// Clears earlier results, so the window shows only this book's reward.
		UIManager.getInstance().ClearItemResultData();

		// The book index plus one becomes the skill id, so book 0 grants skill 1.
		int itemKind = bockKind + 1;
		int itemVal = 0;

		TreasureData skillbock = new TreasureBoxDataBase.TreasureData(TreasureBoxDataBase.ITEM_KIND.ITEM_SKILL, itemKind, 0.0f, itemVal, 100, charakind);
		int addSkillPower = GiveItemAndMakeResultMsg(skillbock);

		skillbock = null;



		//スキル書減る
		SaveLoad.MaterialData.AddSkillBock(bockKind, -1);
		// The result is 0 when the skill was newly learned, because addLevelPoint is only set for
		// an existing skill.
		return addSkillPower;
	}

	int GiveItemAndMakeResultMsg(TreasureData treasure)
	{
		TreasureBoxDataBase.ITEM_KIND itemkind = TreasureBoxDataBase.ITEM_KIND.ITEM_CHARA;

		string itemname = string.Empty;
		string itemdetails = string.Empty;
		int start = 0;
		int goal = 0;

		string addSkillText = string.Empty;

		string addSkillIconName = string.Empty;

		bool updateScale = false;

		int itemVal = treasure.itemVal;
		int addLevelPoint = 0;
		switch (treasure.itemKind)
		{
			case TreasureBoxDataBase.ITEM_KIND.ITEM_GOLD:

				int goldVal = treasure.itemVal;
				// The adjusted amount is what gets stored, shown and banked in ItemManager; no
				// pickups spawn at this point, and CreateWaitMaterial spawns them later.
				goldVal = (int)SaveLoad.MaterialData.CalculationAddGold(goldVal,1000, true);
				itemVal = goldVal;
				itemkind = TreasureBoxDataBase.ITEM_KIND.ITEM_GOLD;
				itemname = goldVal.ToString() + "G";
				itemdetails = "お金。\nスキルのLvアップなどに使います！\n";
				start = (int)SaveLoad.MaterialData.getGold();
				goal = (int)(SaveLoad.MaterialData.getGold() + goldVal);

				SaveLoad.MaterialData.addGold(goldVal);
				ItemManager.getInstance().SettingWaitMaterial(goldVal, ItemMove.ITEM_TYPE.GOLD);

				addSkillIconName = "money";

				break;
			case TreasureBoxDataBase.ITEM_KIND.ITEM_CRISTAL:

				int cristalVal = treasure.itemVal;

				itemVal = cristalVal;
				itemkind = TreasureBoxDataBase.ITEM_KIND.ITEM_CRISTAL;
				itemname = cristalVal.ToString() + "こ";
				itemdetails = "貴重な資源。\n城ガチャとかクエストLvリセットに使います！\n";
				start = (int)SaveLoad.MaterialData.GetCristal();
				goal = (int)(SaveLoad.MaterialData.GetCristal() + cristalVal);

				SaveLoad.MaterialData.AddCristal(cristalVal);
				// Crystals spawn pickups immediately and count toward ItemManager's pending
				// crystal total.
				ItemManager.getInstance().createItem(Vector3.zero, cristalVal, ItemMove.ITEM_TYPE.CRISTAL);


				addSkillIconName = "cristal";

				break;
			case TreasureBoxDataBase.ITEM_KIND.ITEM_KEY:

				int keyKind = treasure.itemId;
				int keyValue = treasure.itemVal;

				itemkind = TreasureBoxDataBase.ITEM_KIND.ITEM_KEY;
				itemname = TreasureBoxDataBase.SKILL_BOCK_NAMES[keyKind] + keyValue + "こ";
				itemdetails = TreasureBoxDataBase.TREASURE_DETAILS[keyKind];
				start = (int)SaveLoad.MaterialData.GetSkillBock(keyKind);
				goal = (int)(SaveLoad.MaterialData.GetSkillBock(keyKind) + keyValue);

				SaveLoad.MaterialData.AddSkillBock(keyKind, keyValue);


				addSkillIconName = "takara";
				break;
			case TreasureBoxDataBase.ITEM_KIND.ITEM_SKILL:

				//乱数
				int charaKind = (int)treasure.charaKind;
				if (treasure.charaKind == SkillStatusFixingManager.CHARA_KIND.CHARA_RANDOM)
				{
					// CHARA_RANDOM becomes a random owned character id; the int Range excludes
					// Count, and an empty list would throw on the index.
					List<int> playerIdList = SaveLoad.get_player_Id_List();
					charaKind = playerIdList[UnityEngine.Random.Range(0, playerIdList.Count)];
				}



				SkillFixingBase skill = SkillStatusFixingManager.getInstance().getSkillData((SkillStatusFixingManager.CHARA_KIND)charaKind);
				//スキルNoは 0から始まる
				int skillId = treasure.itemId;

				int addAwakePoint = 0;

				//レベル0の場合は必ず習得できる
				if (SaveLoad.get_skill_Level(charaKind, skillId) <= 0)
				{
					addAwakePoint = 100;
					updateScale = true;
				}
				else
				{
					//加算するポイント計算（100を分割
					addAwakePoint = SaveLoad.CalculationAddSkillAwakeningPoint(charaKind, skillId);

					addLevelPoint = addAwakePoint;
				}

				//ここでスキルレベルの取得
				int startPower = SaveLoad.GetSkillAwakeningPar(charaKind, skillId);
				


				int goalPower = SaveLoad.AddSkillAwakeningPar(charaKind, skillId, addAwakePoint);

				string skillName = skill.getSkillName(skillId);
				string chara = skill.player_name;
				string detail = skill.getSkillDetail(skillId);

				string appenddetails = string.Empty;

				bool awakeningMax = false;
				bool awakeningNew = false;


				// A goalPower of 1 means newly learned and 2 means limit broken; other values
				// leave no text and are not recorded.
				switch (goalPower)
				{
					case 1:
						addSkillText = "スキル習得!";
						awakeningNew = true;
						break;
					case 2:
						addSkillText = "スキル限界突破!";
						awakeningMax = true;
						break;
				}
				if (awakeningMax || awakeningNew)
				{	//スキル習得or限界突破は記録に残す
					MakeSpecialItemParameterWindow.AddSkillData((SkillStatusFixingManager.CHARA_KIND)charaKind, skillId, awakeningMax, awakeningNew);
				}


				itemkind = TreasureBoxDataBase.ITEM_KIND.ITEM_SKILL;
				itemname = "[" + chara + "]" + skillName + " " + addAwakePoint + "%";
				itemdetails = detail + appenddetails;
				start = startPower;
				// The goal shown is start plus the added points, not goalPower.
				goal = startPower + addAwakePoint;
				addSkillIconName = skill.charaIcon;

				break;
			case TreasureBoxDataBase.ITEM_KIND.ITEM_SPECIAL:
				int itemId = treasure.itemId;
				Library.LogNumber("itemId " + itemId, 11);

				SpecialItemBase item = GameManager.getInstance().specialItemDataBase.GetItemData(itemId);

				int startPar = 0;
				Save_SpecialItemStatus data = SaveLoad.MySystemData.GetSpecialItemToId(itemId);

				int level = 0;
				if (data != null)
				{
					startPar = data.itemPar;
					level = data.itemLevel;
				}

				int point = 0;
				if (level == 0)
				{
					//獲得
					point = 100;
					addSkillText = "どうぐ入手！";
					updateScale = true;
				}
				else
				{
					// Points shrink with level: level 1 gives 50 plus 0 to 49, and level 3 gives
					// 25 plus 0 to 24. Level 0 always gives 100 and counts as obtaining the item.
					point = 100 / (level + 1);
					point += UnityEngine.Random.Range(0, point);

					addSkillText = "どうぐLvUP！";
					addLevelPoint = point;
				}


				itemkind = TreasureBoxDataBase.ITEM_KIND.ITEM_SPECIAL;
				itemname = item.name + " " + point + "%";
				itemdetails = item.details;
				// Each × in the details is replaced by the item's power value.
				itemdetails = itemdetails.Replace("×", item.power + string.Empty);
				start = startPar;
				goal = startPar + point;
				addSkillIconName = item.itemIcon;

				SaveLoad.MySystemData.AddSpecialItem(itemId, point);
				break;
		}
		// Every reward adds one entry. Kinds with no case here keep ITEM_CHARA, empty texts and
		// zero values.
		UIManager.getInstance().AddItemResultData(new StockItemResult.ItemResultBase(itemkind, itemname, itemdetails, itemVal, treasure.itemId, updateScale, addSkillText, addSkillIconName));
		return addLevelPoint;
	}
}
