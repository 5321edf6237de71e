using UnityEngine;
using System.Collections.Generic;

//===============================================================
/// <summary>
/// セーブデータの窓口 (ASerialize で PlayerPrefs に保存する)
/// </summary>
//===============================================================
public static class SaveLoad
{
	const string SYSTEM_KEY = "SaveSystemData";

	public static SaveSystemData MySystemData;

	//セーブデータを読む。なければ新しく作る
	public static void InitializeAuto()
	{
		if (ASerialize.Exist(SYSTEM_KEY))
		{
			MySystemData = ASerialize.Load<SaveSystemData>(SYSTEM_KEY);
		}
		else
		{
			_InitializeSaveData();
		}
	}

	//新しいゲームのデータにする
	public static void _InitializeSaveData()
	{
		MySystemData = new SaveSystemData();
		SaveAll();
	}

	public static void SaveAll()
	{
		ASerialize.Save(SYSTEM_KEY, MySystemData);
	}

	public static int GetStoryProgress()
	{
		return MySystemData.storyProgress;
	}

	// SKELETON: 以下は issue「Save data」で書く
	public static SaveLoadMaterial MaterialData = new SaveLoadMaterial();
	public static SaveLoadGacha GachaData = new SaveLoadGacha();
	public static SaveLoad_Ranking RankingData { get { return new SaveLoad_Ranking(MySystemData); } }
	public const int MAX_PARTY_NUM = 3;
	public enum SAVE_KIND { KIND_FREE_RESET, KIND_STAGE_CLEAR, CONFIG_GUM_GETCHECK }
	public enum SAVE_LONG_KIND { KIND_LONG_STAGE_RESET, KIND_LONG_RANDOM_STAGE_RESET }
	public static void AddLose() { throw new System.NotImplementedException(); }
	public static int AddSkillAwakeningPar(int chara, int skill, int par) { throw new System.NotImplementedException(); }
	public static int CalculationAddSkillAwakeningPoint(int chara, int skill) { throw new System.NotImplementedException(); }
	public static long CalculationBattlePoint() { return 0; }
	public static int GetAwakeningPower(int skill, SkillStatusFixingManager.CHARA_KIND chara, int level) { throw new System.NotImplementedException(); }
	public static int GetLose() { throw new System.NotImplementedException(); }
	public static float GetPlayerAttakPar(SkillStatusFixingManager.CHARA_KIND chara) { throw new System.NotImplementedException(); }
	public static float GetPlayerHP(SkillStatusFixingManager.CHARA_KIND chara) { throw new System.NotImplementedException(); }
	public static int GetPlayerLevelPower(SkillStatusFixingManager.CHARA_KIND chara) { throw new System.NotImplementedException(); }
	public static int GetSkillAwakening(int chara, int skill) { throw new System.NotImplementedException(); }
	public static int GetSkillAwakeningPar(int chara, int skill) { throw new System.NotImplementedException(); }
	public static int GetSkillLevelPower(int skill, SkillStatusFixingManager.CHARA_KIND chara) { throw new System.NotImplementedException(); }
	public static int GetSkillMaxLevel(int chara, int skill) { throw new System.NotImplementedException(); }
	public static int GetSkillUIDamage(int skill, SkillStatusFixingManager.CHARA_KIND chara) { throw new System.NotImplementedException(); }
	public static int GetTutorialHelp() { return MySystemData.tutorialHelp; }
	public static string GetUserName() { return MySystemData.name; }
	public static int Get_Party_List(int index) { return MySystemData.party_List[index]; }
	public static bool IsOK_ResetSpecialShuffle() { return false; }
	public static bool IsOkCharaLevelUp() { return false; }
	public static bool IsOkSkillLevelUp(int chara) { throw new System.NotImplementedException(); }
	public static bool IsOneDayCheck(SAVE_LONG_KIND kind) { throw new System.NotImplementedException(); }
	public static void SetTutorialFirstHelp(int val) { MySystemData.tutorialHelp = val; }
	public static void addBossStage(int id) { throw new System.NotImplementedException(); }
	public static void add_skill_Levels(int chara, int skill) { throw new System.NotImplementedException(); }
	public static List<int> getRaidStageList() { return MySystemData.raidStageList; }
	public static System.TimeSpan getRestTimeSpan(int kind) { throw new System.NotImplementedException(); }
	public static int getSkillLevelUpMoney(int chara, int skill) { throw new System.NotImplementedException(); }
	public static List<int> get_player_Id_List() { return MySystemData.party_List; }
	public static int get_skill_Level(int chara, int skill) { throw new System.NotImplementedException(); }
	public static void removeBossStage(int id) { throw new System.NotImplementedException(); }
	public static void set_party_List(int index, int id) { throw new System.NotImplementedException(); }
}
