using UnityEngine;
using System.Collections.Generic;

//===============================================================
/// <summary>
/// ステージマスタの1行 (StageDataBaseManager が stage_master から読む)
/// </summary>
//===============================================================
public class StageDataBase
{
	//StageLankText の添字
	public enum STAGE_RANK
	{
		NORMAL,
		RANDOM,
		RAID,
		BOSS,
	}

	//開放条件: StageId のステージを StageLevel まで上げる
	public class OpenCondition
	{
		/// <summary>
		/// The stage opens once the best Lv of StageId reaches StageLevel, so resetting the current
		/// Lv does not close it.
		/// </summary>
		public int StageId;
		public int StageLevel;
	}

	/// <summary>
	/// The order must follow STAGE_RANK, because a rank's value picks its text.
	/// </summary>
	public static string[] StageLankText = new string[]{
		"ノーマル",
		"育成",
		"リベンジ",
		"ボス",
	};

	public int stageId;
	public string stageName;
	public string detail;
	public STAGE_RANK rank;
	public CsvLoadBase.DropData dropData;
	public OpenCondition StageLvOpen;		//null = 最初から開放

	//Lv1の戦闘力 (StageCalculate がLvを掛ける)
	public long power;

	//バトル: 出てくる魔物、最後に出るリーダー (NORMAL_BOSS)、ボス (BOSS と RAID)
	public List<EnemyStatus.ENEMY_TYPE> enemyList;
	public EnemyStatus.ENEMY_TYPE leader;
	public BossManager.BOSS_TYPE bossType;
}
