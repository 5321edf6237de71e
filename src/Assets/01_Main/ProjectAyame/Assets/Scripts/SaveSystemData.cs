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
	public List<int> party_List = new List<int> { 0, 1, 2 };
	public int tutorialHelp;
	public List<int> raidStageList = new List<int>();
	int bgm = 100, se = 100, tutorialSlime = 1, notificationGacha = 1, notificationShuffle = 1, rank, maxUser;
	bool[] obuFirstBonusDone = new bool[4];
	public int[] saveDataVal;
	public long[] saveDataValLong;
	public long[] saveStageTimer;
	public List<int> save_RandomStage;
	public int[] save_stage_PlayNum;
	public int[] save_stage_level = new int[300];
	public int[] save_stage_levelMemory;
	public long[] Ranking_Top_Id = new long[0], Ranking_Top_Score, Ranking_Top_BattlePower, Ranking_Top_Rank;
	public long[] Ranking_Around_Id = new long[0], Ranking_Around_Score, Ranking_Around_BattlePower, Ranking_Around_Rank;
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
	public long GetMaxUser() { return maxUser; }
	public int GetNotificationGacha() { return notificationGacha; }
	public int GetNotificationShuffle() { return notificationShuffle; }
	public Save_SpecialItemStatus GetSpecialItemToId(int id) { throw new System.NotImplementedException(); }
	public int GetTutorialSlime() { return tutorialSlime; }
	public void InitCristalGachaNum() { throw new System.NotImplementedException(); }
	public bool IsObuFirstBonuse(int i) { return !obuFirstBonusDone[i]; }
	public void SetBGM(int v) { bgm = v; }
	public void SetMaxUser(int v) { throw new System.NotImplementedException(); }
	public void SetNotificationGacha(int v) { notificationGacha = v; }
	public void SetNotificationShuffle(int v) { notificationShuffle = v; }
	public void SetObuFirstBonus(int i) { throw new System.NotImplementedException(); }
	public void SetSE(int v) { se = v; }
	public void SetTutorialSlime(int v) { tutorialSlime = v; }
	public void addSaveData(SaveLoad.SAVE_KIND kind, int v) { throw new System.NotImplementedException(); }
	public int getID() { throw new System.NotImplementedException(); }
	public int getRanking() { return rank; }
	public int getSaveData(SaveLoad.SAVE_KIND kind) { throw new System.NotImplementedException(); }
	public int getbgm() { return bgm; }
	public int getse() { return se; }
	public void setFirstLoad(int v) { throw new System.NotImplementedException(); }
	public void setID(int v) { throw new System.NotImplementedException(); }
	public void setRank(int v) { throw new System.NotImplementedException(); }
	public void setSaveData(SaveLoad.SAVE_KIND kind, int v) { throw new System.NotImplementedException(); }
}
