/*
 * Serializable bag of system-wide save state: story progress, party, skill tables, general int and
 * tick slots indexed by SaveLoad enums, per-stage arrays indexed by stage id, owned items,
 * settings, cached ranking and purchase counters. The constructor sizes the skill tables from the
 * character count and SaveLoad.SKILL_NUM. It starts every character's first skill at Lv1 and fills
 * the party with PARTY_EMPTY. Other classes read and write the public arrays directly.
 * SaveLoadGacha keeps its timer in saveDataValLong, and StageDataBaseManager keeps opening state
 * in save_stage_level and save_stage_levelMemory.
 */
using UnityEngine;
using System.Collections.Generic;

//===============================================================
/// <summary>
/// システムのセーブデータ
/// </summary>
//===============================================================
[System.Serializable]
public class SaveSystemData
{
	//ステージIDの数
	public const int STAGE_MAX = 300;
	//オーブのショップの品数 (初回ボーナス)
	public const int OBU_SHOP_NUM = 4;

	//ストーリーの進み (SaveStoryTool.STORY_PROGRESS, 0 = オープニング前)
	public int storyProgress;

	//バトルの速さ
	float battleSpeed = 1f;

	//ユーザー名 (ランキングに出る)
	public string name = string.Empty;

	//パーティ (キャラの種類, SaveLoad.PARTY_EMPTY = 空き)
	public List<int> party_List = new List<int>();

	//チュートリアルの段階
	public int tutorialHelp;

	//負けた回数
	public int loseNum;

	//リベンジボスのステージID
	public List<int> raidStageList = new List<int>();

	//スキル [キャラ, スキル]: Lv (0 = 未修得), 覚醒Lv, 覚醒率 (100% で覚醒)
	public int[,] skill_Levels;
	/// <summary>
	/// Same [chara, skill] indexing as skill_Levels.
	/// </summary>
	public int[,] skill_Awakening;
	public int[,] skill_AwakeningPar;

	//汎用の値 (SaveLoad.SAVE_KIND) と時刻 (SaveLoad.SAVE_LONG_KIND, DateTime の Ticks)
	public int[] saveDataVal = new int[(int)SaveLoad.SAVE_KIND.MAX];
	/// <summary>
	/// Ticks slots; the free-gacha time lives here.
	/// </summary>
	public long[] saveDataValLong = new long[(int)SaveLoad.SAVE_LONG_KIND.MAX];

	//ステージ (ステージIDが添字)
	public int[] save_stage_level = new int[STAGE_MAX];
	/// <summary>
	/// StageDataBaseManager reads this as the level a stage has reached. It checks open conditions
	/// against it, and a value of 1 or less marks a boss as not yet beaten. save_stage_level 0
	/// means the stage was never opened.
	/// </summary>
	public int[] save_stage_levelMemory = new int[STAGE_MAX];
	public int[] save_stage_PlayNum = new int[STAGE_MAX];
	/// <summary>
	/// One long per stage id.
	/// </summary>
	public long[] saveStageTimer = new long[STAGE_MAX];
	public List<int> save_RandomStage = new List<int>();

	//どうぐ (持っているものだけ)
	List<Save_SpecialItemStatus> specialItemList = new List<Save_SpecialItemStatus>();

	//設定 (音量 0〜100, 通知とヘルプスライムは 1 = オン)
	int bgm = 100;
	int se = 100;
	int notificationGacha = 1;
	int notificationShuffle = 1;
	int tutorialSlime = 1;
	bool gameAuto = true;

	//ランキング (ID はサーバーがくれるまで -1)
	int id = -1;
	int rank;
	long maxUser;
	int firstLoad;
	public long[] Ranking_Top_Id = new long[0];
	public string[] Ranking_Top_Name = new string[0];
	public long[] Ranking_Top_Score = new long[0];
	public long[] Ranking_Top_BattlePower = new long[0];
	public string[] Ranking_Top_Party = new string[0];
	public long[] Ranking_Top_Rank = new long[0];
	public long[] Ranking_Around_Id = new long[0];
	public string[] Ranking_Around_Name = new string[0];
	public long[] Ranking_Around_Score = new long[0];
	public long[] Ranking_Around_BattlePower = new long[0];
	public string[] Ranking_Around_Party = new string[0];
	public long[] Ranking_Around_Rank = new long[0];

	//課金・城ガチャ・ボスの記録
	int kakinCristal;
	int cristalGachaNum;
	int cristalGachaAllNum;
	int bossKill;
	bool[] obuFirstBonusUsed = new bool[OBU_SHOP_NUM];

