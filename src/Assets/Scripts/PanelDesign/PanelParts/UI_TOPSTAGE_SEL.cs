/*
 * Shows the top quest menu, from which the player picks a quest category. It also has a guide
 * character with random tips, help dialogs and a paid reset of every stage level. Each category
 * button opens the stage list panel, marks it to return here on close, sets its category with
 * SetUpList and then closes this menu. UpdateOpenData runs on each opening and after a full reset,
 * and sets which buttons work and which "new" marks show. It goes by saved progress first, then
 * lets tutorial progress override it.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_TOPSTAGE_SEL : UIBase {

    public static UI_TOPSTAGE_SEL main;


	[SerializeField]
	private UIButton CloseButton;

	[SerializeField]
	private UIButton NormalButton; 

	[SerializeField]
	private UIButton BossButton; 

	[SerializeField]
	private UIButton SpecialButton; 

	[SerializeField]
	private UIButton RevengeButton; 


	[SerializeField]
	private UIButton AllResetButton; 

	[SerializeField]
	private List<UIButton> HelpButtons; 


	[SerializeField]
	private UILabel AllStageLevelLabel; 

    [SerializeField]
    private List<GameObject> ActionMarks;

	StageDataSaveLoad _stageDataSaveLoad; 

    private CommentaryWindow commentaryWindow;

    /// <summary>
    /// Invoked when the menu is closed with the close button rather than by choosing a category.
    /// </summary>
    public System.Action OnNotSelectQuest;

	public override void OnStart(UIManager manager)
	{
        base.OnStart(manager);

        _stageDataSaveLoad = GameManager.getInstance().stageDataSaveLoad;
       
        commentaryWindow = manager.CreateCommentaryWindow(this.gameObject);
        commentaryWindow.SettingCommentary("クエストセレクト", "あ、どうもどうも。自分はクエスト案内人です。？ボタンを押すとクエストの詳細を説明しますよ！");

        commentaryWindow.SettingCharaAnime("Home_Quest");

        // Parallel to randomTitle, so one random index picks a matching title and text; both
        // arrays must keep the same length.
        var randomText = new string[]{
            "クエストをクリアすることでお金がもらえたり「どうぐ」がもらえたりしますよ！",
            "クエストのLvが上がって難しくなったら「リセット」するのがいいですね。オーブ10個で全てのクエストのLvをリセットできます",
            "クエストの「リセット」は１日5回無料できるよ。",
            "過去に倒したボスと戦う「" + StageDataBase.StageLankText[2] + "」は難易度が高いから勝てなくなったらすぐLvリセットするのがオススメですよ",
            "魔物は倒されれば倒されるほど強くなる。そういう点ではゆうしゃに似てますね",
            "どうやってLvをリセットしてるかですか？魔物弱体化の魔法をかけることでリセットしてるんですよ。最近開発された魔法ですが、誰が開発したかわかりません",
            "魔物のせいで外は危険になりましたが、不思議なことに街に攻め込んで来ることはありませんね",
            "魔物が出たおかげで各地からゆうしゃ志願者や魔物の素材目当ての人がやってきて景気は良くなりましたね"
        };

        var randomTitle = new string[]{
            "クエストの報酬",
            "クエストLvリセット",
            "クエストLv無料リセット",
            "リベンジクエストについて",
            "クリアすると難しくなる",
            "クエストLvリセットについて",
            "魔物の習性",
            "世間話"
        };

       
        commentaryWindow.OnTouchEvent += () =>
        {
            // Unity's integer Random.Range excludes its upper bound, so the index always falls
            // inside both arrays.
            int messageNum = Random.Range(0, randomText.Length);
            commentaryWindow.SettingCommentary(randomTitle[messageNum], randomText[messageNum]);
        };

        commentaryWindow.OnTimeEvent += () =>
        {
            int messageNum = Random.Range(0, randomText.Length);
            commentaryWindow.SettingCommentary(randomTitle[messageNum], randomText[messageNum]);
        };
   
        main = this; 
        type = UIEnum.UI_TYPE.UI_TOP_STAGE_SEL; 


		for (int i = 0; i < HelpButtons.Count; i++) {
			UIButton helpButton = HelpButtons[i]; 
			// The index is stored in the button name, and the click handler reads it back to
			// choose the help text.
			helpButton.name = string.Empty + i; 
			helpButton.onClick.Clear (); 
			helpButton.onClick.Add (new EventDelegate (() => {

                SoundManager.main.Play(SoundManager.SOUND_TYPE.select, false, 1f, 0.8f);

				string helpmsg = string.Empty; 
				string title = string.Empty;
                DialogBase.SCREEN_SIZE screenSize = DialogBase.SCREEN_SIZE.S; 

				// Cases 0 to 4 cover normal, boss, random, revenge and all-reset help; any other
				// index shows an empty dialog.
				switch(int.Parse(helpButton.name))
				{
					case 0:

                    helpmsg = "クリアすると他のクエストが\n解禁されるクエストです。\n「どうぐ」を手に入れやすいのが特徴でして、\nどうぐを集めれば持ってるだけで\nちょっとずつ強くなれますよ。\n\nおなじ「どうぐ」を手に入れても効果は薄いので\nいろんなクエストを\nプレイしたほうがいいですね！";

					title = "ノーマルクエストについて";
                    screenSize = DialogBase.SCREEN_SIZE.M;
						break;

					case 1:
                    helpmsg = "巨大ボスと戦えます。\n一回戦うとクエストは消えます。\n最終目的は魔王の打倒です！\n鍛えてから挑みましょう";

					title = "ボスクエストについて";
                    screenSize = DialogBase.SCREEN_SIZE.S;
						break;

					case 2:
                    helpmsg = "お金、経験値、スキルなどが大量に\nもらえるクエストです。\n3回クリアすると一定時間選べなくなります。\n\n30分に一回クエストをシャッフルして\nほかのランダムなクエストに挑戦できます。\n修行をするならここが最適ですね！"; 

					title = "育成クエストについて";
                    screenSize = DialogBase.SCREEN_SIZE.M;
						break; 

					case 3:
                    helpmsg = "倒したボスと再戦できるクエスト。\nボスは時々激レアな「どうぐ」を落としますよ！\n\nリベンジクエストは他のクエストを\nクリアすることで発生しますよ。"; 


					title = "リベンジクエストについて";
                    screenSize = DialogBase.SCREEN_SIZE.S;
                    break;

                case 4:
                        helpmsg = "全クエストLvをリセットします。\nなかなか勝てなくなってきたり、\n新しいパーティメンバーで冒険するときとか\nに行うのがいいかも知れませんね。\nつまり強くてニューゲームっぽい感じです！";

                        title = "クエストLvリセットについて";
                        screenSize = DialogBase.SCREEN_SIZE.S;
                    break;
				}

				

				DialogBase dialog = DialogManager.GetInstance ().createDialog (this.gameObject, title, 
					                   helpmsg, DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE.S); 

                // The dialog is always created small, then resized to the size chosen for that
                // help text.
                dialog.SetScreenSize(screenSize);
			})); 

		}


		CloseButton.onClick.Clear (); 

		CloseButton.onClick.Add (new EventDelegate (() => {

            SoundManager.main.Play(SoundManager.SOUND_TYPE.select, false, 1f, 0.8f);

            if (OnNotSelectQuest != null)
            {
                OnNotSelectQuest();
            }

			this.Close ();
		})); 

		NormalButton.onClick.Clear (); 

		NormalButton.onClick.Add (new EventDelegate(()=>{

			// The stage list must be opened before SetUpList is called on it, since its static
			// main is set only once it has started.
			OpenStageSelectUI(); 

			UI_STAGESEL.main.SetUpList(UI_STAGESEL.STAGE_SELECT_TYPE.NORMAL); 

            this.Close();
		})); 

		BossButton.onClick.Clear (); 

		BossButton.onClick.Add (new EventDelegate(()=>{
			
			OpenStageSelectUI(); 
			
			UI_STAGESEL.main.SetUpList(UI_STAGESEL.STAGE_SELECT_TYPE.BOSS); 

            this.Close();
		})); 

		SpecialButton.onClick.Clear (); 

		SpecialButton.onClick.Add (new EventDelegate(()=>{
			OpenStageSelectUI();
			
			UI_STAGESEL.main.SetUpList(UI_STAGESEL.STAGE_SELECT_TYPE.RANDOM); 

            this.Close();
		})); 

		RevengeButton.onClick.Clear (); 
		RevengeButton.onClick.Add (new EventDelegate(()=>{

			OpenStageSelectUI();

			UI_STAGESEL.main.SetUpList(UI_STAGESEL.STAGE_SELECT_TYPE.RAID); 

            this.Close();
		})); 

		AllResetButton.onClick.Clear (); 
		AllResetButton.onClick.Add (new EventDelegate(()=>{


            var dialog = DialogManager.GetInstance().createDialog(this.gameObject, "全クエストLvリセット",
                "全てのクエストのLvをリセットしますか？\n費用はオーブ" + 50 + "個ですよ！",
                DialogBase.DIALOG_TYPE.YES_NO, DialogBase.SCREEN_SIZE.S);

			// Crystals are checked only when YES is pressed; with 50 or more, 50 are taken, every
			// stage level is reset, the save is written and this menu is refreshed.
			dialog.OnYes = () => {

				SaveLoadMaterial matdata = SaveLoad.MaterialData; 

				if (matdata.GetCristal () >= 50L) {
					matdata.AddCristal(-50L); 
					_stageDataSaveLoad.AllStageLevelReset (); 

					SaveLoad.SaveAll (); 


                    DialogManager.GetInstance().createDialog(this.gameObject, "クエストLv全部リセット",
                        "クエストLvを全部リセットしました！\nこれで快適にクエストをこなせますね！",
                        DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE.S);


					UpdateOpenData (); 

				} else {

					// With too few crystals nothing is taken, and the shared shortage dialog is
					// shown instead.
					DialogManager.GetInstance().CreateCrystalOkNoDialog(); 

				}
			}; 
		})); 
	}

	void OpenStageSelectUI()
	{
       UI_STAGESEL stageSel = UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_STAGE_SEL) as UI_STAGESEL;

       // Makes closing the stage list reopen this menu.
       stageSel.IsCloseOpenTopStageSelect = true;

	}

	public override void OpenMove ()
	{
		base.OpenMove ();

		UpdateOpenData (); 
	}

	void UpdateOpenData()
	{
        // These three are turned back on first, because a tutorial stage may have disabled them on
        // an earlier opening.
        ButtonEnabledChange(NormalButton, true);
        ButtonEnabledChange(BossButton, true);
        ButtonEnabledChange(SpecialButton, true);

        // Marks 0 to 3 belong to the normal, boss, random and revenge categories, in that order.
        if (GameManager.getInstance().stageDataSaveLoad.IsExistenceNewStage(StageDataBase.STAGE_RANK.NORMAL))
        {
            ActionMarks[0].gameObject.SetActive(true);
        }else
        {
            ActionMarks[0].gameObject.SetActive(false);
        }

        // ボスステージ
        if (StageDataBaseManager.getInstance().GetBossStageIdList().Count >= 1)
        {
            ActionMarks[1].gameObject.SetActive(true);
        }else
        {
            ActionMarks[1].gameObject.SetActive(false);
        }

        if (SaveLoad.IsOK_ResetSpecialShuffle())
        {
            ActionMarks[2].gameObject.SetActive(true);
        }else
        {
            ActionMarks[2].gameObject.SetActive(false);
        }

		 // Revenge is usable only while at least one raid stage is saved.
		 if (SaveLoad.getRaidStageList ().Count >= 1) 
		{
            ButtonEnabledChange(RevengeButton, true);
            ActionMarks[3].gameObject.SetActive(true);
		} else {
            ButtonEnabledChange(RevengeButton, false);
            ActionMarks[3].gameObject.SetActive(false);
		}

		int num = _stageDataSaveLoad.GetAllStageLevelNum (); 

		// The full reset is offered only while the stage levels add up to 1 or more.
		if (num >= 1) {
			AllStageLevelLabel.text = "[000000]全クエスト合計Lv[ff0000]" + num; 
            ButtonEnabledChange(AllResetButton, true);

		} else {
			AllStageLevelLabel.text =string.Empty; 
            ButtonEnabledChange(AllResetButton, false);

		}

		// During tutorial stage 7 or below, only the normal quests work; at 8 or 9, only the boss
		// quests; above 9, the settings made earlier stand.
		if (SaveLoad.GetTutorialHelp () <= 7) {

            ButtonEnabledChange(NormalButton, true);
            ButtonEnabledChange(BossButton, false);
            ButtonEnabledChange(SpecialButton, false);
            ButtonEnabledChange(RevengeButton, false);
            ButtonEnabledChange(AllResetButton, false);

        }else if( SaveLoad.GetTutorialHelp () <= 9){
           
            ButtonEnabledChange(NormalButton, false);
            ButtonEnabledChange(BossButton, true);
            ButtonEnabledChange(SpecialButton, false);
            ButtonEnabledChange(RevengeButton, false);
            ButtonEnabledChange(AllResetButton, false); 

        }
	}

    /// <summary>
    /// Turns the button's input off and greys its sprite to half brightness, or restores full input
    /// and white.
    /// </summary>
    void ButtonEnabledChange(UIButton button, bool flag)
    {
        if (flag)
        {
            button.enabled = true;
            button.GetComponent<UISprite>().color = new Color(1, 1, 1);
        }else
        {
            button.enabled = false;
            button.GetComponent<UISprite>().color = new Color(0.5f, 0.5f, 0.5f);
        }
    }


}
