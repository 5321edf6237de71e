/*
 * Exercises the camp screen, the first party choice, skill level-ups, skill books and the item
 * collection by feeding tap, touch and wait lines to a GameRun and then reading back save data and
 * the displayed text lines. Shows scans every line from Commands.Show for a substring, and Open
 * asks UIManager whether a given window is open. Most tests start from a town save and enter the
 * camp through AtCamp. Several tests end by asserting that Engine.Exceptions is empty, so any
 * exception logged during the taps fails them.
 */
using System.Linq;
using System.Reflection;
using SmoothMoves;
using StandIn;
using Xunit;

public class CampTests
{
	static bool Shows(string text)
	{
		return Commands.Show().Any(l => l.Contains(text));
	}

	static bool Open(UIEnum.UI_TYPE type)
	{
		return UIManager.getInstance().is_UI_Open(type);
	}

	/// <summary>
	/// Starts in town with the tutorial finished, taps the bottom-bar button UnderUI/1 and waits
	/// two seconds so the camp window has finished opening before the caller taps inside it.
	/// </summary>
	static GameRun AtCamp()
	{
		GameRun run = GameRun.InTown();
		run.Do("tap UnderUI/1", "wait 2");
		return run;
	}

	[Fact]
	public void CampOpensItsWindowsAndHelpAndItsCharactersActWhileBadgesShowWhatIsWaiting()
	{
		GameRun run = GameRun.InTown();
		// Gold and one book of kind 0 are added before entering the camp, so the power-up and
		// skill-get badges show "!" while the item button shows no badge.
		SaveLoad.MaterialData.addGold(100);
		SaveLoad.MaterialData.AddSkillBock(0, 1);
		run.Do("tap UnderUI/1", "wait 2");
		Assert.True(Shows("PowerUpButton/Badge: !") && Shows("SkillGetButton/Badge: !") && !Shows("ItemButton/Badge"));

		run.Do("tap Help/2");
		Assert.True(Shows("msgTitleLabel: パーティ変更"));
		run.Do("tap OkButton", "tap CharaButtons/Chara2");
		// Picks the one BoneAnimation whose parent object is the instantiated CHARA_MAHOU, which
		// is the character tapped through CharaButtons/Chara2.
		BoneAnimation mahou = UIManager.getInstance().GetComponentsInChildren<BoneAnimation>().Single(b => b.transform.parent.name == "CHARA_MAHOU(Clone)");
		// Reads the private "playing" field through reflection, because the test only needs to
		// know that some animation is running and which one.
		string played = (string)typeof(BoneAnimation).GetField("playing", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(mahou);
		Assert.Contains(played, new[] { "wait", "victory", "victory_loop", "walk" });

		// windows[i] and buttons[i] must stay paired: each button has to open the window at the
		// same index, and that window's CloseButton has to bring back UI_YADO.
		UIEnum.UI_TYPE[] windows = { UIEnum.UI_TYPE.UI_CHARA, UIEnum.UI_TYPE.UI_SKILL_LEARNING, UIEnum.UI_TYPE.UI_PARTY_SELECT, UIEnum.UI_TYPE.UI_SPECIAL_ITEM };
		string[] buttons = { "PowerUpButton", "SkillGetButton", "PartyButton", "ItemButton" };
		for (int i = 0; i < windows.Length; i++)
		{
			run.Do("tap " + buttons[i]);
			Assert.True(Open(windows[i]) && !Open(UIEnum.UI_TYPE.UI_YADO));
			run.Do("tap " + windows[i] + "(Clone)/CloseButton");
			Assert.True(Open(UIEnum.UI_TYPE.UI_YADO) && !Open(windows[i]));
		}
		// Taking the one skill book away again and re-entering the camp shows that the skill-get
		// badge is recomputed, while the power-up badge stays because the 100 gold is still there.
		SaveLoad.MaterialData.AddSkillBock(0, -1);
		run.Do("tap CloseButton", "wait 2", "tap UnderUI/1", "wait 2");
		Assert.True(Shows("PowerUpButton/Badge: !") && !Shows("SkillGetButton/Badge"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void FirstPartyIsChosenAfterTheOpeningThenTheNameAndTheTownHasThatParty()
	{
		GameRun run = new GameRun();
		// A new save with no party: one touch leaves the title, and skipping the opening lands on
		// party selection, which at this point has neither a turn button nor a close button.
		run.Do("touch 1 1", "wait 2", "tap SkipButton", "wait 1");
		Assert.True(Open(UIEnum.UI_TYPE.UI_PARTY_SELECT));
		Assert.False(Shows("UI_PARTY_SELECT(Clone)/turnButton") || Shows("UI_PARTY_SELECT(Clone)/CloseButton"));
		run.Do("tap CharaButtons/4", "tap CharaButtons/1", "wait 2");
		Assert.True(Shows("titleText: まほうつかいについて"));
		// Output ends with a newline, so after Split the last element is empty and [^2] is the
		// reply to this tap, which must begin with "refused".
		Assert.StartsWith("refused", run.Do("tap okButton").Split('\n')[^2]);

		// After these taps the chosen order must be 6, 1, 4, which is the order later checked in
		// both the save data and the PlayerManager.
		run.Do("tap OriginalPartyIcon(Clone)/0", "tap CharaButtons/6", "tap CharaButtons/4", "tap okButton");
		Assert.True(Shows("msgTitleLabel: なまえ"));
		run.Do("tap YesButton", "wait 1");
		Assert.False(Open(UIEnum.UI_TYPE.UI_PARTY_SELECT));
		Assert.Equal(new[] { 6, 1, 4 }, SaveLoad.get_player_Id_List());
		Assert.Equal(new[] { 6, 1, 4 }, PlayerManager.GetInstance().getPlayers().Select(p => (int)p.charakind));
		Assert.Equal((int)SaveStoryTool.STORY_PROGRESS.SLIME_KING_END_CHECK, SaveLoad.GetStoryProgress());
		// In town only UnderUI/2 is enabled at this story step; buttons 0, 1 and 4 are listed with
		// "off".
		Assert.True(Shows("UnderUI/2 [button]") && Shows("UnderUI/0 [button, off]") && Shows("UnderUI/1 [button, off]") && Shows("UnderUI/4 [button, off]"));
		// The label has to match the value that SaveLoad computes, and that value has to be
		// positive for the new party.
		Assert.True(Shows("BattlePointLabel: 戦闘力 " + SaveLoad.CalculationBattlePoint()) && SaveLoad.CalculationBattlePoint() > 0);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void PartyChangeAtCampSavesWithoutTheNameAndGoesBackToCamp()
	{
		GameRun run = AtCamp();
		long before = SaveLoad.CalculationBattlePoint();
		// Changing the party from the camp saves it directly, with no name dialog, and shows the
		// camp again.
		run.Do("tap PartyButton", "tap CharaButtons/5", "tap CharaButtons/3", "tap CharaButtons/0", "tap okButton");
		Assert.True(Open(UIEnum.UI_TYPE.UI_YADO) && !Open(UIEnum.UI_TYPE.UI_PARTY_SELECT));
		Assert.False(Shows("msgTitleLabel: なまえ"));
		Assert.Equal(new[] { 5, 3, 0 }, SaveLoad.get_player_Id_List());
		// The new party 5, 3, 0 must give a different battle power from the starting party 0, 1,
		// 2.
		Assert.NotEqual(before, SaveLoad.CalculationBattlePoint());
		Assert.True(Shows("BattlePointLabel: 戦闘力 " + SaveLoad.CalculationBattlePoint()));
	}

	[Fact]
	public void SkillLevelUpPaysGoldAndIsRefusedWithoutGoldOrAtMaxAndDetailsShowDamageAndAwakening()
	{
		GameRun run = AtCamp();
		SaveLoad.MaterialData.addGold(1000);
		// The awakening percentage of 100 for character 1, skill 0 is what makes the details at
		// the end of this test show awakening Lv 1 / 10.
		SaveLoad.AddSkillAwakeningPar(1, 0, 100);
		run.Do("tap PowerUpButton", "tap charaIconScroll/1");
		Assert.True(Shows("charaStatusBase/Name: まほうつかい") && Shows("charaStatusBase/Level: 1") && Shows("charaStatusBase/ExpNext: 1000"));
		Assert.True(Shows("charaStatusBase/Life: [000000]20.0[-][ff0000]+0.0[-]") && Shows("SkillLevel: 1/3"));

		// Level 1 to 2 costs 100 gold: 1000 becomes 900, and the next step is then shown as
		// costing 400G.
		run.Do("tap SkillLevelUp");
		Assert.Equal(2, SaveLoad.get_skill_Level(1, 0));
		Assert.Equal(900, SaveLoad.MaterialData.getGold());
		Assert.True(Shows("SkillLevelUp/Cost: [ffffff]400G"));

		// 900 minus 800 leaves 100, which is below the 400 cost, so the next tap is refused and
		// the level stays at 2.
		SaveLoad.MaterialData.delGold(800);
		run.Do("tap skillListWindow/0/0", "tap charaIconScroll/1");
		Assert.StartsWith("refused", run.Do("tap SkillLevelUp").Split('\n')[^2]);
		Assert.Equal(2, SaveLoad.get_skill_Level(1, 0));

		// 100 plus 1000 gives 1100, and paying 400 for level 3 leaves the 700 checked below. At
		// 3/3 the level-up button is disabled.
		SaveLoad.MaterialData.addGold(1000);
		run.Do("tap skillListWindow/0/0", "tap skillListWindow/0/0");
		Assert.Equal(3, SaveLoad.get_skill_Level(1, 0));
		Assert.Equal(700, SaveLoad.MaterialData.getGold());
		Assert.True(Shows("SkillLevel: 3/3"));
		Assert.Contains("refused: SkillLevelUp is disabled", run.Do("tap SkillLevelUp"));
		Assert.Equal(3, SaveLoad.get_skill_Level(1, 0));

		run.Do("tap skillListWindow/0/Panel/0");
		// The attack line adds up as 120 + 36 + 7 + 0 + 0 = 163.
		Assert.True(Shows("SkillDetailObject(Clone)/Attack: 120 / +36 / +7 / +0 / +0 /  / 163"));
		Assert.True(Shows("AwakeningName: [ffff33]覚醒スキル　[000000]") && Shows(" Lv 1 / 10"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void SkillBooksTeachThenRaiseAwakeningOfTheChosenCharacterAndAreRefusedWhenUsedUp()
	{
		GameRun run = AtCamp();
		// Three books of kind 1 are given; the key window lists them as "Lv2", and that kind
		// teaches skill index 2.
		SaveLoad.MaterialData.AddSkillBock(1, 3);
		run.Do("tap SkillGetButton", "tap keyWindow/1");
		Assert.True(Shows("titleLabel: スキル書Lv2 3個"));
		Assert.True(Shows("charaWindow(Clone)/4/Mark: !") && Shows("charaWindow(Clone)/4/Status: 未修得") && Shows("charaWindow(Clone)/0/PartyNumber: 1"));

		// Using a book on character 4 teaches skill 2 at level 1. The check on character 0 shows
		// that no other character receives it.
		run.Do("tap charaWindow(Clone)/4");
		Assert.Equal(1, SaveLoad.get_skill_Level(4, 2));
		Assert.Equal(0, SaveLoad.get_skill_Level(0, 2));
		Assert.True(Shows("charaWindow(Clone)/4/Learning: 習得") && Shows("learningLabel: さむらいが"));
		run.Do("wait 1");
		Assert.True(Shows("スキル書Lv2 2個") && Shows("charaWindow(Clone)/4/Status: 覚醒Lv0 "));

		// Starting from an awakening percentage of 99, one more book on the same character raises
		// the awakening to 1.
		SaveLoad.MySystemData.skill_AwakeningPar[4, 2] = 99;
		run.Do("tap charaWindow(Clone)/4");
		Assert.Equal(1, SaveLoad.GetSkillAwakening(4, 2));
		Assert.True(Shows("Learning: 覚醒"));

		run.Do("tap charaWindow(Clone)/2", "wait 1");
		Assert.True(Shows("スキル書Lv2 0個"));
		// After the third book is used the count is 0, so tapping character 3 teaches nothing and
		// its skill 2 level stays 0.
		run.Do("tap charaWindow(Clone)/3");
		Assert.Equal(0, SaveLoad.get_skill_Level(3, 2));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ItemCollectionShowsEachPlaceWithOwnedLevelAndPercentAndTheBonusWindow()
	{
		GameRun run = AtCamp();
		// Item 11 is added twice (100 and 140) and item 1 once; UpdateSpecialItemData has to run
		// before the window opens so the list reflects these additions.
		SaveLoad.MySystemData.AddSpecialItem(11, 100);
		SaveLoad.MySystemData.AddSpecialItem(11, 140);
		SaveLoad.MySystemData.AddSpecialItem(1, 100);
		GameManager.getInstance().specialItemDataBase.UpdateSpecialItemData();
		run.Do("tap ItemButton");
		Assert.True(Shows("TitleLabel: どうぐ一覧6%") && Shows("itemKindScroll/0/Label: 民家ガチャ / 33%") && Shows("itemKindScroll/1/Label: 城ガチャ / 50%"));

		run.Do("tap itemKindScroll/1");
		// The owned item 11 shows as "+1" at 40%. Items that are not owned show "????", and this
		// place lists only two rows.
		Assert.True(Shows("itemIconScroll/0/Name: ゆうしゃの剣+1") && Shows("itemIconScroll/0/Par: 40%"));
		Assert.True(Shows("itemIconScroll/1/Name: ????") && !Shows("itemIconScroll/2/"));
		run.Do("tap itemIconScroll/0");
		Assert.True(Shows("detailLabel: ゆうしゃの攻撃+6%"));

		run.Do("tap ParameterButton");
		Assert.True(Shows("全員のHPアップ 1.00") && Shows("ゆうしゃの攻撃力アップ 6.00%"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ItemLevelsAddAFifthEachAndItemHpJoinsTheCharactersAndThePartysHp()
	{
		GameRun.InTown();
		SpecialItemDataBase items = GameManager.getInstance().specialItemDataBase;
		// Item 11 has power 5 here even though this save does not own it.
		Assert.Equal(5f, items.GetSpecialItemPower(11));
		SaveLoad.MySystemData.AddSpecialItem(12, 300);
		SaveLoad.MySystemData.AddSpecialItem(81, 100);
		items.UpdateSpecialItemData();
		// Item 12 added with 300 is expected to have power 3 × 7 / 5 = 4.2.
		Assert.Equal(3f * 7 / 5, items.GetSpecialItemPower(12));
		// The braver's HP is expected to be 20 + 1 + 4.2 = 25.2, compared to three decimal places.
		// The princess gets only the +1, for 21.
		Assert.Equal(20f + 1 + 4.2f, SaveLoad.GetPlayerHP(SkillStatusFixingManager.CHARA_KIND.CHARA_BRAVER), 3);
		Assert.Equal(21f, SaveLoad.GetPlayerHP(SkillStatusFixingManager.CHARA_KIND.CHARA_HIME), 3);
		// The party HP is 3 × 21 + 4.2 = 67.2, so the braver's 4.2 is counted once on top of the
		// three shared 21s.
		Assert.Equal(3 * 21f + 4.2f, items.GetPlayerHp(), 3);
	}
}
