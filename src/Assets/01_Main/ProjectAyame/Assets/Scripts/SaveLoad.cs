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
	const string MATERIAL_KEY = "SaveLoadMaterial";
	const string CHARA_STATUS_KEY = "SaveLoadCharaStatus";

	//パーティの人数
	public const int MAX_PARTY_NUM = 3;
	//パーティの空き
	public const int PARTY_EMPTY = 100;
	//キャラ1人のスキルの数
	public const int SKILL_NUM = 6;

	//汎用の値 (SaveSystemData.saveDataVal の添字)
	public enum SAVE_KIND
	{
		CONFIG_GUM_GETCHECK,
		KIND_FREE_RESET,
		KIND_STAGE_CLEAR,
		KIND_FREE_GACHA,
		MAX,
	}

	//時刻 (SaveSystemData.saveDataValLong の添字, DateTime の Ticks)
	//12 と 14 は UI が数のまま getRestTimeSpan に渡すのでこの番号にする
	public enum SAVE_LONG_KIND
	{
		KIND_LONG_STAGE_RESET = 0,
		KIND_LONG_FREE_GACHA = 12,
		KIND_LONG_RANDOM_STAGE_RESET = 14,
		MAX,
	}

	public static SaveSystemData MySystemData;
	public static SaveLoadMaterial MaterialData;
	public static SaveLoadCharaStatus CharaStatusData;

	//MySystemData を見る窓口 (これ自体は保存しない)
	public static SaveLoad_Ranking RankingData;
	public static SaveLoadGacha GachaData;

	//セーブデータを読む。なければ新しく作る
	public static void InitializeAuto()
	{
		if (ASerialize.Exist(SYSTEM_KEY))
		{
			MySystemData = ASerialize.Load<SaveSystemData>(SYSTEM_KEY);
			MaterialData = ASerialize.Load<SaveLoadMaterial>(MATERIAL_KEY);
			CharaStatusData = ASerialize.Load<SaveLoadCharaStatus>(CHARA_STATUS_KEY);
			SettingSystemDataView();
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
		MaterialData = new SaveLoadMaterial();
		CharaStatusData = new SaveLoadCharaStatus();
		SettingSystemDataView();
		SaveAll();
	}

	public static void SaveAll()
	{
		ASerialize.Save(SYSTEM_KEY, MySystemData);
		ASerialize.Save(MATERIAL_KEY, MaterialData);
		ASerialize.Save(CHARA_STATUS_KEY, CharaStatusData);
	}

	static void SettingSystemDataView()
	{
		RankingData = new SaveLoad_Ranking(MySystemData);
		GachaData = new SaveLoadGacha(MySystemData);
	}

	public static int GetStoryProgress()
	{
		return MySystemData.storyProgress;
	}

	//パーティ (index 番目のキャラの種類, PARTY_EMPTY = 空き)
	public static int Get_Party_List(int index)
	{
		return MySystemData.party_List[index];
	}

	public static void set_party_List(int index, int charaId)
	{
		MySystemData.party_List[index] = charaId;
	}

	public static List<int> get_player_Id_List()
	{
		return MySystemData.party_List;
	}
}
