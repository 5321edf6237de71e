/*
 * Settings screen that edits the system values kept in SaveLoad. OnStart wires every control:
 * three buttons flip 0/1 flags, two sliders store BGM and SE volume as whole percentages, help
 * opens another UI, credits shows a dialog, and data delete chains three yes/no confirmations
 * before resetting the save data and reloading the "game" scene. OpenMove and each toggle call
 * UpdateSetting, which pushes the stored values back into the checkmarks, sliders and labels.
 * Close saves everything so the changes persist.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
//===============================================================
/// <summary>
/// 設定要のUI
/// </summary>
//===============================================================
public class UI_SETTING : UIBase
{
    [SerializeField]
    private UIButton NotificationGachaButton;
	[SerializeField]
	private UIButton NotificationShuffleButton;
	[SerializeField]
	private GameObject TutorialSlimeObject;
	[SerializeField]
	private UIButton TutorialSlimeButton;
    [SerializeField]
    private UISlider BGMSlider;
    [SerializeField]
    private UISlider SESlider;
    [SerializeField]
    private UILabel BGMParLabel;
    [SerializeField]
    private UILabel SEParLabel;
    [SerializeField]
    private UIButton HelpButton;
    [SerializeField]
    private UIButton CreditButton;
	[SerializeField]
	private UIButton DataDeleteButton;

	/// <summary>
	/// Checkmarks in order: gacha notification, shuffle notification, tutorial slime; UpdateSetting
	/// reads indexes 0 to 2.
	/// </summary>
	[SerializeField]
	private GameObject[] CheckBoxList = new GameObject[3];

    //===============================================================
    /// <summary>
    /// 開始時に一回だけ初期化したい時に使う
    /// </summary>
    /// <param name="manager"></param>
    //===============================================================
	public override void OnStart(UIManager manager)
	{
		base.OnStart(manager);
		type = UIEnum.UI_TYPE.UI_SETTING;

        NotificationGachaButton.onClick.Clear();
		NotificationGachaButton.onClick.Add(new EventDelegate(() =>
		{
			SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
			// A stored 1 becomes 0 and any other value becomes 1, then the checkmarks are redrawn.
			SaveLoad.MySystemData.SetNotificationGacha(SaveLoad.MySystemData.GetNotificationGacha() == 1 ? 0 : 1);
			UpdateSetting();
		}));

		NotificationShuffleButton.onClick.Clear();
		NotificationShuffleButton.onClick.Add(new EventDelegate(() =>
		{
			SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
			SaveLoad.MySystemData.SetNotificationShuffle(
				SaveLoad.MySystemData.GetNotificationShuffle() == 1 ? 0 : 1);
			UpdateSetting();
		}));

		TutorialSlimeButton.onClick.Clear();
		TutorialSlimeButton.onClick.Add(new EventDelegate(() =>
		{
			SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
			SaveLoad.MySystemData.SetTutorialSlime(SaveLoad.MySystemData.GetTutorialSlime() == 1 ? 0 : 1);
			UpdateSetting();

			// The home screen's help display also depends on this flag, so it is refreshed right
			// away.
			UI_HOME.main.UpdateHelp();
		}));

		BGMSlider.onChange.Clear();
		BGMSlider.onChange.Add(new EventDelegate(() =>
		{
            // The 0..1 slider value becomes a truncated percentage; for example 0.756 is stored as
            // 75.
            float valBuff = BGMSlider.value * 100;
            SaveLoad.MySystemData.SetBGM((int)(valBuff));
            UpdateSoundParLabel();
            // Only BGM pushes the new volume to the playing music; the SE handler just stores the
            // value and updates its label.
            SoundBgm.main.UpdateVoluem();
		}));
		SESlider.onChange.Clear();
		SESlider.onChange.Add(new EventDelegate(() =>
		{
            float valBuff = SESlider.value * 100;
            SaveLoad.MySystemData.SetSE((int)(valBuff));
            UpdateSoundParLabel();
		}));
        HelpButton.onClick.Clear();
        HelpButton.onClick.Add(new EventDelegate(() =>
        {
			SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
            UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_HELP);
            // Help is opened before this screen closes, and Close also saves the settings.
            Close();
        }));
        CreditButton.onClick.Clear();
        CreditButton.onClick.Add(new EventDelegate(() =>
        {
			SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
            // Uses a large OK dialog; [ff0000] and [-] are colour tags that turn the section
            // headings red.
            DialogManager.GetInstance().createDialog(null, "このゲームを作った人", "[ff0000]制作[-]\nほしぞらスタジオ\n[ff0000]プログラム・企画他[-]\n山田太郎\n[ff0000]プロデューサー[-]\n佐藤花子\n[ff0000]グラフィック[-]\n田中一郎 鈴木次郎\n[ff0000]使用音楽[-]\nパンサウンド様\n[ff0000]スペシャルサンクス[-]\nKENJI ITO MIKA KATO", DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE.L);
        }));
		DataDeleteButton.onClick.Clear();
		DataDeleteButton.onClick.Add(new EventDelegate(() =>
		{
			SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
			var dialog1 = DialogManager.GetInstance().createDialog(gameObject, "セーブデータ削除", "セーブデータを消すよ\n今までのすべてが水の泡だ！\nセーブデータを消す？", DialogBase.DIALOG_TYPE.YES_NO);
			// Each Yes opens the next confirmation, so three answers are needed; any No ends the
			// chain with nothing deleted.
			dialog1.OnYes = () =>
			{
				var dialog2 = DialogManager.GetInstance().createDialog(gameObject, "本気か？", "間違って押してないよな？\n後悔してもしらないぜ？\n復旧は不可能だぞ！", DialogBase.DIALOG_TYPE.YES_NO);
				dialog2.OnYes = () =>
				{
					var dialog3 = DialogManager.GetInstance().createDialog(gameObject, "最後だ", "じゃあ消すぜ！\n考えは変わってないな？", DialogBase.DIALOG_TYPE.YES_NO);
					dialog3.OnYes = () =>
					{
						var dialog = DialogManager.GetInstance().createDialog(gameObject, "セーブデータ削除完了！", "このボタンを押した瞬間データ削除は完了だぜ！");
						// Deletion runs only when the last dialog closes: data is reinitialised,
						// saved so the reset persists, and then the scene is reloaded.
						dialog.OnClose = () =>
						{
							SaveLoad._InitializeSaveData();

							SaveLoad.SaveAll();
							SceneManager.LoadScene("game");
						};
					};
				};
			};
		}));
	}

	public override void OpenMove()
	{
        base.OpenMove();
		// Controls are refreshed from saved data every time the screen opens.
		UpdateSetting();
	}
	//===============================================================
	/// <summary>
	/// MoveCloseオーバーライド
	/// </summary>
	//===============================================================
	public override void Close()
    {
        // Saves before closing so the changes made through the controls are kept.
        SaveLoad.SaveAll();
        base.Close();
	}

    //===============================================================
    /// <summary>
    /// 設定状態をSaveLoadMachineから受け取り、UIに反映
    /// </summary>
    //===============================================================
    private void UpdateSetting()
	{
		CheckBoxList[0].gameObject.SetActive(SaveLoad.MySystemData.GetNotificationGacha() == 1 ? true : false);
		CheckBoxList[1].gameObject.SetActive(SaveLoad.MySystemData.GetNotificationShuffle() == 1 ? true : false);
		CheckBoxList[2].gameObject.SetActive(SaveLoad.MySystemData.GetTutorialSlime() == 1 ? true : false);
        // Stored percentages are turned back into slider positions, for example 75 becomes 0.75.
        BGMSlider.value = SaveLoad.MySystemData.getbgm() / 100f;
        SESlider.value = SaveLoad.MySystemData.getse() / 100f;
        UpdateSoundParLabel();

        int HelpPhaseBuff = SaveLoad.GetTutorialHelp();
        // The tutorial-slime option appears only after the tutorial help phase reaches 11.
        if(HelpPhaseBuff >= 11)
        {
            TutorialSlimeObject.gameObject.SetActive(true);
        }
        else
        {
            TutorialSlimeObject.gameObject.SetActive(false);
        }
	}

    private void UpdateSoundParLabel()
    {
        // Labels read the sliders rather than the saved data, so they follow the slider directly;
        // 0.75 shows as "75%".
        BGMParLabel.text = (int)(BGMSlider.value * 100) + "%";
        SEParLabel.text = (int)(SESlider.value * 100) + "%";
    }

}