	public SaveSystemData()
	{
		int charaNum = (int)SkillStatusFixingManager.CHARA_KIND.CHARA_MAX;
		// All three tables are [character kind, skill index].
		skill_Levels = new int[charaNum, SaveLoad.SKILL_NUM];
		skill_Awakening = new int[charaNum, SaveLoad.SKILL_NUM];
		skill_AwakeningPar = new int[charaNum, SaveLoad.SKILL_NUM];

		//最初のスキルはみんな覚えている
		for (int i = 0; i < charaNum; i++)
		{
			// Column 0 is the first skill.
			skill_Levels[i, 0] = 1;
		}

		//パーティはストーリーで決める
		for (int i = 0; i < SaveLoad.MAX_PARTY_NUM; i++)
		{
			// Always starts with MAX_PARTY_NUM slots, all empty.
			party_List.Add(SaveLoad.PARTY_EMPTY);
		}
	}

	public float GetBattleSpeed()
	{
		return battleSpeed;
	}

	public void SetBattleSpeed(float val)
	{
		battleSpeed = val;
	}

	public bool GetGameAuto()
	{
		return gameAuto;
	}

	public void SetGameAuto(bool val)
	{
		gameAuto = val;
	}

	//汎用の値
	public int getSaveData(SaveLoad.SAVE_KIND kind)
	{
		// The enum value is the array index, so a kind at or past MAX is out of range.
		return saveDataVal[(int)kind];
	}

	public void setSaveData(SaveLoad.SAVE_KIND kind, int val)
	{
		saveDataVal[(int)kind] = val;
	}

	public void addSaveData(SaveLoad.SAVE_KIND kind, int val)
	{
		saveDataVal[(int)kind] += val;
	}

	//どうぐ: 持っていなければ null
	public Save_SpecialItemStatus GetSpecialItemToId(int itemId)
	{
		// List.Find returns null when no entry has this id.
		return specialItemList.Find(x => x.itemId == itemId);
	}

	//どうぐを手に入れた: 100% たまるごとにLvアップ (はじめて手に入れたときは 100)
	public void AddSpecialItem(int itemId, int point)
	{
		Save_SpecialItemStatus item = GetSpecialItemToId(itemId);
		if (item == null)
		{
			// A new item starts at level 0 and 0%. The first 100 points make it Lv1.
			item = new Save_SpecialItemStatus(itemId);
			specialItemList.Add(item);
		}

		item.itemPar += point;
		// Carries every full 100. For example, 250 points from a new item give level 2 and 50%.
		while (item.itemPar >= 100)
		{
			item.itemPar -= 100;
			item.itemLevel++;
		}
	}

	//設定
	public int getbgm()
	{
		return bgm;
	}

	public void SetBGM(int val)
	{
		// 150 becomes 100 and -5 becomes 0; SetSE works the same way.
		bgm = System.Math.Clamp(val, 0, 100);
	}

	public int getse()
	{
		return se;
	}

	public void SetSE(int val)
	{
		se = System.Math.Clamp(val, 0, 100);
	}

	public int GetNotificationGacha()
	{
		return notificationGacha;
	}

	public void SetNotificationGacha(int val)
	{
		// The notification and slime flags are stored as given, with no clamping.
		notificationGacha = val;
	}

	public int GetNotificationShuffle()
	{
		return notificationShuffle;
	}

	public void SetNotificationShuffle(int val)
	{
		notificationShuffle = val;
	}

	public int GetTutorialSlime()
	{
		return tutorialSlime;
	}

	public void SetTutorialSlime(int val)
	{
		tutorialSlime = val;
	}

	//ランキング
	public int getID()
	{
		return id;
	}

	public void setID(int val)
	{
		id = val;
	}

	public int getRanking()
	{
		return rank;
	}

	public void setRank(int val)
	{
		rank = val;
	}

	public long GetMaxUser()
	{
		return maxUser;
	}

	public void SetMaxUser(int val)
	{
		// The int is widened to long.
		maxUser = val;
	}

	public void setFirstLoad(int val)
	{
		firstLoad = val;
	}

	//課金したオーブ
	public int GetKakinCristal()
	{
		return kakinCristal;
	}

	public void AddKakinCristal(int val)
	{
		kakinCristal += val;
	}

	//オーブの初回ボーナスがまだあるか
	public bool IsObuFirstBonuse(int index)
	{
		// index must be below OBU_SHOP_NUM.
		return !obuFirstBonusUsed[index];
	}

	public void SetObuFirstBonus(int index)
	{
		obuFirstBonusUsed[index] = true;
	}

	//城ガチャの回数 (レビューのお願いまでの分と全部)
	public int GetCristalGachaNum()
	{
		return cristalGachaNum;
	}

	public int GetCristalGachaAllNum()
	{
		return cristalGachaAllNum;
	}

	public void AddCristalGachaNum(int num)
	{
		cristalGachaNum += num;
		// Both counters rise together; InitCristalGachaNum resets only the first.
		cristalGachaAllNum += num;
	}

	public void InitCristalGachaNum()
	{
		cristalGachaNum = 0;
	}

	//ボスを倒した数
	public int GetBossKill()
	{
		return bossKill;
	}

	public void AddBossKill(int num)
	{
		bossKill += num;
	}
}
