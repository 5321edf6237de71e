// SKELETON: 中身は各 issue で書く
using UnityEngine;

public class GameManager : MonoBehaviour
{
	public enum GAME_SCENE
	{
		STAGE_SELECT,
		BATTLE_SCENE,
		BOSS_FIRST,
		BOSS_SCENE,
		VICTORY_SCENE,
		GAMEOVER_SCENE,
	}

	public AdMobManager AdMobManagerBase;
	public AdsManager AdsManagerData;
	public SaveLoadCharaStatus charaStatusSaveData;
	public SpecialItemDataBase specialItemDataBase;
	public StageDataSaveLoad stageDataSaveLoad;
	public VictoryManager VictoryManagerBase;
	public bool IsDarkKingVictory;

	public static GameManager getInstance() { throw new System.NotImplementedException(); }
	public BattleManager GetBattleManager() { throw new System.NotImplementedException(); }
	public bool GetRankingSuccess() { throw new System.NotImplementedException(); }
	public void GoToStageSetting() { throw new System.NotImplementedException(); }
	public void InitMaterialAndGoHome() { throw new System.NotImplementedException(); }
	public void SetScene(GAME_SCENE scene) { throw new System.NotImplementedException(); }
	public void StageFirstSetting(bool first) { throw new System.NotImplementedException(); }
	public void StartVictory() { throw new System.NotImplementedException(); }
	public void UpdateRankingData() { throw new System.NotImplementedException(); }
	public GAME_SCENE getScene() { throw new System.NotImplementedException(); }
	public bool isGameStop() { throw new System.NotImplementedException(); }
}
