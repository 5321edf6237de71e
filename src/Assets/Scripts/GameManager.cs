/*
 * Scene controller reached through getInstance. Start either runs the opening story, or builds the
 * town, loads the party and starts the ranking exchange. StageFirstSetting prepares a battle,
 * hooks BattleTimeEnd to the timer and spawns the stage enemies or a boss. InitMaterialAndGoHome
 * tears the battle down and returns to town. isHitSetting makes the hit pool get built on the way
 * into battle and cleared on the way home. Update drives VictoryManagerBase only in VICTORY_SCENE.
 */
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

	/// <summary>
	/// Awake sets this, so getInstance gives null before any GameManager wakes.
	/// </summary>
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

	//当たり判定のプールを作ったか
	bool isHitSetting;

	void Awake()
	{
		main = this;
		// Any AdMobManager value set before Awake is replaced here by a new instance.
		AdMobManagerBase = new AdMobManager();
		_webApi = new WebApi(this);
	}

	void Start()
	{
		// The fade-out runs before the branch, so the opening path and the town path both start
		// with it.
		FadeMove.main.OutFade();

		//オープニングを見ていなければストーリーから
		if (SaveLoad.GetStoryProgress() < (int)SaveStoryTool.STORY_PROGRESS.OPENING_END)
		{
			StartOpening();
			return;
		}

		// The opening path returns above, so these three stay unset during the opening; EndOpening
		// later loads the game scene.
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

		//オープニングのあとは最初のパーティを決める (ランキングへはパーティが決まってから送る)
		if (SaveLoad.GetStoryProgress() == (int)SaveStoryTool.STORY_PROGRESS.OPENING_END)
		{
			UI_PARTY_SELECT partySelect = UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_PARTY_SELECT) as UI_PARTY_SELECT;
			partySelect.StoryPartySelect();
			partySelect.OnClose += EndFirstPartySelect;
			return;
		}
		StartCoroutine(StartRanking());
	}

	void EndFirstPartySelect()
	{
		// Unsubscribing first keeps a later close of the party screen from rewriting the story
		// progress.
		UI_PARTY_SELECT.main.OnClose -= EndFirstPartySelect;
		//草原のストーリーはまだないので、パーティが決まったらチュートリアルへ
		SaveLoad.MySystemData.storyProgress = (int)SaveStoryTool.STORY_PROGRESS.SLIME_KING_END_CHECK;
		SaveLoad.SaveAll();
	}

	//バージョンを聞いてから自分の記録をランキングへ送る
	System.Collections.IEnumerator StartRanking()
	{
		// Waits for the version coroutine to finish before the record is posted.
		yield return StartCoroutine(_webApi.getVarsion());
		UpdateRankingData();

		//読めたら街のランキングボタンを入れる
		while (!GetRankingSuccess())
		{
			yield return null;
		}
		UI_HOME.main.UpdateHelp();
	}

	//勝利演出は毎フレーム進める
	void Update()
	{
		if (scene == GAME_SCENE.VICTORY_SCENE && VictoryManagerBase != null)
		{
			VictoryManagerBase.VictoryMove();
		}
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
		// LoadGameScene is passed by name only, so renaming that method breaks the return from the
		// fade.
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
		// Every scene other than the two battle scenes counts as stopped, including BOSS_FIRST,
		// VICTORY_SCENE and GAMEOVER_SCENE.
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

	/// <summary>
	/// クエストを選んでフェードしきった: バトルを始めて明るくする
	/// </summary>
	public void GoToStageSetting()
	{
		StageFirstSetting(true);
		FadeMove.main.OutFade();
	}

	/// <summary>
	/// バトルを終えて町に戻る (拾ったお金・オーブは保存)
	/// </summary>
	public void InitMaterialAndGoHome()
	{
		//はじめてのボスを倒して帰ったらチュートリアルはおしまい
		if (SaveLoad.GetTutorialHelp() == 10)
		{
			SaveLoad.SetTutorialFirstHelp(11);
		}
		ItemManager.getInstance().AllMoney = 0;
		ItemManager.getInstance().AllCristal = 0;
		SaveLoad.SaveAll();
		// Time scale goes back to 1 before leaving battle, as it also does in BattleTimeEnd.
		Library.timeScaleChange(1f);

		battleManager.GetBattleTimer().StopTimerMove();
		PlayerManager.GetInstance().BattleEnd();
		PlayerManager.GetInstance().SetStatus(CharaStatus.CHARA_ACT_STATUS.NORMAL);
		EnemyManager.getInstance().EnemyClear();
		EffectManager.main.EffectOff();
		// Clears the hit pool only if StageFirstSetting built it, and lowers the flag so the next
		// battle builds it again.
		if (isHitSetting)
		{
			HitManager.GetInstance().HitClear();
			isHitSetting = false;
		}
		UIManager.getInstance().UI_Close(UIEnum.UI_TYPE.UI_BATTLE);

		//町のはじめの場所から歩く
		SetScene(GAME_SCENE.STAGE_SELECT);
		// Set before SettingFirstMap so that the map placement reads the battle return point.
		PlayerManagerMap.First_Point_Type = PlayerManagerMap.FIRST_POINT_TYPE.BATTLE;
		PlayerManagerMap.GetInstance().SettingFirstMap();
		UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_HOME);		//ボスのゲームオーバーは街の画面も閉じている
		UI_HOME.main.ChangeBatteMode(false);
		UI_HOME.main.UpdateHelp();
		SoundBgm.main.playBgm(GameEnum.SOUND_TYPE_BGM.home);
	}

	/// <summary>
	/// バトルの用意: バトル画面、パーティーをスタート地点へ、タイマー (HP)、ステージの敵かボス
	/// first はクエストに入ったとき (false はリトライ)
	/// </summary>
	public void StageFirstSetting(bool first)
	{
		SetScene(GAME_SCENE.BATTLE_SCENE);
		// A new VictoryManager is made for each battle, and StartVictory may swap it for the
		// dark-king one.
		VictoryManagerBase = new VictoryManager(this);

		//はじめてのクエスト: ここからバトルのチュートリアル
		if (SaveLoad.GetTutorialHelp() == 2)
		{
			SaveLoad.SetTutorialFirstHelp(3);
		}
		Library.UpdateBattleTimeSpeed();

		// A retry (first is false) leaves the battle screen as it is.
		if (first)
		{
			UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_BATTLE);
		}
		if (!isHitSetting)
		{
			HitManager.GetInstance().HitFirstSetting();
			isHitSetting = true;
		}
		EffectManager.main.EffectOff();

		//町の歩きをやめて姿を出す
		PlayerManagerMap.GetInstance().OffMapMode();
		PlayerManager playerManager = PlayerManager.GetInstance();
		playerManager.DisplayCharacter(true);
		playerManager.CharacterBattleDataAllInit();
		playerManager.attackTargetInit();
		playerManager.PlayerStageInitPoint();
		playerManager.BattleStart();

		BattleTimer timer = battleManager.GetBattleTimer();
		timer.StopTimerMove();
		// Removing before adding keeps exactly one BattleTimeEnd subscription, however many
		// retries happen; without it each retry would add another call.
		timer.OnTimeEnd -= BattleTimeEnd;
		timer.OnTimeEnd += BattleTimeEnd;
		UI_Battle.main.SettingBattle();
		timer.SetTimer();

		StageDataBase stage = StageDataBaseManager.getInstance().getNowSelStage();
		EnemyManager.getInstance().StartStageEnemy(stage);
		UI_Battle.main.UpdateTopMsg();

		//ボスとリベンジのステージは警告のあとボス登場 (BGM はボスが鳴らす)
		if (stage.bossType != BossManager.BOSS_TYPE.NONE)
		{
			SoundBgm.main.StopFirst();
			UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_BOSS_MSG);
			BossManager.getInstance().setBossData(stage.bossType, stageDataSaveLoad.GetNowStageLevelToStageTypeVal());
			return;
		}
		SoundBgm.main.playBgm(GameEnum.SOUND_TYPE_BGM.battle);
	}

	/// <summary>
	/// 勝利へ (闇の王を倒したときは専用の勝利)
	/// </summary>
	public void StartVictory()
	{
		// Otherwise the VictoryManager made in StageFirstSetting is used, so a battle must have
		// been set up first or VictoryManagerBase is null.
		if (IsDarkKingVictory)
		{
			VictoryManagerBase = new VictoryManager_DarkKing(this);
		}
		PlayerManager.GetInstance().BattleEnd();
		VictoryManagerBase.StartVictory();
	}

	/// <summary>
	/// 通常のステージでHP (タイマー) が0: ゲームオーバー (ボス戦は BossManager)
	/// </summary>
	void BattleTimeEnd()
	{
		// Only a run-out in BATTLE_SCENE ends the game here; in any other scene this handler does
		// nothing.
		if (scene != GAME_SCENE.BATTLE_SCENE)
		{
			return;
		}
		battleManager.GetBattleTimer().StopTimerMove();
		Library.timeScaleChange(1f);
		SetScene(GAME_SCENE.GAMEOVER_SCENE);
		PlayerManager.GetInstance().BattleEnd();
		PlayerManager.GetInstance().PlayerDead();
		EnemyManager.getInstance().SetNotCreateFlag(true);
		VictoryManagerBase.NormalGameOver();
	}
}
