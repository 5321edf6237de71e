using UnityEngine;

//===============================================================
/// <summary>
/// バトル: 選んだステージとプレイヤーのHP(タイマー)を持つ
/// </summary>
//===============================================================
public class BattleManager : MonoBehaviour
{
	//UI_STAGESEL で選んだステージ
	public int NowStageId;

	BattleTimer battleTimer = new BattleTimer();

	public BattleTimer GetBattleTimer()
	{
		return battleTimer;
	}
}
