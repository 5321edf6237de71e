/*
 * On the first getInstance call, loads stage_master into a list of StageDataBase. It answers which
 * stages are playable by comparing each stage's open condition with save_stage_levelMemory in
 * SaveLoad.MySystemData. A playability check can write to the save: OpenStage sets a stage to Lv1
 * the first time it is found open. This happens through GetPlayOkStage, GetBossStageIdList,
 * GetShuffleRandomStage, GetNewRaidStage and CalculationStageLevelToOpenStage. Shuffle and raid
 * picks draw random indexes from the playable list with Library.getRandomInt.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

//===============================================================
/// <summary>
/// ステージマスタ (Resources/Master/stage_master) と、ステージの開放・シャッフル・リベンジの計算
/// 1行 = id,名前,説明,ランク,開放ステージid(0 = 最初から),開放Lv,戦闘力,魔物(a/b/..),リーダー,ボス,ドロップ...
/// ドロップは LoadDropItemData の書式 (KIND/id/per/val[/chara])
/// </summary>
//===============================================================
public class StageDataBaseManager : CsvLoadBase
{
	//育成クエストのシャッフルで選ぶ数
	public const int SHUFFLE_STAGE_NUM = 3;

	static StageDataBaseManager instance;

	List<StageDataBase> stageList;

	public static StageDataBaseManager getInstance()
	{
		if (instance == null)
		{
			instance = new StageDataBaseManager();
			// The CSV is read once; later calls reuse the list.
			instance.Loading();
		}
		return instance;
	}

	void Loading()
	{
		stageList = new List<StageDataBase>();

		TextAsset asset = Resources.Load("Master/stage_master") as TextAsset;
		ArrayList csv = Library.ConvertCSV(asset.ToString());
		foreach (ArrayList csvData in csv)
		{
			// Columns are used by position: 0 id through 9 boss, then drops from 10.
			string[] cells = (string[])csvData.ToArray(typeof(string));

			StageDataBase data = new StageDataBase();
			data.stageId = int.Parse(cells[0]);
			data.stageName = cells[1];
			data.detail = cells[2];
			data.rank = (StageDataBase.STAGE_RANK)Enum.Parse(typeof(StageDataBase.STAGE_RANK), cells[3]);

			int openId = int.Parse(cells[4]);
			// An open id of 0 leaves StageLvOpen null, and column 5 is not read.
			if (openId != 0)
			{
				data.StageLvOpen = new StageDataBase.OpenCondition();
				data.StageLvOpen.StageId = openId;
				data.StageLvOpen.StageLevel = int.Parse(cells[5]);
			}

			data.power = long.Parse(cells[6]);

			//ボスのステージは魔物なし (空)
			data.enemyList = new List<EnemyStatus.ENEMY_TYPE>();
			// RemoveEmptyEntries turns an empty cell into an empty list, which EnemyManager treats
			// as no normal enemies.
			foreach (string enemy in cells[7].Split(new char[]{ '/' }, StringSplitOptions.RemoveEmptyEntries))
			{
				data.enemyList.Add((EnemyStatus.ENEMY_TYPE)Enum.Parse(typeof(EnemyStatus.ENEMY_TYPE), enemy));
			}
			data.leader = (EnemyStatus.ENEMY_TYPE)Enum.Parse(typeof(EnemyStatus.ENEMY_TYPE), cells[8]);
			data.bossType = (BossManager.BOSS_TYPE)Enum.Parse(typeof(BossManager.BOSS_TYPE), cells[9]);

			data.dropData = new DropData();
			LoadDropItemData(data.dropData, cells, 10);

			stageList.Add(data);
		}
	}

	public StageDataBase GetStage(int id)
	{
		// Returns null for an unknown id.
		return stageList.Find(x => x.stageId == id);
	}

	//今選んでいるステージ
	public StageDataBase getNowSelStage()
	{
		return GetStage(GameManager.getInstance().GetBattleManager().NowStageId);
	}

	public List<StageDataBase> GetStageList(StageDataBase.STAGE_RANK rank)
	{
		return stageList.FindAll(x => x.rank == rank);
	}

	//遊べるステージ (初めて遊べるようになったステージはLv1になる)
	public List<StageDataBase> GetPlayOkStage(StageDataBase.STAGE_RANK rank)
	{
		return GetStageList(rank).FindAll(x => IsPlayOkStage(x.stageId, true));
	}

	//開放条件を満たしているか。isOpenSave なら初めての開放をセーブ (Lv1) に記録する
	public bool IsPlayOkStage(int id, bool isOpenSave)
	{
		SaveSystemData save = SaveLoad.MySystemData;
		StageDataBase data = GetStage(id);

		// If the condition is stage 5 at Lv3, memory 2 fails and memory 3 or more passes.
		bool isOk = data.StageLvOpen == null
			|| save.save_stage_levelMemory[data.StageLvOpen.StageId] >= data.StageLvOpen.StageLevel;

		if (isOk && isOpenSave)
		{
			OpenStage(id);
		}
		return isOk;
	}

	void OpenStage(int id)
	{
		SaveSystemData save = SaveLoad.MySystemData;
		// Only a level of 0 is raised, so a stage already played keeps its level.
		if (save.save_stage_level[id] == 0)
		{
			save.save_stage_level[id] = 1;
			save.save_stage_levelMemory[id] = 1;
		}
	}

	//まだ倒していないボスのステージ
	public List<int> GetBossStageIdList()
	{
		return GetPlayOkStage(StageDataBase.STAGE_RANK.BOSS).FindAll(x => IsBossStageNotClear(x.stageId)).ConvertAll<int>(x => x.stageId);
	}

	//勝つとLvが上がるので、最大Lvが1のままなら未討伐
	public bool IsBossStageNotClear(int id)
	{
		// A never-opened stage (0) also counts as not cleared.
		return SaveLoad.MySystemData.save_stage_levelMemory[id] <= 1;
	}

	//遊べる育成ステージから SHUFFLE_STAGE_NUM 個
	public List<int> GetShuffleRandomStage()
	{
		List<int> idList = GetPlayOkStage(StageDataBase.STAGE_RANK.RANDOM).ConvertAll<int>(x => x.stageId);
		List<int> ret = new List<int>();

		// Draws without replacement. With 5 playable ids it returns 3 distinct ones; with 2 it
		// returns both in random order; with none, an empty list.
		while (ret.Count < SHUFFLE_STAGE_NUM && idList.Count >= 1)
		{
			int index = Library.getRandomInt(0, idList.Count);
			ret.Add(idList[index]);
			idList.RemoveAt(index);
		}
		return ret;
	}

	//id のステージが nowLevel から nextLevel になって新しく開放されるステージ (Lv1を記録する)
	//リベンジは GetNewRaidStage で出るので含めない
	public List<StageDataBase> CalculationStageLevelToOpenStage(int id, int nowLevel, int nextLevel)
	{
		// Starts from the higher of nowLevel and the recorded level, so earlier unlocks are not
		// reported again. With memory 5, nowLevel 3 and nextLevel 6, only conditions at exactly
		// Lv6 match.
		int fromLevel = Math.Max(nowLevel, SaveLoad.MySystemData.save_stage_levelMemory[id]);

		List<StageDataBase> ret = stageList.FindAll(x => x.rank != StageDataBase.STAGE_RANK.RAID
			&& x.StageLvOpen != null && x.StageLvOpen.StageId == id
			&& x.StageLvOpen.StageLevel > fromLevel && x.StageLvOpen.StageLevel <= nextLevel);

		foreach (StageDataBase data in ret)
		{
			OpenStage(data.stageId);
		}
		return ret;
	}

	//倒したボスのリベンジステージのうち、まだ出ていないものを1つ (なければ -1)
	public int GetNewRaidStage()
	{
		List<int> raidList = SaveLoad.getRaidStageList();
		// Nothing is added to the raid list here, so the caller must record the returned id or it
		// may come back again.
		List<StageDataBase> newList = GetPlayOkStage(StageDataBase.STAGE_RANK.RAID).FindAll(x => !raidList.Contains(x.stageId));

		if (newList.Count == 0)
		{
			return -1;
		}
		return newList[Library.getRandomInt(0, newList.Count)].stageId;
	}
}
