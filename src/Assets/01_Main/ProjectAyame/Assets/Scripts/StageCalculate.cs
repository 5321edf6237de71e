// SKELETON: 中身は各 issue で書く
using UnityEngine;

public static class StageCalculate
{
	public static long CalcStageBattlePower(int levelTypeVal, StageDataBase data) { throw new System.NotImplementedException(); }
}
