/*
 * Checks the stage rules directly on the stage master and StageDataSaveLoad, without tapping
 * through screens: which stages open at which level, free and full level resets, the shuffled
 * training stages and their lock timer. Each test gets a fresh prefs file from the constructor,
 * and Clear is the shared step that plays the level gain of a cleared stage. Timestamps are moved
 * back with Ago instead of waiting.
 */
using System;
using System.Linq;
using StandIn;
using Xunit;

// ステージの規則: 開放条件、Lvリセット、育成クエストのシャッフルとロック時間
public class QuestRuleTests
{
	readonly StageDataBaseManager master = StageDataBaseManager.getInstance();
	readonly BattleManager battle;
	readonly StageDataSaveLoad stages;
	readonly SaveSystemData save;

	/// <summary>
	/// xUnit builds a new instance for each test, so each test starts from new save data.
	/// StageDataSaveLoad works on the BattleManager created here and on the save data loaded here.
	/// </summary>
	public QuestRuleTests()
	{
		new GameRun();
		save = SaveLoad.MySystemData;
		battle = Prefabs.CreateRoot("BattleManager", typeof(BattleManager)).GetComponent<BattleManager>();
		stages = new StageDataSaveLoad(battle, save);
	}

	// VictoryManager.StartVictory の順: 開放の計算、Lvの記録
	int[] Clear(int id, int addLevel = 1)
	{
		battle.NowStageId = id;
		int now = stages.GetNowStageLevel();
		// The stages to open are computed from the level before the gain up to the level after it,
		// then the gain is recorded. For example, stage 1 cleared at level 1 opens stage 200, and
		// the next clear from 2 to 3 opens stages 2 and 102.
		int[] opened = master.CalculationStageLevelToOpenStage(id, now, now + addLevel).Select(x => x.stageId).ToArray();
		stages.AddNowStageLevel_ReturnNewRecord(addLevel);
		return opened;
	}

	static long Ago(double hours)
	{
		// Returns the tick count of the current local time minus the given hours, used to
		// back-date saved timestamps.
		return DateTime.Now.AddHours(-hours).Ticks;
	}

	[Fact]
	public void MasterListsFitTheWindowAndNameTheBosses()
	{
		foreach (StageDataBase.STAGE_RANK rank in Enum.GetValues(typeof(StageDataBase.STAGE_RANK)))
		{
			// Each stage rank lists between 1 and 10 stages.
			Assert.InRange(master.GetStageList(rank).Count, 1, 10);
		}
		Assert.Equal(BossManager.BOSS_TYPE.BossDarkKing, master.GetStage(204).bossType);
		Assert.Equal(BossManager.BOSS_TYPE.BossDragon, master.GetStage(205).bossType);
		SpecialItemDataBase items = new SpecialItemDataBase();
		foreach (StageDataBase s in master.GetStageList(StageDataBase.STAGE_RANK.NORMAL).Concat(master.GetStageList(StageDataBase.STAGE_RANK.RAID)))
		{
			Assert.Contains(s.dropData.TreasureDataList, d => d.itemKind == TreasureBoxDataBase.ITEM_KIND.ITEM_SPECIAL);
			Assert.All(s.dropData.TreasureDataList.FindAll(d => d.itemKind == TreasureBoxDataBase.ITEM_KIND.ITEM_SPECIAL), d => Assert.NotNull(items.GetItemData(d.itemId)));
			// Normal and raid stage ids stay below 300, and an open condition, when present, must
			// point to a stage the master knows.
			Assert.True(s.stageId < 300 && (s.StageLvOpen == null || master.GetStage(s.StageLvOpen.StageId) != null));
		}
		Assert.Equal(EnemyStatus.ENEMY_TYPE.Slime2, master.GetStage(1).leader);
		Assert.Equal("リベンジ", StageDataBase.StageLankText[(int)StageDataBase.STAGE_RANK.RAID]);
	}

	/// <summary>
	/// Subclassing CsvLoadBase gives access to LoadDropItemData, so a single slash-separated drop
	/// entry can be parsed at index 0.
	/// </summary>
	class DropTable : CsvLoadBase
	{
		public TreasureBoxDataBase.TreasureData Read(string entry)
		{
			DropData drop = new DropData();
			LoadDropItemData(drop, new[] { entry }, 0);
			return drop.TreasureDataList[0];
		}
	}

	[Fact]
	public void DropEntriesTakeTheCharaKindFromTheirLastField()
	{
		TreasureBoxDataBase.TreasureData five = new DropTable().Read("ITEM_SKILL/1/20/0/CHARA_RANDOM");
		Assert.Equal((SkillStatusFixingManager.CHARA_KIND.CHARA_RANDOM, 0), (five.charaKind, five.itemMaxVal));
		// With six fields the fifth gives itemMaxVal (50) and the last gives the character kind.
		// With five fields itemMaxVal is 0.
		TreasureBoxDataBase.TreasureData six = new DropTable().Read("ITEM_SKILL/1/20/0/50/CHARA_BRAVER");
		Assert.Equal((SkillStatusFixingManager.CHARA_KIND.CHARA_BRAVER, 50), (six.charaKind, six.itemMaxVal));
	}

