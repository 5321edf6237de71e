/*
 * Tests the SaveLoad save layer through its static API. Each test first calls Load, which points
 * PlayerPrefs at a temporary file and re-initialises SaveLoad. The test then changes values and
 * checks them, sometimes after reloading the same file. Time gates are tested by writing ticks
 * into the array behind Times.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class SaveDataTests
{
	/// <summary>Loads the save of the given PlayerPrefs file (a fresh one if null), as the title does.</summary>
	static string Load(string prefsFile = null)
	{
		// A null argument gets a new file name from a GUID, so the test starts on an empty save.
		// Passing an earlier return value reopens that save.
		prefsFile = prefsFile ?? Path.Combine(Path.GetTempPath(), "yudora-test-" + Guid.NewGuid() + ".prefs");
		Environment.SetEnvironmentVariable("YUDORA_PREFS", prefsFile);
		PlayerPrefs.Reload();
		SaveLoad.InitializeAuto();
		return prefsFile;
	}

	/// <summary>
	/// Tests write ticks through this to backdate stored timestamps. The asserts show that the gate
	/// methods see those writes.
	/// </summary>
	static long[] Times => SaveLoad.MySystemData.saveDataValLong;

	[Fact]
	public void SaveAllKeepsTheGameForTheNextStartAndAnEmptyFileStartsANewGame()
	{
		string file = Load();
		SaveLoad.set_party_List(0, 4);
		SaveLoad.add_skill_Levels(4, 0);
		SaveLoad.AddSkillAwakeningPar(4, 2, 100);
		SaveLoad.SetTutorialFirstHelp(3);
		SaveLoad.addBossStage(12);
		SaveLoad.MySystemData.SetBGM(40);
		SaveLoad.MySystemData.AddSpecialItem(7, 100);
		SaveLoad.MaterialData.addGold(500);
		SaveLoad.MaterialData.AddSkillBock(2, 3);
		SaveLoad.CharaStatusData.Add_player_Exps(4, 5000);
		SaveLoad.GachaData.ResetFreeGachaNum();
		SaveLoad.SaveAll();

		// Reopens the same file, and each value set above is expected back from it. For example,
		// 5000 experience reads back as chara level 3, and an awakening add of 100 reads back as
		// skill level 1.
		Load(file);
		Assert.Equal(4, SaveLoad.CharaStatusData.GetPartyCharaId(0));
		Assert.Equal(2, SaveLoad.get_skill_Level(4, 0));
		Assert.Equal(1, SaveLoad.get_skill_Level(4, 2));
		Assert.Equal(3, SaveLoad.GetTutorialHelp());
		Assert.Equal(new[] { 12 }, SaveLoad.getRaidStageList());
		Assert.Equal(40, SaveLoad.MySystemData.getbgm());
		Assert.Equal(1, SaveLoad.MySystemData.GetSpecialItemToId(7).itemLevel);
		Assert.Equal(500, SaveLoad.MaterialData.getGold());
		Assert.Equal(3, SaveLoad.MaterialData.GetSkillBock(2));
		Assert.Equal(3, SaveLoad.CharaStatusData.Get_player_Levels(4));
		Assert.Equal(0, SaveLoad.GachaData.GetFreeGachaNum());

		//ほかの型が入った値は読まない
		ASerialize.Save("SaveSystemData", SaveLoad.MaterialData);
		// Load lets the deserialization error escape rather than fall back to defaults, so the
		// next step starts over on a new file.
		Assert.Throws<System.Runtime.Serialization.SerializationException>(() => Load(file));

		// A new file gives these defaults, including 10 free pulls, which is the same cap the
		// hourly refill test reaches.
		Load();
		Assert.Equal(0, SaveLoad.GetStoryProgress());
		Assert.Equal(new[] { 100, 100, 100 }, SaveLoad.get_player_Id_List());
		Assert.Equal(100, SaveLoad.MySystemData.getbgm());
		Assert.Equal(-1, SaveLoad.MySystemData.getID());
		Assert.Empty(SaveLoad.RankingData.GetTopRanking());
		Assert.Null(SaveLoad.MySystemData.GetSpecialItemToId(7));
		Assert.Equal(0, SaveLoad.MaterialData.getGold());
		Assert.Equal(10, SaveLoad.GachaData.GetFreeGachaNum());
	}

	[Fact]
	public void SkillLevelUpCostsGoldAndStopsAtTheMaxThatTheCharaLevelRaises()
	{
		Load();
		SaveLoad.MaterialData.addGold(1000);
		Assert.Equal(100, SaveLoad.getSkillLevelUpMoney(0, 0));
		Assert.True(SaveLoad.IsOkSkillLevelUp(0));
		Assert.False(SaveLoad.IsOkCharaLevelUp());
		SaveLoad.set_party_List(0, 0);
		Assert.True(SaveLoad.IsOkCharaLevelUp());

		SaveLoad.add_skill_Levels(0, 0);
		SaveLoad.add_skill_Levels(0, 0);
		// Two level-ups take skill 0 from level 1 to 3 and its price from 100 to 900.
		// IsOkSkillLevelUp is false here but true at the end with no gold added, so the max level
		// blocks it, not gold.
		Assert.Equal(900, SaveLoad.getSkillLevelUpMoney(0, 0));
		Assert.Equal(3, SaveLoad.GetSkillMaxLevel(0, 0));
		Assert.False(SaveLoad.IsOkSkillLevelUp(0));

		SaveLoad.CharaStatusData.Add_player_Exps(0, 25000);
		Assert.Equal(6, SaveLoad.CharaStatusData.Get_player_Levels(0));
		Assert.Equal(4, SaveLoad.GetSkillMaxLevel(0, 0));
		Assert.True(SaveLoad.IsOkSkillLevelUp(0));
	}

	[Fact]
	public void AGottenSkillIsLearnedFirstThenAwakensPastAHundredPercent()
	{
		Load();
		// The asserted return values are 1 when the skill is newly learned at level 1, 0 when only
		// the percent grows, and 2 when it passes 100. Worked: 60 + 60 = 120 gives one awakening
		// and leaves 20.
		Assert.Equal(1, SaveLoad.AddSkillAwakeningPar(2, 3, 100));
		Assert.Equal(1, SaveLoad.get_skill_Level(2, 3));
		Assert.Equal(0, SaveLoad.AddSkillAwakeningPar(2, 3, 60));
		Assert.Equal(2, SaveLoad.AddSkillAwakeningPar(2, 3, 60));
		Assert.Equal(1, SaveLoad.GetSkillAwakening(2, 3));
		Assert.Equal(20, SaveLoad.GetSkillAwakeningPar(2, 3));
		Assert.InRange(SaveLoad.CalculationAddSkillAwakeningPoint(2, 3), 33, 65);
	}

	[Fact]
	public void DailyAndHalfHourGatesOpenOnceTheirTimeHasPassed()
	{
		Load();
		Times[(int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_STAGE_RESET] = DateTime.Now.Ticks;
		Assert.False(SaveLoad.IsOneDayCheck(SaveLoad.SAVE_LONG_KIND.KIND_LONG_STAGE_RESET));
		Times[(int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_STAGE_RESET] = DateTime.Now.AddDays(-1).Ticks;
		Assert.True(SaveLoad.IsOneDayCheck(SaveLoad.SAVE_LONG_KIND.KIND_LONG_STAGE_RESET));

		// Slot 14 is the stamp the shuffle gate reads. At 29 minutes it stays shut and at 31 it
		// opens. getRestTimeSpan reports the elapsed 29 minutes here, not the time left.
		Times[14] = DateTime.Now.AddMinutes(-29).Ticks;
		Assert.False(SaveLoad.IsOK_ResetSpecialShuffle());
		Assert.Equal(29, SaveLoad.getRestTimeSpan(14).Minutes);
		Times[14] = DateTime.Now.AddMinutes(-31).Ticks;
		Assert.True(SaveLoad.IsOK_ResetSpecialShuffle());

		Assert.False(SaveLoad.MaterialData.IsRankingPresent());
		SaveLoad.MySystemData.setRank(5);
		Assert.True(SaveLoad.MaterialData.IsRankingPresent());
		SaveLoad.MaterialData.SettingRankingPresentTimer();
		Assert.False(SaveLoad.MaterialData.IsRankingPresent());
	}

	[Fact]
	public void TheFreeHouseGachaGainsOnePullAnHourUpToTen()
	{
		Load();
		SaveLoad.GachaData.ResetFreeGachaNum();
		Assert.False(SaveLoad.GachaData.IsFreeGachaOk());

		// Backdating by 190 minutes gives 3 pulls, one per full hour. UpdateFreeGachaNUM then
		// keeps only the leftover 10 minutes, and backdating 30 more hours shows the count capped
		// at 10.
		Times[12] -= TimeSpan.FromMinutes(190).Ticks;
		Assert.Equal(3, SaveLoad.GachaData.GetFreeGachaNum());
		SaveLoad.GachaData.UpdateFreeGachaNUM();
		Assert.Equal(10, SaveLoad.getRestTimeSpan(12).Minutes);

		Times[12] -= TimeSpan.FromHours(30).Ticks;
		Assert.Equal(10, SaveLoad.GachaData.GetFreeGachaNum());
	}

	[Fact]
	public void BattlePointAddsUpThePartysLearnedSkillsWithLevelAndAwakening()
	{
		Load();
		new GameObject("SkillStatusFixingManager").AddComponent<SkillStatusFixingManager>();
		new GameObject("GameManager").AddComponent<GameManager>().specialItemDataBase = new SpecialItemDataBase();
		Assert.Equal(0, SaveLoad.CalculationBattlePoint());

		for (int i = 0; i < 3; i++) SaveLoad.set_party_List(i, i);
		// Party slots 0 to 2 get charas 0 to 2, which add 220, 264 and 220.
		Assert.Equal(220 + 264 + 220, SaveLoad.CalculationBattlePoint());

		SaveLoad.AddSkillAwakeningPar(0, 5, 100);
		SaveLoad.AddSkillAwakeningPar(0, 5, 100);
		// The first add learns skill 5 and the second awakens it. Only chara 0's share changes,
		// while the others still add 264 and 220.
		Assert.Equal((110 + 2900 + 290 + 58) * 2 + 264 + 220, SaveLoad.CalculationBattlePoint());
	}
}
