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
}
