// SKELETON: 中身は各 issue で書く
using UnityEngine;
using System.Collections.Generic;

public class StageDataBaseManager
{
	static StageDataBaseManager main;
	List<StageDataBase> _stageList = new List<StageDataBase>();
	public static StageDataBaseManager getInstance() { if (main == null) main = new StageDataBaseManager(); return main; }
	public StageDataBase GetStage(int id) { throw new System.NotImplementedException(); }
	public StageDataBase getNowSelStage() { throw new System.NotImplementedException(); }
	public List<StageDataBase> GetStageList(StageDataBase.STAGE_RANK rank) { throw new System.NotImplementedException(); }
	public List<StageDataBase> GetPlayOkStage(StageDataBase.STAGE_RANK rank) { return _stageList.FindAll(x => x.rank == rank); }
	public List<int> GetBossStageIdList() { return GetPlayOkStage(StageDataBase.STAGE_RANK.BOSS).ConvertAll(x => x.stageId); }
	public List<int> GetShuffleRandomStage() { throw new System.NotImplementedException(); }
	public List<StageDataBase> CalculationStageLevelToOpenStage(int id, int nowLevel, int nextLevel) { throw new System.NotImplementedException(); }
	public int GetNewRaidStage() { throw new System.NotImplementedException(); }
	public bool IsBossStageNotClear(int id) { throw new System.NotImplementedException(); }
	public bool IsPlayOkStage(int id, bool flag) { throw new System.NotImplementedException(); }
}
