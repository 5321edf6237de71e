/*
 * Runs the town screen: OnStart wires the settings button and prepares the help guide, and the
 * first Move refreshes the help, the lower buttons and the battle-power label once.
 * ActionMapRoutePoint opens the screen for the building the party reaches, and ChangeBatteMode
 * hides the town buttons while a battle runs.
 */
using UnityEngine;

//===============================================================
/// <summary>
/// 街 (ホーム) の画面。下のボタン・設定ボタン・戦闘力・ヘルプのスライム
/// </summary>
//===============================================================
public class UI_HOME : UIBase
{
	//街の道に着いたときの行動 (RouteObj.displayType)
	public enum ACTION_KIND_MAPROUTE
	{
		/// <summary>
		/// None and ON_CHARA_DISPLAY_ONLY open no screen in ActionMapRoutePoint.
		/// </summary>
		None,
		ON_CHARA_DISPLAY_ONLY,
		QUEST,
		CAMP,
		GACHA,
		SHOP,
		RANK,
	}

	public static UI_HOME main;
	public HelpCommentManager HelpCommentManagerBaseHome;

	[SerializeField]
	UI_HOME_UnderUI underUI;

	[SerializeField]
	UIButton SettingButton;

	[SerializeField]
	UILabel BattlePointLabel;

	bool _firstUpdate;

	public override void OnStart(UIManager manager)
	{
		base.OnStart(manager);

		main = this;
		type = UIEnum.UI_TYPE.UI_HOME;

		HelpCommentManagerBaseHome.FirstSetting();

		SettingButton.onClick.Clear();
		SettingButton.onClick.Add(new EventDelegate(() =>
		{
			SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
			UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_SETTING);
		}));
	}

	public override void Move()
	{
		base.Move();

		//下のボタンが出来てから最初の表示をする
		if (!_firstUpdate)
		{
			// The flag is set before the update so that it runs only on the first Move.
			_firstUpdate = true;
			UpdateHelp();
		}
	}

	//パーティが建物に入ったらその建物の画面を開く
	public void ActionMapRoutePoint(ACTION_KIND_MAPROUTE kind)
	{
		switch (kind)
		{
			case ACTION_KIND_MAPROUTE.QUEST: UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_TOP_STAGE_SEL); break;
			case ACTION_KIND_MAPROUTE.CAMP: UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_YADO); break;
			case ACTION_KIND_MAPROUTE.GACHA: UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_TOP_GACHA_SEL); break;
			case ACTION_KIND_MAPROUTE.SHOP: UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_TOP_SHOP_SEL); break;
			case ACTION_KIND_MAPROUTE.RANK: UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_RANK); break;
		}
	}

	//バトル中は街のボタンをしまう
	public void ChangeBatteMode(bool flag)
	{
		// true hides the lower buttons and the settings button, and false shows them again.
		underUI.gameObject.SetActive(!flag);
		SettingButton.gameObject.SetActive(!flag);
	}

	public void SettingBattlePoint()
	{
		// Recomputed from the save on each call through SaveLoad.CalculationBattlePoint.
		BattlePointLabel.text = "戦闘力 " + SaveLoad.CalculationBattlePoint();
	}

	//ヘルプのスライム、下のボタンのお知らせと戦闘力を更新
	public void UpdateHelp()
	{
		HelpCommentManagerBaseHome.UpdateTutorial();
		underUI.UpdateUnderUI();
		SettingBattlePoint();
	}
}
