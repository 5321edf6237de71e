/*
 * Stage battle power: the base plus a quarter of the base per level step.
 */
using UnityEngine;

//===============================================================
/// <summary>
/// ステージの計算
/// </summary>
//===============================================================
public static class StageCalculate
{
	//ステージの戦闘力: Lv1の戦闘力にLv(GetStageLevelToStageTypeVal)を掛ける。伸びはボスHPと同じ (BossManager.GetLevelToBossLife)
	public static long CalcStageBattlePower(int levelTypeVal, StageDataBase data)
	{
		// With power 1000 and levelTypeVal 4, the result is 1000 + 1000 = 2000.
		return data.power + (long)(data.power * levelTypeVal * 0.25f);
	}
}