	[Fact]
	public void StagesOpenAtTheLevelTheirConditionNamesOnce()
	{
		Assert.Equal(new[] { 1 }, master.GetPlayOkStage(StageDataBase.STAGE_RANK.NORMAL).Select(x => x.stageId));
		Assert.Equal(1, stages.GetStageLevel(1));
		Assert.True(stages.IsExistenceNewStage(StageDataBase.STAGE_RANK.NORMAL));
		Assert.False(master.IsPlayOkStage(2, false));

		Assert.Equal(new[] { 200 }, Clear(1));
		Assert.False(stages.IsExistenceNewStage(StageDataBase.STAGE_RANK.NORMAL));
		Assert.Equal(new[] { 2, 102 }, Clear(1));
		Assert.Equal(1, stages.GetStageLevel(2));
		Assert.True(master.IsPlayOkStage(2, false));

		// After a reset, clearing stage 1 again opens nothing, because stages 200, 2 and 102 were
		// already opened.
		stages.ResetStage(1, false);
		Assert.Empty(Clear(1));

		// ボス: 倒すまで一覧にあり、倒すとリベンジが出る
		Assert.Equal(new[] { 200 }, master.GetBossStageIdList());
		Assert.Equal(-1, master.GetNewRaidStage());
		// Defeating the boss at 200 opens stage 3, removes 200 from the boss list and offers raid
		// stage 250 until it is added to the raid list.
		Assert.Equal(new[] { 3 }, Clear(200));
		Assert.False(master.IsBossStageNotClear(200));
		Assert.Empty(master.GetBossStageIdList());
		Assert.Equal(250, master.GetNewRaidStage());
		SaveLoad.getRaidStageList().Add(250);
		Assert.Equal(-1, master.GetNewRaidStage());
	}

	[Fact]
	public void FiveFreeResetsADayAndAllResetKeepsOpenedStages()
	{
		master.GetPlayOkStage(StageDataBase.STAGE_RANK.NORMAL);
		// Adding 4 levels takes stage 1 from 1 to 5. Each of the five free resets must still be
		// allowed before it is made.
		Clear(1, 4);
		Assert.Equal(5, stages.GetStageLevel(1));
		for (int i = 0; i < 5; i++)
		{
			Assert.True(stages.IsFreeReset());
			stages.ResetStage(1, true);
		}
		Assert.Equal(1, stages.GetStageLevel(1));
		Assert.False(stages.IsFreeReset());
		// With the reset time stamped now, checking does not refill; back-dating it 24 hours
		// refills all 5.
		stages.CheckFreeResetOn();
		Assert.Equal(0, stages.GetFreeResetNum());
		save.saveDataValLong[(int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_STAGE_RESET] = Ago(24);
		stages.CheckFreeResetOn();
		Assert.Equal(5, stages.GetFreeResetNum());

		Clear(1, 3);
		Clear(200, 2);
		// Adding 3 levels to stage 1 and 2 levels to stage 200 gives the total of 5.
		Assert.Equal(5, stages.GetAllStageLevelNum());
		stages.AllStageLevelReset();
		Assert.Equal(0, stages.GetAllStageLevelNum());
		// The full reset sets opened stages back to level 1 and leaves an unopened stage such as 5
		// at level 0.
		Assert.Equal(1, stages.GetStageLevel(200));
		Assert.Equal(0, stages.GetStageLevel(5));
	}

	[Fact]
	public void TrainingShufflesEvery30MinutesAndLocksForThreeHoursAfterThreePlays()
	{
		// Level memory 3 on the first ten stages is set up before the shuffle is picked.
		for (int i = 0; i < 10; i++) save.save_stage_levelMemory[i] = 3;
		Assert.True(SaveLoad.IsOK_ResetSpecialShuffle());
		stages.ShuffleRandomStage(false);
		Assert.Equal(StageDataBaseManager.SHUFFLE_STAGE_NUM, stages.GetRandomStage().Distinct().Count());
		Assert.All(stages.GetRandomStage(), id => Assert.Equal(StageDataBase.STAGE_RANK.RANDOM, master.GetStage(id).rank));
		Assert.False(SaveLoad.IsOK_ResetSpecialShuffle());
		// A shuffle is allowed again once its timestamp is 30 minutes old.
		save.saveDataValLong[(int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_RANDOM_STAGE_RESET] = Ago(0.5);
		Assert.True(SaveLoad.IsOK_ResetSpecialShuffle());

		for (int i = 0; i < StageDataSaveLoad.RANDOM_STAGE_MAX_PLAY_NUM; i++)
		{
			Assert.True(stages.IsPlayRandomStage(101));
			Clear(101);
			stages.AddStagePlayNum();
		}
		Assert.False(stages.IsPlayRandomStage(101));
		// At 2.9 hours the stage is still locked and less than an hour remains, so the message
		// starts with "0:"; at 3 hours it unlocks and its play count is back to 0.
		save.saveStageTimer[101] = Ago(2.9);
		stages.CheckStageReset();
		Assert.False(stages.IsPlayRandomStage(101));
		Assert.StartsWith("0:", stages.GetStageTimeSpanMsg(101));
		save.saveStageTimer[101] = Ago(3);
		stages.CheckStageReset();
		Assert.True(stages.IsPlayRandomStage(101));
		Assert.Equal(0, stages.GetStagePlayTime(101));
	}
}
