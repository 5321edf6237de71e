/*
 * Plays the town through GameRun. GameRun feeds touch, tap and wait commands and records loaded
 * scenes, and Engine.Exceptions catches errors. Screen text is checked by substring against the
 * lines of Commands.Show. SaveLoad state carries between runs through the prefs file named in
 * YUDORA_PREFS.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class TownTests
{
	static GameRun InTown()
	{
		return GameRun.InTown();
	}

	/// <summary>
	/// Matches on a substring, so a label check also passes when other text follows on the same
	/// line.
	/// </summary>
	static bool Shows(string text)
	{
		return Commands.Show().Any(l => l.Contains(text));
	}

	static UISlider Slider(string name)
	{
		// First throws if no object has this name, which fails the test rather than returning
		// null.
		return Engine.Objects().First(g => g.name == name).GetComponent<UISlider>();
	}

	static CharaBase[] Party()
	{
		return PlayerManager.GetInstance().getPlayers();
	}

	[Fact]
	public void OpeningStepsThroughTheStoryThenTheTownAndStartingAgainGoesStraightToTown()
	{
		GameRun run = new GameRun();
		run.Do("touch 1 1", "wait 2");
		Assert.Equal(new[] { "opening" }, run.Loaded);
		Assert.True(Shows("titleText: ストーリー"));
		Assert.True(Shows("commentaryText: [000000]むかしむかし"));
		Assert.False(Shows("CloseButton [button]"));
		// Taps Next until the Close button shows. The bound of 30 taps stops the loop if it never
		// appears.
		for (int i = 0; i < 30 && !Shows("CloseButton [button]"); i++) run.Do("tap NextButton");
		Assert.True(Shows("はじまりはじまり！"));
		Assert.False(Shows("NextButton [button]"));

		run.Do("tap CloseButton", "wait 1");
		Assert.Equal(new[] { "opening", "game" }, run.Loaded);
		Assert.Equal((int)SaveStoryTool.STORY_PROGRESS.OPENING_END, SaveLoad.GetStoryProgress());
		Assert.True(Shows("UnderUI/0/Label: クエスト"));

		// Restarts on the same save file, so the stored OPENING_END progress skips the opening.
		GameRun again = new GameRun(System.Environment.GetEnvironmentVariable("YUDORA_PREFS"));
		again.Do("touch 1 1", "wait 2");
		Assert.Equal(new[] { "game" }, again.Loaded);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void SkipEndsTheStoryAtOnce()
	{
		GameRun run = new GameRun();
		run.Do("touch 1 1", "wait 2", "tap SkipButton", "wait 1");
		Assert.Equal(new[] { "opening", "game" }, run.Loaded);
		Assert.Equal(GameManager.GAME_SCENE.STAGE_SELECT, GameManager.getInstance().getScene());
		Assert.True(GameManager.getInstance().isGameStop());
		Assert.Equal("home", SoundBgm.main.audios[0].clip.name);
		Assert.Equal(8, UIManager.getInstance().GetHomeManager().HomeDropMasterData.GetPrivateHomeDrop().Count);
	}

	/// <summary>
	/// Each row gives the UnderUI button index, the window it should open, the route point the
	/// party walks to and the button that closes the window.
	/// </summary>
	[Theory]
	[InlineData(0, UIEnum.UI_TYPE.UI_TOP_STAGE_SEL, "PointQuest", "CloseButton")]
	[InlineData(1, UIEnum.UI_TYPE.UI_YADO, "PointCamp", "CloseButton")]
	[InlineData(2, UIEnum.UI_TYPE.UI_TOP_GACHA_SEL, "PointTutorial", "CloseButton")]
	[InlineData(3, UIEnum.UI_TYPE.UI_TOP_SHOP_SEL, "PointShop", "CloseButton")]
	public void TownButtonWalksThePartyToItsBuildingOpensItsWindowAndClosingBringsThemOut(int button, UIEnum.UI_TYPE window, string point, string close)
	{
		GameRun run = InTown();
		string[] names = { "クエスト", "編成/強化", "ガチャ", "ショップ", "ランキング" };
		for (int i = 0; i < names.Length; i++) Assert.True(Shows("UnderUI/" + i + "/Label: " + names[i]));
		// The gacha badge shows exactly when free pulls are left.
		Assert.Equal(SaveLoad.GachaData.GetFreeGachaNum() > 0, Shows("UnderUI/2/Badge: !"));

		// After 0.1 s the window is not open yet and the party is still visible while walking.
		// After 2 s the window is open, and the party is hidden and standing on the building's
		// point.
		run.Do("tap UnderUI/" + button, "wait 0.1");
		Assert.False(UIManager.getInstance().is_UI_Open(window));
		Assert.True(Party().All(c => c.GetDisplay()));
		run.Do("wait 2");
		Assert.True(UIManager.getInstance().is_UI_Open(window));
		Assert.True(Party().All(c => !c.GetDisplay()));
		Vector3 building = RouteManager.GetInstance().GetRouteObj(point).transform.localPosition;
		Assert.True(Party().All(c => c.transform.localPosition == building));

		// The path uses the enum name plus "(Clone)", the name Unity gives an instantiated prefab.
		run.Do("tap " + window + "(Clone)/" + close);
		Assert.False(UIManager.getInstance().is_UI_Open(window));
		Assert.True(Party().All(c => c.GetDisplay()));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheTownShownAgainFollowsTheTutorialAndTheNewBattlePoint()
	{
		// In this town the quest button is refused at first. Gold is added so that the skill
		// level-up in the tap sequence can be paid for.
		GameRun run = GameRun.InTown(1);
		SaveLoad.MaterialData.addGold(1000);
		Assert.Contains("refused: UnderUI/0 is disabled", run.Do("tap UnderUI/0"));
		string before = Commands.Show().First(l => l.Contains("BattlePointLabel"));
		run.Do("tap UnderUI/1", "wait 2", "tap PowerUpButton", "tap SkillLevelUp", "tap OkButton", "tap UI_CHARA(Clone)/CloseButton", "tap UI_YADO(Clone)/CloseButton");
		// After the level-up the quest button is enabled and the label shows the new battle point.
		// The old label line must be gone, so the point has changed.
		Assert.True(Shows("UnderUI/0 [button]") && Shows("BattlePointLabel: 戦闘力 " + SaveLoad.CalculationBattlePoint()));
		Assert.DoesNotContain(before, Commands.Show());
	}

	[Fact]
	public void WayGoesBackToTheForkThenOutToTheTarget()
	{
		InTown();
		RouteManager route = RouteManager.GetInstance();
		string Way(string to, string from)
		{
			return string.Join(",", route.SetUpWayAndReturn(route.GetRouteObj(to), route.GetRouteObj(from)).Select(g => g.name));
		}
		// From Quest the way goes back to the fork at PointFirst and then out by WayShop. From
		// Rank it joins WayShop directly, and a walk to the same point is just that point.
		Assert.Equal("PointQuest,PointFirst,WayShop,PointShop", Way("PointShop", "PointQuest"));
		Assert.Equal("PointRank,WayShop,PointShop", Way("PointShop", "PointRank"));
		Assert.Equal("PointTitle,PointFirst", Way("PointFirst", "PointTitle"));
		Assert.Equal("PointCamp", Way("PointCamp", "PointCamp"));
	}

	[Fact]
	public void TouchNearABuildingWalksThereButNotWhileAWindowIsOpen()
	{
		GameRun run = InTown();
		// A touch far from any building opens nothing, while a touch near the shop walks there and
		// opens it.
		run.Do("touch 320 900", "wait 2");
		Assert.False(UIManager.getInstance().is_UI_OpenToOutside(UIEnum.UI_TYPE.UI_HOME));
		run.Do("touch 560 320", "wait 2");
		Assert.True(UIManager.getInstance().is_UI_Open(UIEnum.UI_TYPE.UI_TOP_SHOP_SEL));

		// While the shop window is open, touches do not walk anywhere.
		run.Do("touch 560 600", "wait 2");
		Assert.False(UIManager.getInstance().is_UI_Open(UIEnum.UI_TYPE.UI_RANK));
		run.Do("tap UI_TOP_SHOP_SEL(Clone)/CloseButton", "touch 320 700", "wait 2");
		Assert.False(UIManager.getInstance().is_UI_Open(UIEnum.UI_TYPE.UI_TOP_GACHA_SEL));
		run.Do("touch 100 660", "wait 2");
		Assert.True(UIManager.getInstance().is_UI_Open(UIEnum.UI_TYPE.UI_TOP_STAGE_SEL));
	}

	[Fact]
	public void SettingsChangeTheSaveAndVolumeAndDeleteDataAsksThreeTimes()
	{
		GameRun run = InTown();
		SaveLoad.MySystemData.SetTutorialSlime(1);
		SaveLoad.MySystemData.SetNotificationShuffle(0);
		int gacha = SaveLoad.MySystemData.GetNotificationGacha();
		run.Do("tap SettingButton");
		Assert.True(Shows("TutorialSlimeButton/Check: ON"));
		Assert.False(Shows("NotificationShuffleButton/Check: ON"));
		run.Do("tap NotificationGachaButton", "tap NotificationShuffleButton", "tap TutorialSlimeButton");
		Assert.Equal(1 - gacha, SaveLoad.MySystemData.GetNotificationGacha());
		Assert.Equal(gacha == 0, Shows("NotificationGachaButton/Check: ON"));
		Assert.Equal(1, SaveLoad.MySystemData.GetNotificationShuffle());
		Assert.Equal(0, SaveLoad.MySystemData.GetTutorialSlime());
		Assert.True(Shows("NotificationShuffleButton/Check: ON") && !Shows("TutorialSlimeButton/Check: ON"));

		// Moving a slider saves its value as a percent. Worked: 0.5 gives 50, and the BGM source
		// volume becomes 0.8 times 0.5.
		Slider("BGMSlider").value = 0.5f;
		Slider("SESlider").value = 0.25f;
		Assert.Equal(50, SaveLoad.MySystemData.getbgm());
		Assert.Equal(25, SaveLoad.MySystemData.getse());
		Assert.True(Shows("BGMParLabel: 50%") && Shows("SEParLabel: 25%"));
		Assert.Equal(0.8f * 0.5f, SoundBgm.main.audios[0].volume, 3);

		run.Do("tap CreditButton");
		Assert.True(Shows("msgTitleLabel: このゲームを作った人"));
		// After two Yes taps no scene beyond the first two has loaded. The third Yes and the Ok
		// reload the game with story progress back at 0 and the story window open.
		run.Do("tap OkButton", "tap DataDeleteButton", "tap YesButton", "tap YesButton");
		Assert.Empty(run.Loaded.Skip(2));
		run.Do("tap YesButton", "tap OkButton", "wait 1");
		Assert.Equal("game", run.Loaded.Last());
		Assert.Equal(0, SaveLoad.GetStoryProgress());
		Assert.True(Shows("UI_STORY(Clone)/NextButton [button]"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void HelpListOpensFromSettingsAndClosesBackToThem()
	{
		GameRun run = InTown();
		// Help replaces the settings window and lists 34 labelled entries. Closing help brings
		// settings back.
		run.Do("tap SettingButton", "tap HelpButton", "wait 0.1");
		Assert.False(UIManager.getInstance().is_UI_Open(UIEnum.UI_TYPE.UI_SETTING));
		Assert.Equal(34, Commands.Show().Count(l => l.StartsWith("UIManager/UI_HELP(Clone)/helpScrollView/") && l.Contains("/Label: ")));
		run.Do("tap helpScrollView/1", "wait 3");
		Assert.True(Shows("commentaryText: [000000]敵をタップするとその敵を攻撃するよ"));
		run.Do("tap UI_HELP(Clone)/CloseButton");
		Assert.True(UIManager.getInstance().is_UI_Open(UIEnum.UI_TYPE.UI_SETTING));
		Assert.False(UIManager.getInstance().is_UI_Open(UIEnum.UI_TYPE.UI_HELP));
	}

	[Fact]
	public void HelpSlimeTalksInTownOnlyWhenOnAndNoWindowIsOpen()
	{
		GameRun run = InTown();
		SaveLoad.MySystemData.SetTutorialSlime(1);
		// UpdateHelp is called after changing the flag so that the home screen picks it up. The
		// slime hides while settings are open and returns after Back, but only while the flag is
		// 1.
		UI_HOME.main.UpdateHelp();
		GameObject slime = UI_HOME.main.HelpCommentManagerBaseHome.transform.Find("HelpComment").gameObject;
		run.Do("wait 3");
		Assert.True(slime.activeSelf);
		Assert.True(Shows("HelpComment/commentaryText: [000000][ffffff]"));
		run.Do("tap SettingButton");
		Assert.False(slime.activeSelf);
		run.Do("tap BackButton");
		Assert.True(slime.activeSelf);

		SaveLoad.MySystemData.SetTutorialSlime(0);
		UI_HOME.main.UpdateHelp();
		Assert.False(slime.activeSelf);
		run.Do("tap SettingButton", "tap BackButton");
		Assert.False(slime.activeSelf);
	}

	[Fact]
	public void DialogsShowTitleAndMessageWithTheirButtonsAndTheNameDialogSetsTheName()
	{
		InTown();
		DialogManager dialogs = DialogManager.GetInstance();
		Assert.False(dialogs.IsOpenDialog());
		dialogs.createDialog(null, "たいとる", "めっせーじ", DialogBase.DIALOG_TYPE.YES_NO);
		// The dialog counts as open only after an engine step.
		Engine.Step();
		Assert.True(dialogs.IsOpenDialog());
		Assert.True(Shows("msgTitleLabel: たいとる") && Shows("msgLabel: [000000]めっせーじ"));
		Assert.True(Shows("YesButton [button]") && !Shows("OkButton [button]"));
		Commands.Tap("NoButton");
		Assert.False(dialogs.IsOpenDialog());

		// 3つボタンで処理を入れていないボタンも閉じる
		dialogs.createDialog(null, "たいとる", "めっせーじ", DialogBase.DIALOG_TYPE.THREE).OnOneButton = () => { };
		Engine.Step();
		Commands.Tap("TwoButton");
		Assert.False(dialogs.IsOpenDialog());

		NameDialog name = dialogs.CreateNameDialog();
		Engine.Step();
		// The typed name is saved when Yes is tapped, and the OnYes callback also runs.
		name.GetComponentsInChildren<UIInput>()[0].value = "ゆうた";
		bool yes = false;
		name.OnYes = () => yes = true;
		Commands.Tap("YesButton");
		Assert.True(yes);
		Assert.Equal("ゆうた", SaveLoad.MySystemData.name);
	}
}
