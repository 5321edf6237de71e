// SKELETON: 中身は各 issue で書く
using UnityEngine;

public class StageDataBase
{
	public enum STAGE_RANK
	{
		NORMAL,
		RANDOM,
		RAID,
		BOSS,
	}

	public class OpenCondition
	{
		public int StageId;
		public int StageLevel;
	}

	public static string[] StageLankText = { "ノーマル", "育成", "リベンジ", "ボス" };
	public int stageId;
	public string stageName;
	public string detail;
	public STAGE_RANK rank;
	public CsvLoadBase.DropData dropData;
	public OpenCondition StageLvOpen;
}
