// SKELETON: 中身は各 issue で書く
using UnityEngine;
using UnityEngine.SceneManagement;

//===============================================================
/// <summary>
/// ゲームシーンの管理 (はじまり・シーンの状態・バトルや勝利へのつなぎ)
/// </summary>
//===============================================================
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
		OPENING,
	}

	static GameManager main;

	public AdMobManager AdMobManagerBase;
	public AdsManager AdsManagerData;
	public SaveLoadCharaStatus charaStatusSaveData;
	public SpecialItemDataBase specialItemDataBase;
	public StageDataSaveLoad stageDataSaveLoad;
	public VictoryManager VictoryManagerBase;
	public bool IsDarkKingVictory;

	[SerializeField]
	BattleManager battleManager;

	GAME_SCENE scene;

	//ランキングサーバー
	WebApi _webApi;

	void Awake()
	{
		main = this;
		AdMobManagerBase = new AdMobManager();
		_webApi = new WebApi(this);
	}

	void Start()
	{
		FadeMove.main.OutFade();

		//オープニングを見ていなければストーリーから
		if (SaveLoad.GetStoryProgress() < (int)SaveStoryTool.STORY_PROGRESS.OPENING_END)
		{
			StartOpening();
			return;
		}

		specialItemDataBase = new SpecialItemDataBase();
		charaStatusSaveData = SaveLoad.CharaStatusData;
		stageDataSaveLoad = new StageDataSaveLoad(battleManager, SaveLoad.MySystemData);
		stageDataSaveLoad.CheckFreeResetOn();		//日が変わったらLvリセットの無料回数を戻す

		//街へ
		SetScene(GAME_SCENE.STAGE_SELECT);
		PlayerManager.GetInstance().playerStatusLoad();
		PlayerManagerMap.GetInstance().SettingFirstMap();
		UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_HOME);
		SoundBgm.main.playBgm(GameEnum.SOUND_TYPE_BGM.home);

		StartCoroutine(StartRanking());

		//オープニングのあとは最初のパーティを決める
		if (SaveLoad.GetStoryProgress() == (int)SaveStoryTool.STORY_PROGRESS.OPENING_END)
		{
			UI_PARTY_SELECT partySelect = UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_PARTY_SELECT) as UI_PARTY_SELECT;
			partySelect.StoryPartySelect();
			partySelect.OnClose += EndFirstPartySelect;
		}
	}

	void EndFirstPartySelect()
	{
		UI_PARTY_SELECT.main.OnClose -= EndFirstPartySelect;
		SaveLoad.MySystemData.storyProgress = (int)SaveStoryTool.STORY_PROGRESS.FIRST_PARTY_SETTING;
		SaveLoad.SaveAll();
	}

	//バージョンを聞いてから自分の記録をランキングへ送る
	System.Collections.IEnumerator StartRanking()
	{
		yield return StartCoroutine(_webApi.getVarsion());
		UpdateRankingData();

		//読めたら街のランキングボタンを入れる
		while (!GetRankingSuccess())
		{
			yield return null;
		}
		UI_HOME.main.UpdateHelp();
	}

	//オープニングのストーリー。閉じたら街へ
	void StartOpening()
	{
		SetScene(GAME_SCENE.OPENING);
		SoundBgm.main.playBgm(GameEnum.SOUND_TYPE_BGM.story);
		UIBase story = UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_STORY);
		story.OnClose += EndOpening;
	}

	void EndOpening()
	{
		SaveLoad.MySystemData.storyProgress = (int)SaveStoryTool.STORY_PROGRESS.OPENING_END;
		SaveLoad.SaveAll();
		FadeMove.main.StartFade();
		FadeMove.main.setReturnMsgObj(gameObject, "LoadGameScene");
	}

	void LoadGameScene()
	{
		SceneManager.LoadScene("game");
	}

	public static GameManager getInstance()
	{
		return main;
	}

	public void SetScene(GAME_SCENE scene)
	{
		this.scene = scene;
	}

	public GAME_SCENE getScene()
	{
		return scene;
	}

	//バトル中でなければプレイヤーの操作を止める
	public bool isGameStop()
	{
		return scene != GAME_SCENE.BATTLE_SCENE && scene != GAME_SCENE.BOSS_SCENE;
	}

	//パーティーなどが変わったのでランキングへ送りなおす
	public void UpdateRankingData()
	{
		_webApi.RankingUpdate();
	}

	//ランキングを読めたか
	public bool GetRankingSuccess()
	{
		return _webApi.GetRankingSuccess();
	}

	public BattleManager GetBattleManager()
	{
		return battleManager;
	}

	//フェードのあとバトルへ (バトルは issue「Battle」で書く。それまでは選んだステージを出すだけ)
	public void GoToStageSetting()
	{
		Debug.Log("GoToStageSetting: stage " + battleManager.NowStageId);
	}

	public void InitMaterialAndGoHome() { throw new System.NotImplementedException(); }
	public void StageFirstSetting(bool first) { throw new System.NotImplementedException(); }
	public void StartVictory() { throw new System.NotImplementedException(); }
}
