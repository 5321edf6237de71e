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
}
