/*
 * Runs everything that happens after a battle is won. StartVictory does the one-time bookkeeping:
 * it works out how many achieved levels the clear adds, which new quests open, the crystal reward,
 * whether a revenge boss appears, drops, experience and score, and then saves. VictoryMove is
 * meant to be called every frame, since its timers add Time.deltaTime. It steps victory_scene
 * through the pose, treasure, item and exp windows, the record bonus, new quests, tutorial talk,
 * the revenge boss offer and the retry dialog. Most *_WAIT states do nothing and are advanced by
 * window and dialog close callbacks, which VictoryAutoSetting can trigger on a timer.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 戦闘勝利時の処理
/// </summary>
public class VictoryManager  {

	/// <summary>
	/// Raised near the end of StartVictory with the current stage, after exp is saved and before
	/// the score is added and everything is saved.
	/// </summary>
	public System.Action<StageDataBase> OnBattleVictory;

	public VictoryManager(GameManager game) {
		_gameManager = game;
		_stageDataSaveLoad = _gameManager.stageDataSaveLoad;
	}

	/// <summary>
	/// VictoryMove does nothing in ITEM_WAIT, EXP_WAIT, TUTORIAL_WAIT and RETRY_WAIT, so only
	/// callbacks move on from them. The DARK_KING_* states are handled only by
	/// VictoryManager_DarkKing. MOVIE is set just long enough to stop VictoryAutoSetting from
	/// adding a gauge.
	/// </summary>
	protected enum VictoryScene {
		FIRST,
		POSE,
		POSE_WAIT,
		TREASURE,
		TREASURE_WAIT,
		ITEM_WAIT,
		EXP,
		EXP_WAIT,
		FIRST_CLEAR_BOUNUS,
		FIRST_CLEAR_BOUNUS_WAIT,
		ADD_STAGE,
		ADD_STAGE_WAIT,
		TUTORIAL,
		TUTORIAL_WAIT,
		BOSS,
		RETRY,
		RETRY_WAIT,
		DARK_KING_VICTORY_WAIT,
		DARK_KING_VICTORY_FADE_WAIT,
		MOVIE,						//動画見る
		
	}

	private GameManager _gameManager;
	private StageDataSaveLoad _stageDataSaveLoad;			//クエスト進行状況データ
	

	/// <summary>
	/// Reset to 0 on every timed transition, so each timed state measures from its own start.
	/// </summary>
	protected float victory_timer;
	protected VictoryScene victory_scene;
	/// <summary>
	/// Lets the BOSS state build its dialog only once while VictoryMove keeps running it each
	/// frame; it is cleared when the item window opens.
	/// </summary>
	private bool bossCheck;
	/// <summary>
	/// Set in StartVictory when the random draw succeeds and GetNewRaidStage returns a stage.
	/// </summary>
	private bool bossOk;

	private ExpResultData expResultData;

	//新規追加クエスト
	List<StageDataBase> _addStageList;
	DialogBase nowDialog;		//報告用ダイアログ

	bool isRetry;		//リトライ判定

	/// <summary>
	/// Crystals earned for a new record; 0 means no new record, and only then does
	/// FIRST_CLEAR_BOUNUS_WAIT move on by itself.
	/// </summary>
	int _newRecordVal;		//達成最大Lvの報酬

	UI_Auto_Result_Gage autoGageUI;		//勝利時自動タイマー

	//============================================
	//勝利
	public void StartVictory() {

		// Lets the screen sleep again according to the system setting.
		UnityEngine.Screen.sleepTimeout = SleepTimeout.SystemSetting;

		// Called before any drops, crystals or exp are added below.
		MakeSpecialItemParameterWindow.MemoryBeforeItemData();

		isRetry = false;
		Library.timeScaleChange(1.0f);
		StageDataBaseManager stageMainData = StageDataBaseManager.getInstance();
		StageDataBase stageData = stageMainData.getNowSelStage();

		//タイマー停止
		_gameManager.GetBattleManager().GetBattleTimer().StopTimerMove();

		//--------------------
		//勝利画面へ移行
		GameManager.getInstance().SetScene(GameManager.GAME_SCENE.VICTORY_SCENE);

		UI_Battle.main.CloseBattleDialog();

		//達成レベル
		int addLevel = 1;		//通常バトル

		//素早いバトルクリア
		_fastClearBonus = false;
		//＋ボーナス値、タイムアタックで時間が余った時保証
		if (stageData.rank == StageDataBase.STAGE_RANK.NORMAL || stageData.rank == StageDataBase.STAGE_RANK.RANDOM) {
			// Normal and random stages add more levels the higher the current level is. For
			// example, at level 150 addLevel is 4, and a fast clear makes it 12.
			if (_stageDataSaveLoad.GetNowStageLevel() >= 300) {
				addLevel = 5;
			} else if (_stageDataSaveLoad.GetNowStageLevel() >= 100) {
				addLevel = 4;
			} else if (_stageDataSaveLoad.GetNowStageLevel() >= 30) {
				addLevel = 2;
			}
			BattleTimer timer = _gameManager.GetBattleManager().GetBattleTimer();

			// A fast clear needs the timer to be at least two thirds of its maximum; with a
			// maximum of 90, that means 60 or more.
			if (timer.GetTimer() >= (timer.GetMaxTimer() / 3.0f) * 2.0f) {
				_fastClearBonus = true;
				addLevel *= 3;		//メリット増加
			}
		}

		//クリアー回数
		_stageDataSaveLoad.AddClearStageNum(1);

		//現在の達成LVに記録
		int nextLevel = _stageDataSaveLoad.GetNowStageLevel() + addLevel;

		//達成Lvに応じたステージの追加
		_addStageList = new List<StageDataBase>();
		// This must run before AddNowStageLevel_ReturnNewRecord, because it passes the level from
		// before the increase as the lower bound. New quests are only looked up once nextLevel
		// reaches the level stored for this stage.
		if (nextLevel >= _stageDataSaveLoad.GetStageLevelMemory(stageData.stageId)) {
			_addStageList = stageMainData.CalculationStageLevelToOpenStage(stageData.stageId, _stageDataSaveLoad.GetNowStageLevel(), nextLevel);
		}

		//達成レベル記録
		_newRecordVal = _stageDataSaveLoad.AddNowStageLevel_ReturnNewRecord(addLevel);

		//ゲームのオーブに記録
		SaveLoad.MaterialData.AddCristal(_newRecordVal);
		// Only queues the crystal effect; it is played later by CreateWaitMaterial in the
		// FIRST_CLEAR_BOUNUS step.
		ItemManager.getInstance().SettingWaitMaterial(_newRecordVal, ItemMove.ITEM_TYPE.CRISTAL);		//Lv達成報酬エフェクト

		//育成Stageを増やす
		if (stageData.rank == StageDataBase.STAGE_RANK.RANDOM) {
			_stageDataSaveLoad.AddStagePlayNum();
		}


		victory_timer = 0.0f;
		victory_scene = VictoryScene.FIRST;

		PlayerManager.GetInstance().SetStatus(CharaStatus.CHARA_ACT_STATUS.TURN);
		if (stageData.rank != StageDataBase.STAGE_RANK.BOSS && stageData.rank != StageDataBase.STAGE_RANK.RAID) {
			//ボス以外はフィールドのBgmフェードアウト
			SoundBgm.main.FeadOutBGM();
		}


		//**********************************
		//リベンジボス出現率
		bossOk = false;
		// NORMAL stages start at 15, RANDOM at 30 and other ranks at 0. The draw counts as a
		// success when it is less than or equal to the rate.
		int bossRate = 0;
		switch (stageData.rank) {
		case StageDataBase.STAGE_RANK.NORMAL:
			bossRate += 15;
			break;
		case StageDataBase.STAGE_RANK.RANDOM:
			bossRate += 30;
			break;
		}
		//リベンジボスが出現するか
		if (Library.getRandomInt(0, 100) <= bossRate) {
			//ボス出現
			int nowBossId = stageMainData.GetNewRaidStage();			//リベンジボス出現
			// A value of -1 means no revenge boss is available, so none is offered or stored.
			if (nowBossId != -1) {
				bossOk = true;

				//呼び出し記憶
				SaveLoad.addBossStage(nowBossId);
			}
		}


		//今回倒したのがリベンジボスなら、記憶から消去する
		switch (stageData.rank) {
		// A defeated revenge boss is removed from the stored list so that it is not offered again.
		case StageDataBase.STAGE_RANK.RAID:
			SaveLoad.removeBossStage(stageData.stageId);
			break;

		case StageDataBase.STAGE_RANK.BOSS:
			break;

		}


		//ドロップお宝重複設定
		ItemDropSetting();

		//Exp経験値変動設定
		expResultData = PlayerManager.GetInstance().CreateExpResultData();
		//クリアボーナスで1.5倍に
		if (_fastClearBonus) {
			// Each amount is scaled by 1.5 and truncated; for example, 101 becomes 151. Only the
			// extra 50 is added directly for party slot i, and only when the original amount was
			// above 0.
			for (int i = 0; i < expResultData.addExps.Length; i++) {
				long plainExp = expResultData.addExps[i];
				expResultData.addExps[i] = (int)(expResultData.addExps[i] * 1.5f);
				//増えた分も保存
				if (plainExp > 0) _gameManager.charaStatusSaveData.Add_player_Exps(_gameManager.charaStatusSaveData.GetPartyCharaId(i), expResultData.addExps[i] - plainExp);
			}
		}

		//設定したExpを保存
		PlayerManager.GetInstance().SaveAddExp();

		if (OnBattleVictory != null) {
			OnBattleVictory(stageData);
		}

		//ステージ獲得スコアを加算
		SaveLoad.MaterialData.AddScore(_scoreVal / 1500L);
		_scoreVal = 0L;

		//**
		//バトルスコア保存
		if (stageData.rank == StageDataBase.STAGE_RANK.BOSS) {
			SaveLoad.MySystemData.AddBossKill(1);
		}

		// Runs after all level, crystal, boss, exp and score changes, so they are stored together.
		SaveLoad.SaveAll();

		// Makes the gold effect in TREASURE_WAIT spawn only once.
		_isMoenyEffect = false;		//お金エフェクト未実行

		//広告初期化
		_gameManager.AdMobManagerBase.RequestBanner();



		//---------
		//チュートリアル終了判定
		isTutorialBattleEnd = false;
		isTutorialBossEnd = false;

		//魔物初バトル時会話
		if (SaveLoad.GetTutorialHelp() == 3 || SaveLoad.GetTutorialHelp() == 4 || SaveLoad.GetTutorialHelp() == 5 || SaveLoad.GetTutorialHelp() == 6) {
			SaveLoad.SetTutorialFirstHelp(7);
			isTutorialBattleEnd = true;
		} else if (SaveLoad.GetTutorialHelp() == 9 && stageData.rank == StageDataBase.STAGE_RANK.BOSS) {
			SaveLoad.SetTutorialFirstHelp(10);
			isTutorialBossEnd = true;

		}
	}

	//--------------------------------
	//お宝ドロップ設定
	void ItemDropSetting() {

		StageDataBase stageData = StageDataBaseManager.getInstance().getNowSelStage();
		//ドロップ倍化設定

		UIManager.getInstance().ClearItemResultData();		//リザルトデータ消去

		// On a fast clear, the drop setting runs three times, adding the stage's drop lists three
		// times. OkMovie calls this again to give the ad reward.
		int doubleNum = 1;
		if (_fastClearBonus) {
			doubleNum = 3; //ボーナス3倍
		} else {
			doubleNum = 1;
		}
		for (int i = 0; i < doubleNum; i++) {
            TreasureBoxManager.GetInstance().SettingGiveDropTreasure(stageData.dropData.TreasureDataList, stageData.dropData.fixednessTreasureDataList);		//ドロップ設定 音なし
		}
	}

    //----------------------------
    //勝利演出進行
    public virtual void VictoryMove()
	{
		// The scene is read once, so a ChangeScene call inside a case only takes effect on the
		// next call.
		VictoryScene nowScene = victory_scene;

		// Time scale is forced back to 1 on every frame of the sequence.
		Library.timeScaleChange(1.0f);

		switch (nowScene) {
		
		//------------------------
		case VictoryScene.FIRST:

			//------
			victory_timer += Time.deltaTime;
			
			if (victory_timer >= 1.2f) {
				ChangeScene(VictoryScene.POSE);
				victory_timer = 0.0f;
			}
			
			break;
			
			//--------------------
		case VictoryScene.POSE:
			//勝利ボーナスフラグ
			UI_Battle.main.FastBonusDisp(_fastClearBonus);

			SoundManager.main.Play(SoundManager.SOUND_TYPE.victory,false,1.0f,0.8f);
			
			// POSE lasts a single call: it shows the bonus flag, plays the sound and starts the
			// pose animation.
			ChangeScene(VictoryScene.POSE_WAIT);		//アニメ取得
			victory_timer = 0.0f;
			
			PlayerManager.GetInstance().setPlayerAnimes(animeBase.AnimeType.victory);
			
			break;
			
			//-------------------
		case VictoryScene.POSE_WAIT:
			
			//--------
			victory_timer += Time.deltaTime;
			
			if (victory_timer >= 1.2f) {
				ChangeScene(VictoryScene.TREASURE);
				victory_timer = 0.0f;
				
				PlayerManager.GetInstance().setPlayerAnimes(animeBase.AnimeType.victory_loop);		//アニメ取得

			}
			
			break;
			
			//---------------------------
		case VictoryScene.TREASURE:
			
			
			//-------
			victory_timer += Time.deltaTime;
			
			if (victory_timer >= 1.2f) {
				ChangeScene(VictoryScene.TREASURE_WAIT);
				victory_timer = 0.0f;
				
				// Treasure boxes appear 1.2 s after the pose loop begins; the fast-clear flag is
				// passed along.
				TreasureBoxManager.GetInstance().createTreasure(_fastClearBonus);
			}
			
			break;
		case VictoryScene.TREASURE_WAIT:
			//お金
			victory_timer += Time.deltaTime;
			// Gold appears at 1 s, and at 2 s the item result window opens. Closing that window
			// calls closeItemWindow, which moves on to EXP.
			if (victory_timer >= 1.0f && !_isMoenyEffect) {
				ItemManager.getInstance().CreateWaitMaterial(ItemMove.ITEM_TYPE.GOLD);
				_isMoenyEffect = true;
			}

			if (victory_timer >= 2.0f) {
				//-----
				//お宝ウィンドウ
				UIBase ui_trea = UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_ITEM_RESULT);
				// The scene change must come before VictoryAutoSetting, because that method reads
				// victory_scene and only has a case for ITEM_WAIT here.
				ChangeScene(VictoryScene.ITEM_WAIT);
				VictoryAutoSetting();


				victory_timer = 0.0f;

				bossCheck = false;

				ui_trea.OnClose += closeItemWindow;

				UI_Battle.main.FastBonusDisp(false);

			}
			
			break;

		case VictoryScene.ITEM_WAIT:
			break;


		case VictoryScene.EXP:
			// Here VictoryAutoSetting runs before the change to EXP_WAIT, so it sees EXP and
			// closes this window when the gauge ends.
			UI_EXP_RESULT uiExp = UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_EXP_RESULT) as UI_EXP_RESULT;
			uiExp.OnClose +=closeExpWindow;
			uiExp.SetExpResultData (expResultData);

			VictoryAutoSetting();
			ChangeScene(VictoryScene.EXP_WAIT);


			break;

			
		case VictoryScene.EXP_WAIT:
			break;

		case VictoryScene.FIRST_CLEAR_BOUNUS:
			
			// The dialog shows the crystal count before and after. It gets the earlier count by
			// subtracting the reward, because StartVictory has already added it. For example, with
			// 20 now and a reward of 5, it shows 15→20.
			if (_newRecordVal >= 1) {

				string dialogText = "このクエストのクリアー最大Lvを更新した！\n"
					+ "ご褒美にオーブ" + _newRecordVal + "個ゲット！"
					+  (SaveLoad.MaterialData.GetCristal()-_newRecordVal) + "→"
					+  SaveLoad.MaterialData.GetCristal()
					+"\nよかったな！";


				DialogClose();
				nowDialog = DialogManager.GetInstance().createDialog(null,"クリアボーナス",dialogText,DialogBase.DIALOG_TYPE.OK,DialogBase.SCREEN_SIZE.S);
				nowDialog.SetScreenSize(DialogBase.SCREEN_SIZE.S);
				nowDialog.OnClose +=closeClearBounus;

				VictoryAutoSetting();

				ItemManager.getInstance().CreateWaitMaterial(ItemMove.ITEM_TYPE.CRISTAL);
			}
				
			ChangeScene(VictoryScene.FIRST_CLEAR_BOUNUS_WAIT);
			break;
			
		case VictoryScene.FIRST_CLEAR_BOUNUS_WAIT:
			// With no record, this skips straight on; otherwise closeClearBounus moves on when the
			// dialog closes.
			if (_newRecordVal == 0) {
				ChangeScene(VictoryScene.ADD_STAGE);
			}
			break;
		case VictoryScene.ADD_STAGE:
			// Lists each newly opened quest with its rank label. Closing the dialog calls
			// CloseAddStage, which moves on to TUTORIAL.
			if (_addStageList.Count >= 1) {
				
				string lankText ="新クエスト追加！レッツチャレンジ！\n";
				foreach (StageDataBase data in _addStageList) {
					lankText += "[" + StageDataBase.StageLankText[(int)data.rank]+"]";
					lankText += data.stageName +"\n";
				}
				
				DialogClose();
				nowDialog= DialogManager.GetInstance().createDialog(null,"クエスト追加",lankText,DialogBase.DIALOG_TYPE.OK,DialogBase.SCREEN_SIZE.S);
				nowDialog.OnClose += this.CloseAddStage;
				nowDialog.SetScreenSize(DialogBase.SCREEN_SIZE.S);

				VictoryAutoSetting();
			}
			
			ChangeScene(VictoryScene.ADD_STAGE_WAIT);
			break;
			
		case VictoryScene.ADD_STAGE_WAIT:
			if (_addStageList.Count == 0) {
				ChangeScene(VictoryScene.TUTORIAL);
			}
			break;
		case VictoryScene.TUTORIAL:
			//------------------------
			//会話
			if (isTutorialBattleEnd) {
				

				DialogBase ui =DialogManager.GetInstance().
					createDialog(null,"勝利！","なかなかやるじゃねぇか！見直したぜ！\nクエストクリアで報酬がもらえるぜ\n時々[ff0000]「どうぐ」[-]とかもドロップするぜ\nまぁいったん町に帰ろうや"
						,DialogBase.DIALOG_TYPE.OK,DialogBase.SCREEN_SIZE.S);
				// Tutorial talks end the victory when closed, so the boss and retry steps are
				// skipped.
				ui.OnClose += delegate {
					EndVictory();
				};
				
				ChangeScene(VictoryScene.TUTORIAL_WAIT);
			
			} else if (isTutorialBossEnd) {



				DialogBase ui =DialogManager.GetInstance().
					createDialog(null,"ボス撃破！","すげぇな！てっきりやられるかと思ったぜ！\nいままでのゆうしゃとはあんたは違うようだな！\n魔王をぶっ倒して暗黒の時代を終わらせてくれ！"
						,DialogBase.DIALOG_TYPE.OK,DialogBase.SCREEN_SIZE.S);
				ui.OnClose += delegate {
					EndVictory();
				};
				
				ChangeScene(VictoryScene.TUTORIAL_WAIT);
			} else {
				ChangeScene(VictoryScene.BOSS);
			}
			
			
			break;
			
		case VictoryScene.TUTORIAL_WAIT:
			break;
		case VictoryScene.BOSS:
			// Closing the dialog does not advance the scene; only Yes (GotoRaid) or No
			// (NoBossWindow → RETRY) does.
			if (bossCheck == false) {		//ボス情報取得
				if (bossOk) {				//ボス出現
					
					DialogClose();
					nowDialog= DialogManager.GetInstance().createDialog(null,StageDataBase.StageLankText[(int)StageDataBase.STAGE_RANK.RAID] +"発生！","前に倒したボスがリベンジにやってきた！\n"+
					                                                    "リベンジボスをやっつけに行く？\n"+
					                                                    "※リベンジボスをやっつけると\nボス限定どうぐゲット！",DialogBase.DIALOG_TYPE.YES_NO,DialogBase.SCREEN_SIZE.S);
					nowDialog.OnYes+=GotoRaid;
					nowDialog.OnNo+=NoBossWindow;
					nowDialog.SetScreenSize(DialogBase.SCREEN_SIZE.S);

					VictoryAutoSetting();

					
				} else {
					//リベンジなし
					ChangeScene(VictoryScene.RETRY);
				}
				
				
				bossCheck = true;
			}
			break;
			
		case VictoryScene.RETRY:
		
			// The follow-up dialog depends on the stage rank. Every branch calls DialogClose
			// first, so no earlier dialog stays open.
			StageDataBase stage = StageDataBaseManager.getInstance().getNowSelStage();
			//ノーマル
			if (stage.rank == StageDataBase.STAGE_RANK.NORMAL || stage.rank == StageDataBase.STAGE_RANK.RANDOM) {
				DialogClose();
				//育成クエストでランダム生成クエストが消えてる
				if (stage.rank == StageDataBase.STAGE_RANK.RANDOM && !_stageDataSaveLoad.IsPlayRandomStage(stage.stageId)) {

					nowDialog= DialogManager.GetInstance().createDialog(null,"クエストクリア","この育成クエストはしばらくプレイできない"
					                                                    ,DialogBase.DIALOG_TYPE.OK,DialogBase.SCREEN_SIZE.S);
					nowDialog.OnClose += EndVictory;
					nowDialog.SetScreenSize(DialogBase.SCREEN_SIZE.S);
				} else {

					nowDialog= DialogManager.GetInstance().createDialog(null,"クエストクリア！",
					                                                    "同じクエストをプレイする？",DialogBase.DIALOG_TYPE.YES_NO,DialogBase.SCREEN_SIZE.S);
					nowDialog.OnYes+=QuestRetry;
					nowDialog.OnNo+=EndVictory;
					nowDialog.SetScreenSize(DialogBase.SCREEN_SIZE.S);
					isRetry = true;
				}
				//----------------------
				//リベンジ
			} else if (stage.rank == StageDataBase.STAGE_RANK.RAID) {
				DialogClose();
				
				//動画見れる
				if(SaveLoad.MaterialData.IsMovieShow())
				{
					// MOVIE makes the VictoryAutoSetting call below close the gauge and return, so
					// the ad offer never times out. The next line still switches the scene to
					// RETRY_WAIT.
					victory_scene = VictoryScene.MOVIE;
					nowDialog= DialogManager.GetInstance().createDialog(null,"報酬二重取り！","いまなら動画を見れば\n報酬がさらにもらえるぜ！\nレアどうぐがでるかもな！\nてことで見るかい？",DialogBase.DIALOG_TYPE.YES_NO,DialogBase.SCREEN_SIZE.S);
					nowDialog.OnYes =
						
						delegate(){

						GameManager.getInstance().AdsManagerData.ShowAds();
						// Removing before adding keeps OkMovie registered only once, even if Yes
						// is pressed more than once.
						GameManager.getInstance().AdsManagerData.OnAdsOk-=OkMovie;
						GameManager.getInstance().AdsManagerData.OnAdsOk+=OkMovie;

																									};
					nowDialog.OnNo+=EndVictory;
					nowDialog.SetScreenSize(DialogBase.SCREEN_SIZE.S);
					
				}else
				{//見れない

				
				nowDialog= DialogManager.GetInstance().
					createDialog(null,"リベンジボスげきは！","見事な返り討ち！やったぜ！\nボスはレアなどうぐを持ってるので\nどんどんたおそう！"
					             ,DialogBase.DIALOG_TYPE.OK,DialogBase.SCREEN_SIZE.S);
				nowDialog.OnClose += EndVictory;
				nowDialog.SetScreenSize(DialogBase.SCREEN_SIZE.S);
				}
				//------------
				//ボス
			} else if (stage.rank == StageDataBase.STAGE_RANK.BOSS) {
				DialogClose();
				nowDialog= DialogManager.GetInstance().
					createDialog(null,"ボスクエストクリア！","やったぜ！みんなの勇気と知恵でボスを\nぶちのめした！"
					             ,DialogBase.DIALOG_TYPE.OK,DialogBase.SCREEN_SIZE.S);

				
				
				nowDialog.OnClose += EndVictory;
				nowDialog.SetScreenSize(DialogBase.SCREEN_SIZE.S);
			}


			VictoryAutoSetting();
			ChangeScene(VictoryScene.RETRY_WAIT);
			
			break;

		case VictoryScene.RETRY_WAIT:
			break;
		}
		

	}

	/// <summary>
	/// Shared by every step that replaces or auto-closes a dialog; clearing the reference makes a
	/// second call do nothing.
	/// </summary>
	void DialogClose()
	{
		if (nowDialog != null) {
			nowDialog.close();
			nowDialog = null;
		}
	}


	//------------------------------
	//リザルトの「勝利画面」での時間経過自動遷移設定
	void VictoryAutoSetting() {
		// Does nothing unless auto mode is on. Each listed scene gets a gauge whose end closes
		// that step's window or dialog, just as a manual close would. OnGageTimeEnd is assigned
		// with =, which replaces any earlier handler.
		VictoryScene nowScene = victory_scene;

		if (SaveLoad.MySystemData.GetGameAuto()) {

			if (nowScene == VictoryScene.MOVIE) {
				if (autoGageUI != null) {
					autoGageUI.Close ();
				}
				return;
			}

			autoGageUI = UIManager.getInstance ().UI_Open (UIEnum.UI_TYPE.UI_AUTO_RESULT_GAGE) as UI_Auto_Result_Gage;
			float settingNum = 4.0f;
			switch (nowScene) {
			case VictoryScene.ITEM_WAIT:
				autoGageUI.OnGageTimeEnd=delegate {
					UI_ItemResult.main.Close();
				};
			
				break;
			case VictoryScene.EXP:
				autoGageUI.OnGageTimeEnd=delegate {
					UI_EXP_RESULT.main.Close();
				};
			
				
				break;
			
			case VictoryScene.FIRST_CLEAR_BOUNUS:
				autoGageUI.OnGageTimeEnd=delegate {
					DialogClose();
				};
				break;
			
			case VictoryScene.ADD_STAGE:
				
				autoGageUI.OnGageTimeEnd=delegate {
					DialogClose();
				};
				
				break;
			
			case VictoryScene.BOSS:
			
				autoGageUI.OnGageTimeEnd=delegate {
					DialogClose();
					NoBossWindow();
				};
			
				break;
			
			case VictoryScene.RETRY:
			
				// Auto mode retries only when the retry question was shown; otherwise it ends the
				// victory.
				autoGageUI.OnGageTimeEnd=delegate {
					DialogClose();
					nowDialog= null;
					if (isRetry) {
						QuestRetry();
					} else {
						EndVictory();
					}
				};
			
				break;
			}
			
			autoGageUI.SettingAutoGage(settingNum);
		}
	}


	/// <summary>
	/// アイテムを閉じた
	/// </summary>
	void closeItemWindow() {
		// Unsubscribes itself so that a later item result window, such as the one opened by
		// OkMovie, does not jump back to EXP.
		ChangeScene(VictoryScene.EXP);
		//反応止める
		UI_ItemResult.main.OnClose -= closeItemWindow;
	}

	/// <summary>
	/// Expを閉じた
	/// </summary>
	void closeExpWindow() {
		ChangeScene(VictoryScene.FIRST_CLEAR_BOUNUS);
		//反応止める
		UI_EXP_RESULT.main.OnClose -= closeExpWindow;
	}

	/// <summary>
	/// クリアボーナスを閉じた
	/// </summary>
	void closeClearBounus() {
		ChangeScene(VictoryScene.ADD_STAGE);
	}

	/// <summary>
	/// クエスト追加を閉じた
	/// </summary>
	void CloseAddStage() {
		ChangeScene(VictoryScene.TUTORIAL);
	}

	/// <summary>
	/// BOSS無しウィンドウを閉じた
	/// </summary>
	void NoBossWindow() {
		ChangeScene(VictoryScene.RETRY);
	}

	/// <summary>
	/// リトライ処理
	/// </summary>
	public void QuestRetry()
	{
		//チュートリアル会話２
		if (SaveLoad.GetTutorialHelp() == 7) {
			SaveLoad.SetTutorialFirstHelp(3);
			UI_HOME.main.UpdateHelp();
		}


		// Restarts the same stage in place and resets the enemy count, touch state and score
		// display.
		_gameManager.StageFirstSetting(false);

		EnemyManager.getInstance().EnemyCountInit ();
		UI_Battle.main.UpdateTopMsg();

		UI_Battle.main.TouchInit();

		UI_Battle_CharaStatus.main.ScoreInit();
	}

	//終了
	void EndVictory()
	{
		// Returns to home. If the tutorial is still at step 7, it moves to 8, shows the ranking
		// reward talk and saves.
		_gameManager.InitMaterialAndGoHome();

		//チュートリアル会話２
		if (SaveLoad.GetTutorialHelp() == 7) {
			SaveLoad.SetTutorialFirstHelp(8);
			UI_HOME.main.UpdateHelp();
			DialogManager.GetInstance().createDialog(null,"ランキング報酬","ランキング報酬が[ff0000]1日1回[-]もらえるぜ！\nネットワークにつながってるとき限定だがな！\n他のゆうしゃどもを出し抜いて\nオーブを手に入れまくれ！",DialogBase.DIALOG_TYPE.OK,DialogBase.SCREEN_SIZE.S);
			SaveLoad.SaveAll();
		}
	}

	//---------------------------------
	//シーン進行
	void ChangeScene(VictoryScene scene) {
				victory_scene = scene;
	}

	bool isTutorialBattleEnd;
	bool isTutorialBossEnd;

#region GameOver
	/// <summary>
	/// 通常ストーリーでのゲームオーバー
	/// </summary>
	public void NormalGameOver()
	{
		SoundManager.main.Play(SoundManager.SOUND_TYPE.ori_gameover,false);

		DialogClose ();

		UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_GAMEOVER);
	}

#endregion


	//レイドボスへ行く
	void GotoRaid() {

		// Opens stage select on the raid list. If it closes without a stage being chosen, the
		// sequence returns to the RETRY step.
		UI_STAGESEL ui = UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_STAGE_SEL) as UI_STAGESEL;
		ui.IsCloseOpenTopStageSelect = false;

		bool isNotSkip = false;
		ui.OnStageSelect=delegate {
			isNotSkip = true;
		};
		ui.OnClose=delegate {
			//開かず閉じた場合、スキップで戻る
			if (!isNotSkip) {
				ChangeScene(VictoryScene.RETRY);
			}
		};
		UI_STAGESEL.main.SetUpList(UI_STAGESEL.STAGE_SELECT_TYPE.RAID);		//ボスに移動

	}

	/// <summary>
	/// スコアを加算
	/// </summary>
	/// <param name="val">Value.</param>
	public void AddScore(long val) {
		// Builds up during the battle and is used and cleared by StartVictory.
		_scoreVal += val;
	}

	long _scoreVal;	//ステージ獲得スコア

	//動画見てok
	void OkMovie()
	{

		// The ad reward: totals are cleared and the drop setting runs again. Gold and crystal
		// effects play and a new item result window opens; closing it ends the victory. The watch
		// time is then stored and saved.
		ItemManager.getInstance().AllCristal=0;
		ItemManager.getInstance().AllMoney=0;

		ItemDropSetting();

		_itemResultUI = UIManager.getInstance ().UI_Open (UIEnum.UI_TYPE.UI_ITEM_RESULT) as UI_ItemResult;
		_itemResultUI.OnClose +=ItemCloseToEndVictory;


		ItemManager.getInstance().CreateWaitMaterial(ItemMove.ITEM_TYPE.GOLD);
		ItemManager.getInstance().CreateWaitMaterial(ItemMove.ITEM_TYPE.CRISTAL);


		SaveLoad.MaterialData.SetMovieShowTime();
		SaveLoad.SaveAll();
		
	}

	bool _isMoenyEffect;

	UI_ItemResult _itemResultUI;	//動画報告用

	void ItemCloseToEndVictory() {

		_itemResultUI.OnClose -=ItemCloseToEndVictory;
		EndVictory();
	}

	/// <summary>
	/// The initial value is always overwritten in StartVictory before it is read.
	/// </summary>
	bool _fastClearBonus = true;
}
