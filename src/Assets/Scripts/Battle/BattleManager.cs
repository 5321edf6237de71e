/*
 * Holds the selected stage id and the battle timer, which Update advances only in BATTLE_SCENE and
 * BOSS_SCENE. BattleObj components register through StartBattleObj, which hands them this manager.
 */
using UnityEngine;

//===============================================================
/// <summary>
/// バトル: 選んだステージとプレイヤーのHP(タイマー)を持つ
/// バトルの部品 (BattleObj) はここで始め、バトル中はタイマーを進める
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

	/// <summary>
	/// バトルの部品を始める
	/// </summary>
	public void StartBattleObj(BattleObj obj)
	{
		obj.StartObj(this);
	}

	void Update()
	{
		GameManager.GAME_SCENE scene = GameManager.getInstance().getScene();
		if (scene == GameManager.GAME_SCENE.BATTLE_SCENE || scene == GameManager.GAME_SCENE.BOSS_SCENE)
		{
			battleTimer.UpdateTimer();
		}
	}
}
