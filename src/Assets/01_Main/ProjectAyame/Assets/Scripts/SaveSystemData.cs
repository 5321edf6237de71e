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
	//ストーリーの進み (SaveStoryTool.STORY_PROGRESS, 0 = オープニング前)
	public int storyProgress;

	//バトルの速さ
	float battleSpeed = 1f;

	public float GetBattleSpeed()
	{
		return battleSpeed;
	}

	// SKELETON: 以下は issue「Save data」で書く
	public string name;
	public List<int> party_List;
	public int[] saveDataVal = new int[20];
	public long[] saveDataValLong = new long[20];
	public long[] saveStageTimer;
	public List<int> save_RandomStage = new List<int>();
	public int[] save_stage_PlayNum = new int[300];
	public int[] save_stage_level = new int[300];
	public int[] save_stage_levelMemory = new int[300];
	public List<int> raidStageList = new List<int>();
	public int tutorialHelp;
	public long battlePoint;
	public Dictionary<int, Save_SpecialItemStatus> specialItemList = new Dictionary<int, Save_SpecialItemStatus>();
	public long[] Ranking_Top_Id, Ranking_Top_Score, Ranking_Top_BattlePower, Ranking_Top_Rank;
	public long[] Ranking_Around_Id, Ranking_Around_Score, Ranking_Around_BattlePower, Ranking_Around_Rank;
	public string[] Ranking_Top_Name, Ranking_Top_Party, Ranking_Around_Name, Ranking_Around_Party;
	public void AddBossKill(int n) { throw new System.NotImplementedException(); }
	public void AddCristalGachaNum(int n) { throw new System.NotImplementedException(); }
	public void AddKakinCristal(int n) { throw new System.NotImplementedException(); }
	public void AddSpecialItem(int id, int n) { throw new System.NotImplementedException(); }
	public int GetBossKill() { throw new System.NotImplementedException(); }
	public int GetCristalGachaAllNum() { throw new System.NotImplementedException(); }
	public int GetCristalGachaNum() { throw new System.NotImplementedException(); }
	public bool GetGameAuto() { throw new System.NotImplementedException(); }
	public int GetKakinCristal() { throw new System.NotImplementedException(); }
	public long GetMaxUser() { throw new System.NotImplementedException(); }
	public int GetNotificationGacha() { throw new System.NotImplementedException(); }
	public int GetNotificationShuffle() { throw new System.NotImplementedException(); }
	public Save_SpecialItemStatus GetSpecialItemToId(int id) { Save_SpecialItemStatus s; return specialItemList.TryGetValue(id, out s) ? s : null; }
	public int GetTutorialSlime() { throw new System.NotImplementedException(); }
	public void InitCristalGachaNum() { throw new System.NotImplementedException(); }
	public bool IsObuFirstBonuse(int i) { throw new System.NotImplementedException(); }
	public void SetBGM(int v) { throw new System.NotImplementedException(); }
	public void SetMaxUser(int v) { throw new System.NotImplementedException(); }
	public void SetNotificationGacha(int v) { throw new System.NotImplementedException(); }
	public void SetNotificationShuffle(int v) { throw new System.NotImplementedException(); }
	public void SetObuFirstBonus(int i) { throw new System.NotImplementedException(); }
	public void SetSE(int v) { throw new System.NotImplementedException(); }
	public void SetTutorialSlime(int v) { throw new System.NotImplementedException(); }
	public void addSaveData(SaveLoad.SAVE_KIND kind, int v) { saveDataVal[(int)kind] += v; }
	public int getID() { throw new System.NotImplementedException(); }
	public int getRanking() { throw new System.NotImplementedException(); }
	public int getSaveData(SaveLoad.SAVE_KIND kind) { return saveDataVal[(int)kind]; }
	public int getbgm() { throw new System.NotImplementedException(); }
	public int getse() { throw new System.NotImplementedException(); }
	public void setFirstLoad(int v) { throw new System.NotImplementedException(); }
	public void setID(int v) { throw new System.NotImplementedException(); }
	public void setRank(int v) { throw new System.NotImplementedException(); }
	public void setSaveData(SaveLoad.SAVE_KIND kind, int v) { saveDataVal[(int)kind] = v; }
}
