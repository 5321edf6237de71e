/*
 * Lists the stages of one quest category, one row per stage, and handles choosing, resetting and
 * shuffling them. The top quest menu opens this panel and then calls SetUpList with a category;
 * SetUpList fills stageIdList and lays out a fixed pool of row views from it. Row buttons keep
 * their row index in the button name, store the chosen stage in nowSelectStageId, and open a
 * dialog. That dialog later calls goStage, ResetStage or DialogEnd by name, so those methods read
 * the stored id. For the random category, a one-second coroutine refreshes the reset timers, and
 * the shuffle button is enabled or disabled by updateRandomOk.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UI_STAGESEL : UIBase {



	/// <summary>
	/// Assigned in OnStart, so it stays null until this panel has started.
	/// </summary>
	public static UI_STAGESEL main;


	[SerializeField]
	private ViewLabels StageOriginal;

	[SerializeField]
	private UIScrollView StageScroll;

    [SerializeField]
    private UIButton CloseButton_Random;

    [SerializeField]
    private UIButton RandomButton_Random;

    [SerializeField]
    private UILabel RandomTimerLabel;


	[SerializeField]
	private UIButton CloseButton;

	[SerializeField]
	private GameObject NormalButtons;

	[SerializeField]
	private GameObject RandomButtons;


    [SerializeField]
    private GameObject NotStageMsg;

    [SerializeField]
    private UILabel TitleText;

    [SerializeField]
    private UILabel ResetNumText; 

	/// <summary>
	/// Row views made once by WindowObjCreate and reused on every refresh; row i shows
	/// stageIdList[i].
	/// </summary>
	List<ViewLabels> _stageViewList; 

	/// <summary>
	/// Ids of the stages shown, in display order; every per-row loop in this class indexes both
	/// this list and _stageViewList by the same i.
	/// </summary>
	List<int> stageIdList = new List<int> (); 

	/// <summary>
	/// Written by a row click handler before its dialog opens, and read later by goStage or
	/// ResetStage when the dialog answers.
	/// </summary>
	int nowSelectStageId; 

	private const int Label_StageName = 0;
	private const int Label_BattlePower = 1;
	private const int Label_UnderVal = 2;

	StageDataSaveLoad _stageDataSaveLoad;

	SaveLoadMaterial saveloadMaterial;

	public enum STAGE_SELECT_TYPE
	{
		NORMAL,
		RANDOM,
        RAID,
        BOSS
	}

    /// <summary>
    /// OpenStageSelectUI in the top menu sets this to true before use, so closing this panel
    /// reopens the top quest menu.
    /// </summary>
    public bool IsCloseOpenTopStageSelect = true;

    /// <summary>
    /// Set by updateRandomOk on each Move; the shuffle button plays a buzzer instead of shuffling
    /// while this is false.
    /// </summary>
    bool ShuffleOk;

	public override void OnStart(UIManager manager)
	{
		main = this;

		type = UIEnum.UI_TYPE.UI_STAGE_SEL; 

		// Must exist before the shuffle below, because ShuffleRandomStage calls SetUpList, which
		// fills this pool through WindowObjCreate.
		_stageViewList = new List<ViewLabels>();

        _stageDataSaveLoad = GameManager.getInstance().stageDataSaveLoad;

        saveloadMaterial = SaveLoad.MaterialData;

		StageOriginal.gameObject.SetActive (false);


        // Shuffles only when no random stages are saved yet; at this point _selectStageType still
        // holds the enum default, NORMAL.
        if (_stageDataSaveLoad.GetRandomStage().Count == 0) {
            ShuffleRandomStage(true);
            stageIdList = SaveLoad.getRaidStageList();
        }

        CloseButton_Random.onClick.Clear();

        CloseButton_Random.onClick.Add(new EventDelegate(() =>
        {
            CloseAction();
        }));

        CloseButton.onClick.Clear();

        CloseButton.onClick.Add(new EventDelegate(() =>
            {
                CloseAction();
            }));

        RandomButton_Random.onClick.Clear();

        RandomButton_Random.onClick.Add(new EventDelegate(() =>
        {

            // After a shuffle, the id list and the rows are rebuilt straight away, so the new
            // random stages show without reopening the panel.
            if (ShuffleOk)
            {
                SoundManager.main.Play(SoundManager.SOUND_TYPE.button5, false, 1f, 0.8f);
                ShuffleRandomStage(false);
                stageIdList = SaveLoad.getRaidStageList();
                UpdateStageIdList();
                 UpdateStageWindow();
            }else
            {
                SoundManager.main.Play(SoundManager.SOUND_TYPE.Buzzer, false, 1f, 0.8f);
            }

        }));

		base.OnStart (manager);
	}

    private void CloseAction()
    {
        Close();

        if (IsCloseOpenTopStageSelect)
        {
            UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_TOP_STAGE_SEL);
        }
    }


	public override void OpenMove ()
	{
		// Each opening scrolls back to the top, checks for due stage resets and undoes the
		// off-screen shift made while a dialog was shown.
		StageScroll.ResetPosition (); 

		_stageDataSaveLoad.CheckStageReset ();

        this.transform.localPosition = new Vector3(0, 0, 0);

		 // Both button groups and the empty message are hidden here; SetUpList turns on only the
		 // group that matches the category.
		 RandomButtons.gameObject.SetActive (false);
		 NormalButtons.gameObject.SetActive (false);
        NotStageMsg.gameObject.SetActive(false);
        base.OpenMove();

        // Stopping first means a second opening never leaves two timer coroutines running.
        StopUpdateTimer();

        if (_selectStageType == STAGE_SELECT_TYPE.RANDOM)
        {
            timerUpdateCoroutine = StartCoroutine(UpdateTimer());
        }
	}

    Coroutine timerUpdateCoroutine;
    /// <summary>
    /// Refreshes the reset countdowns once per second until StopUpdateTimer ends it, from OpenMove
    /// or Close.
    /// </summary>
    IEnumerator UpdateTimer()
    {
        var wait = new WaitForSeconds(1f);
        while (true)
        {
            UpdateStageTimer();
            yield return wait;
        }
    }

    void StopUpdateTimer()
    {
        if (timerUpdateCoroutine != null)
        {
            StopCoroutine(timerUpdateCoroutine);
            timerUpdateCoroutine = null;
        }

    }


	STAGE_SELECT_TYPE _selectStageType;
	/// <summary>
	/// Entry point for each category; the order matters, since rows must exist before
	/// UpdateStageWindow and UnderItemCompletePar write into them.
	/// </summary>
	public void SetUpList(STAGE_SELECT_TYPE type)
	{
		_selectStageType = type; 

		switch (_selectStageType) {
		case STAGE_SELECT_TYPE.NORMAL:
		case STAGE_SELECT_TYPE.RAID:
        case STAGE_SELECT_TYPE.BOSS:
			NormalButtons.gameObject.SetActive (true);

			break;
		case STAGE_SELECT_TYPE.RANDOM:
			RandomButtons.gameObject.SetActive (true);
			break;
		}

		WindowObjCreate ();

		UpdateStageIdList ();

		UpdateStageWindow ();

        UnderItemCompletePar();

	}

	void WindowObjCreate()
	{
		// Builds ten hidden rows on the first call only; later calls keep the same pool.
		if (_stageViewList.Count == 0) {
			for (int i = 0; i < 10; i++) {
				ViewLabels obj = GameObject.Instantiate (StageOriginal); 
				obj.transform.parent = StageScroll.transform; 
				// Rows are stacked 160 units apart inside the scroll view: row 0 at y 0, row 1 at
				// y -160, up to row 9 at y -1440.
				obj.transform.localPosition = new Vector3 (-325, i * -160, 0); 
				obj.transform.localScale = new Vector3 (1, 1, 1); 
				obj.gameObject.SetActive (false); 

				_stageViewList.Add (obj); 
			}
		}
	}
	


	/// <summary>
	/// Picks the id source and the title for the current category; for BOSS it also reorders the
	/// list.
	/// </summary>
	void UpdateStageIdList()
	{
		switch (_selectStageType) {
		case STAGE_SELECT_TYPE.NORMAL:
			stageIdList = StageDataBaseManager.getInstance ().GetStageList(StageDataBase.STAGE_RANK.NORMAL).ConvertAll<int>(
				x =>x.stageId); 

            TitleText.text = StageDataBase.StageLankText[0]; 

			break;

		case STAGE_SELECT_TYPE.RANDOM:
			stageIdList = _stageDataSaveLoad.GetRandomStage(); 

            TitleText.text = StageDataBase.StageLankText[1]; 

			break;

        case STAGE_SELECT_TYPE.RAID:
            stageIdList = SaveLoad.getRaidStageList();
            TitleText.text = StageDataBase.StageLankText[2]; 

            break;

        case STAGE_SELECT_TYPE.BOSS:
            stageIdList = StageDataBaseManager.getInstance().GetStageList(StageDataBase.STAGE_RANK.BOSS).ConvertAll<int>(
                x => x.stageId);

                var clearedStageIdList = new List<int>();
            // Moves each cleared boss stage to the end of the list, keeping its order. With
            // [A,B,C] and B cleared, B is removed and appended to give [A,C,B]; j steps back so C
            // is checked next, and i shrinks so the moved B is not checked again.
            for (int i = stageIdList.Count, j = 0; j < i; j++)
            {
                if (clearedStageIdList.Contains(stageIdList[j]))
                {
                    break; // ループ終了
                }

                // 全部終わったステージは避けていく
                // それが存在する限りループ
                if (StageDataBaseManager.getInstance().IsBossStageNotClear(stageIdList[j]) == false)
                {
                    int stageid = stageIdList[j];

                    stageIdList.Remove(stageid);
                    stageIdList.Add(stageid);

                    clearedStageIdList.Add(stageid);
                    j--;
                    i--;
                }
            }
                

            TitleText.text = "ボス"; 

			break;
		}
	}

	public override void Close ()
	{
		StopUpdateTimer ();
		base.Close ();
	}

	/// <summary>
	/// Each Move refreshes the shuffle countdown and the per-row timers, in addition to the
	/// coroutine started for the random category.
	/// </summary>
	public override void Move ()
	{
		updateRandomOk (); 
		UpdateStageTimer();

		base.Move ();
	}

	/// <summary>
	/// Redraws every row from stageIdList: a locked stage shows its unlock condition, a defeated
	/// boss is greyed, and any other stage gets its level, power and buttons.
	/// </summary>
	void UpdateStageWindow()
	{
		if(stageIdList.Count == 0)
		{
			NotStageMsg.gameObject.SetActive (true); 
		}

		foreach (var obj in _stageViewList) {
			obj.gameObject.SetActive (false); 
		}

		Color DisableColor = new Color (0.3f, 0.3f, 0.3f);

		for (int i = 0; i < stageIdList.Count; i++) {
			ViewLabels obj = _stageViewList [i]; 
			obj.gameObject.SetActive (true); 

			bool BattleOn = false;


			// sprites[0] is hidden on every row before the branches below run; no branch turns it
			// back on.
			var status = obj.sprites [0];
			status.gameObject.SetActive (false); 


			// labels[3] is the text on the reset button, obj.buttons[1].
			var buttonLabel = obj.labels [3]; 

			StageDataBase data = StageDataBaseManager.getInstance ().GetStage (stageIdList [i]); 


            if(data == null){
                Library.LogError("stageidError "+stageIdList[i]);
            }

			string stageLevelMsg = string.Empty; 

			if (_selectStageType == STAGE_SELECT_TYPE.RANDOM) {
				// Each random stage can be played three times; with playnum 2 the row shows 1, and
				// at 3 or more the count turns red.
				int playnum = _stageDataSaveLoad.GetStagePlayNum (data.stageId); 

				string color = "000000"; 
				if (playnum >= 3) {
					color = "ff0000"; 
				}

				stageLevelMsg = "[" + color + "]挑戦可能数" + (3 - playnum) + "　"; 
			}

			// A stage that cannot be played yet names the stage and level that unlock it, and gets
			// no buttons because BattleOn stays false.
			if (StageDataBaseManager.getInstance ().IsPlayOkStage (data.stageId, false) == false) {
				string preOpenStage = StageDataBaseManager.getInstance ().GetStage (data.StageLvOpen.StageId).stageName; 

				obj.labels [0].text = "[444444]開放条件:" + preOpenStage + "Lv" + data.StageLvOpen.StageLevel; 
				obj.labels [1].text = "??????"; 


            }else if(_selectStageType == STAGE_SELECT_TYPE.BOSS && StageDataBaseManager.getInstance().IsBossStageNotClear(data.stageId) == false){
                obj.labels[0].text = "[444444]" + data.stageName + "討伐済み";
                obj.labels[1].text = string.Empty;
				                
			} else {

				int stageLevel = _stageDataSaveLoad.GetStageLevel (data.stageId); 
				int stageLevelTypeVal = _stageDataSaveLoad.GetStageLevelToStageTypeVal (data.stageId); 

				obj.labels [0].text = "[000000]" + data.stageName + "[ff00ff]Lv" + stageLevel; 

				string powerColor = "[ffffff]";
				long stagePower = StageCalculate.CalcStageBattlePower (stageLevelTypeVal, data);
				long myPower = SaveLoad.CalculationBattlePoint ();

				// Red when the stage is at least as strong as the party; yellow when it is at
				// least half as strong. With myPower 1000, a stagePower of 600 gives yellow and
				// 400 gives white.
				if (stagePower >= myPower) {
					powerColor = "[ff0000]";
				} else if (stagePower >= myPower / 2) {
					powerColor = "[ffff00]";
				}

				stageLevelMsg = stageLevelMsg + "[000000]戦闘力" + powerColor + stagePower + "[-]";
				obj.labels [1].text = stageLevelMsg; 

				BattleOn = true; 
			}

			if (BattleOn) {

				var buttonObj = obj.buttons [0]; 

				// The row index is stored in the button name because the lambda would otherwise
				// capture the loop variable i, which every iteration shares and which equals the
				// list count once the loop ends.
				buttonObj.name = i + string.Empty;

				buttonObj.gameObject.SetActive (true); 

				obj.buttons [0].onClick.Clear(); 

				obj.buttons [0].onClick.Add (new EventDelegate (()=>{

					int index = int.Parse(buttonObj.name);

					StageDataBase stagedata =StageDataBaseManager.getInstance().GetStage(stageIdList[index]); 

					// A random stage that cannot be played now only shows an OK dialog, so
					// nowSelectStageId is left unchanged.
					if(_selectStageType == STAGE_SELECT_TYPE.RANDOM)
					{
                        if (_stageDataSaveLoad.IsPlayRandomStage(stagedata.stageId) == false)
                        {

                            DialogBase dialog = DialogManager.GetInstance().createDialog(this.gameObject,
                                stagedata.stageName,
                                string.Empty + stagedata.detail + "\n\nこのステージはしばらくプレイできません",

                                DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE.S);

                            dialog.SetScreenSize(DialogBase.SCREEN_SIZE.S);

							return; 
						}
					}

					nowSelectStageId = stagedata.stageId; 

					int lvmemory =_stageDataSaveLoad.GetStageLevelMemory(stagedata.stageId) ;

					DialogBase dialog2 = DialogManager.GetInstance().createDialog(this.gameObject,
                        stagedata.stageName, 
						string.Empty + stagedata.detail +"\n[過去の最大クリアLv"+ lvmemory +"]"+ "\nこのステージへ行きますか？",  
						
						DialogBase.DIALOG_TYPE.YES_NO, DialogBase.SCREEN_SIZE.S);

					// The dialog calls these methods by name on its YES and NO answers, so goStage
					// and DialogEnd must not be renamed.
					dialog2.setSendMsg ("goStage",  "DialogEnd");

                    dialog2.SetScreenSize(DialogBase.SCREEN_SIZE.S);

					// Moves the panel off-screen while the dialog is shown; DialogEnd moves it
					// back.
					this.transform.localPosition = new Vector3(2000, 0, 0);
				})); 

				// Only NORMAL, RANDOM and RAID rows get a level-reset button; BOSS rows hide it.
				switch (_selectStageType) {
				case STAGE_SELECT_TYPE.NORMAL:
				case STAGE_SELECT_TYPE.RANDOM:
                case STAGE_SELECT_TYPE.RAID:
                        
					obj.buttons [1].gameObject.SetActive (true); 

					obj.buttons [1].onClick.Clear(); 

					UISprite resetSprite = obj.buttons [1].GetComponent<UISprite> (); 

					// A reset is offered only at stage level 2 or higher; below that, the button
					// stays greyed and disabled.
					if (_stageDataSaveLoad.GetStageLevel (stageIdList [i]) >= 2) {
						
						resetSprite.color =new Color (1, 1, 1); 

						obj.buttons [1].enabled = true;

						obj.buttons [1].onClick.Add (new EventDelegate (()=>{

							int index = int.Parse(buttonObj.name);

							StageDataBase stagedata =StageDataBaseManager.getInstance().GetStage(stageIdList[index]); 

							nowSelectStageId = stagedata.stageId; 

							string dialogMsg = string.Empty; 

							// When no free resets are left, the dialog is still created, but it
							// has an empty message and no ResetStage callback.
							bool isok = _stageDataSaveLoad.IsFreeReset(); 

							if(isok)
							{
                                dialogMsg = "このステージのLvをリセットする？\n難しくなってきたらLvリセットがオススメ！\n[000fff]※Lvリセットは1日5回できるよ";
							}

							DialogBase dialog3 = DialogManager.GetInstance().createDialog(this.gameObject,
								stagedata.stageName, 
								dialogMsg,  
								DialogBase.DIALOG_TYPE.YES_NO, DialogBase.SCREEN_SIZE.S);

							if(isok)
							{
								dialog3.setSendMsg ("ResetStage",  "DialogEnd");
							}

							dialog3.SetScreenSize(DialogBase.SCREEN_SIZE.S);

							this.transform.localPosition = new Vector3(2000, 0, 0);

						})); 


						// Having free resets left decides whether the enabled button shows its
						// label or is greyed out again.
						if (_stageDataSaveLoad.IsFreeReset ()) {
							buttonLabel.text = "Lvリセット"; 

							status.gameObject.SetActive (false);
						} else {
							resetSprite.color = DisableColor; 

							obj.buttons [1].enabled  = false;
							buttonLabel.text = string.Empty;
						}


					} else {
						resetSprite.color = DisableColor; 
						buttonLabel.text = string.Empty; 

						status.gameObject.SetActive (false);

						obj.buttons [1].enabled  = false;
					}

					break;
				
				default:
					obj.buttons [1].gameObject.SetActive (false); 

					break;
				}



			} else {
				// Locked and defeated rows get neither button.
				obj.buttons [0].gameObject.SetActive (false); 
				obj.buttons [1].gameObject.SetActive (false); 
			}


			obj.gameObject.SetActive (true);

		}


	}


	/// <summary>
	/// labels[2] holds the random reset countdown; for NORMAL and RAID it is left alone because
	/// UnderItemCompletePar writes the completion rate there.
	/// </summary>
	void UpdateStageTimer()
	{
		for (int i = 0; i < stageIdList.Count ; i++) {

			ViewLabels obj = _stageViewList[i]; 

			// The countdown shows only for a random stage at level 2 or higher that has a recorded
			// play time.
			if (_selectStageType == STAGE_SELECT_TYPE.RANDOM&&_stageDataSaveLoad.GetStageLevel (stageIdList[i]) >= 2&&_stageDataSaveLoad.GetStagePlayTime (stageIdList[i]) !=0) {
				obj.labels [2].text = "リセットまで"+_stageDataSaveLoad.GetStageTimeSpanMsg (stageIdList[i]); 

			} else if(_selectStageType == STAGE_SELECT_TYPE.RANDOM ||_selectStageType ==STAGE_SELECT_TYPE.BOSS){
				obj.labels[2].text = string.Empty; 
			}

		}

        // Checks random resets on every tick, so stages whose time has run out are reset while the
        // panel is open.
        if (_selectStageType == STAGE_SELECT_TYPE.RANDOM)
        {
            _stageDataSaveLoad.CheckStageReset();
        }

		ResetNumText.text = "[000000]今日のLvリセット可能数  [0000ff]" + _stageDataSaveLoad.GetFreeResetNum()+"回"; 
	}

    /// <summary>
    /// For NORMAL and RAID only, shows the share of a stage's special drop items that the player
    /// owns at level 1 or higher.
    /// </summary>
    void UnderItemCompletePar()
    {
        for (int i = 0; i < stageIdList.Count; i++)
        {
            ViewLabels obj = _stageViewList[i];

            if (_selectStageType == STAGE_SELECT_TYPE.NORMAL ||_selectStageType == STAGE_SELECT_TYPE.RAID)
            {
                var data = StageDataBaseManager.getInstance().GetStage(stageIdList[i]);

                int itemnum = 0;
                int completenum = 0;

                foreach (var treasure in data.dropData.TreasureDataList)
                {
                    if (treasure.itemKind == TreasureBoxDataBase.ITEM_KIND.ITEM_SPECIAL)
                    {
                        var status = SaveLoad.MySystemData.GetSpecialItemToId(treasure.itemId);

                        if (status != null && status.itemLevel >= 1)
                        {
                            completenum++;
                        }

                        itemnum++;
                    }
                }


                // If 3 of 4 special items are owned, par is 75, which falls in the 71–99 band and
                // gets the magenta colour; a stage with no special items shows 0.
                int par = itemnum == 0 ? 0 : (int)(completenum * 100f / itemnum);

                string comp = string.Empty;

                if (par == 0)
                {
                    comp = "[ffffff]";

                }else if( par <= 30)
                {
                    comp = "[44ff44]"; 
                }
                else if (par <= 70)
                {
                    comp = "[8888ff]";
                }
                else if (par <= 99)
                {
                    comp = "[ff44ff]";
                }
                else if (par >= 100)
                {
                    comp = "[ff0000]";

                }


                obj.labels[2].text = comp + "どうぐコンプ" + par + "%";
                

            }
        }
    }

    public System.Action OnStageSelect;

    /// <summary>
    /// Called by name from the reset dialog; resets the stored stage, redraws the rows so the new
    /// level shows, and saves.
    /// </summary>
    void ResetStage()
    {
        _stageDataSaveLoad.ResetStage(nowSelectStageId, true);

        var dialog = DialogManager.GetInstance().createDialog(this.gameObject, "ステージLvリセット",
                "ステージLvをリセットしたよ", DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE.S);

        UpdateStageWindow();

        dialog.setSendMsg("DialogEnd", string.Empty);

        SaveLoad.SaveAll();
    }
    /// <summary>
    /// Called by name on YES: it invokes the optional callback, passes the stage id to the battle
    /// manager, fades, clears back to the home screen and switches it to battle mode. When the fade
    /// ends, GoToStageSetting is sent to the GameManager object.
    /// </summary>
    void goStage()
    {
        if (OnStageSelect != null)
        {
            OnStageSelect();
        }


		GameManager.getInstance ().GetBattleManager ().NowStageId = nowSelectStageId; 

		FadeMove.main.StartFade (); 

		UIManager.getInstance().UI_Clear (UIEnum.UI_TYPE.UI_HOME); 

		UI_HOME.main.ChangeBatteMode (true); 

		FadeMove.main.setReturnMsgObj (GameManager.getInstance().gameObject, "GoToStageSetting"); 


	}
	/// <summary>
	/// Closes this panel and opens the shop selection.
	/// </summary>
	void OpenShop()
	{
		this.Close (); 

		UIManager.getInstance ().UI_Open (UIEnum.UI_TYPE.UI_TOP_SHOP_SEL); 

	}

    /// <summary>
    /// Called by name when a dialog ends; brings the panel back from x 2000.
    /// </summary>
    void DialogEnd()
    {
        this.transform.localPosition = new Vector3(0, 0, 0);
    }


    /// <summary>
    /// Shows "シャッフル" when shuffling is allowed; otherwise shows a countdown taken from the saved
    /// timer.
    /// </summary>
    void updateRandomOk()
    {
        if (SaveLoad.IsOK_ResetSpecialShuffle())
        {
            RandomTimerLabel.text = "シャッフル";
            ShuffleOk = true;
        }else
        {
            var timeSpan = SaveLoad.getRestTimeSpan((int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_RANDOM_STAGE_RESET);

            // Counts down from 30:00 less one second; for a span of 12:20 this gives min 17 and s
            // 39, shown as "あと17:39".
            int min = 30 - timeSpan.Minutes - 1;
            int s = (60 - timeSpan.Seconds - 1);

            
            string minStr = min.ToString().PadLeft(2, '0');
            string sStr = s.ToString().PadLeft(2, '0');

            RandomTimerLabel.text = "あと" + minStr + ":" + sStr;
            ShuffleOk = false;

        }
    }


    /// <summary>
    /// Saves a new random stage set, then rebuilds the rows for the current category through
    /// SetUpList.
    /// </summary>
    void ShuffleRandomStage(bool first)
    {
        _stageDataSaveLoad.ShuffleRandomStage(first);
       SetUpList(_selectStageType);
       
    }

   
}
