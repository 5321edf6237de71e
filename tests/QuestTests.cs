/*
 * Drives the quest building through GameRun: which list buttons are on at tutorial steps 2, 8 and
 * 11, the boss and revenge lists, the shuffled training list with its lock, single and full level
 * resets, and starting a battle. The middle of the test writes stage levels, a raid stage and the
 * reset count into the save, saves, and reloads the same prefs so the screen is built from that
 * data. Walk enters the building from the bottom bar and waits for it to open.
 */
using System;
using System.IO;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

// クエストの建物: 一覧を開き、Lvをリセットし、選んだステージでバトルへ
public class QuestTests
{
	static bool Shows(string text)
	{
		return Commands.Show().Any(l => l.Contains(text));
	}

	static void Walk(GameRun run)
	{
		run.Do("tap UnderUI/0", "wait 2");
	}

	[Fact]
	public void QuestBuildingListsStagesResetsThemAndSendsTheChosenStageToBattle()
	{
		// チュートリアル中はノーマル、つぎにボスだけ
		GameRun run = GameRun.InTown(2);
		Walk(run);
		Assert.True(Shows("NormalButton [button]") && Shows("BossButton [button, off]") && Shows("SpecialButton [button, off]"));
		run.Do("tap UI_TOP_STAGE_SEL(Clone)/CloseButton", "wait 1");
		SaveLoad.SetTutorialFirstHelp(8);
		Walk(run);
		Assert.True(Shows("NormalButton [button, off]") && Shows("BossButton [button]") && Shows("RevengeButton [button, off]"));
		run.Do("tap UI_TOP_STAGE_SEL(Clone)/CloseButton", "wait 1");
		SaveLoad.SetTutorialFirstHelp(11);
		Walk(run);
		Assert.True(Shows("NormalButton [button]") && Shows("BossButton [button]") && Shows("SpecialButton [button]"));
		// With all lists enabled, the normal button must be drawn in plain white.
		Assert.Equal(new Color(1, 1, 1), Engine.Objects().First(g => g.name == "NormalButton").GetComponent<UISprite>().color);

		// ノーマル1をLv3まで、スライムキング討伐、リベンジ発生、リセット4回済み
		SaveSystemData save = SaveLoad.MySystemData;
		save.tutorialHelp = 10;
		// Level and level memory are set together. The total shown later is (3 − 1) + (2 − 1) + (2
		// − 1) = 4.
		save.save_stage_level[1] = save.save_stage_levelMemory[1] = 3;
		save.save_stage_level[200] = save.save_stage_levelMemory[200] = 2;
		save.save_stage_level[2] = save.save_stage_levelMemory[2] = 2;
		SaveLoad.addBossStage(StageDataBaseManager.getInstance().GetNewRaidStage());
		// Four free resets are marked as used today, with the reset time set to now, so exactly
		// one reset is left.
		save.setSaveData(SaveLoad.SAVE_KIND.KIND_FREE_RESET, 4);
		save.saveDataValLong[(int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_STAGE_RESET] = DateTime.Now.Ticks;
		SaveLoad.SaveAll();
		run = new GameRun(Environment.GetEnvironmentVariable("YUDORA_PREFS"));
		run.Do("touch 1 1", "wait 1.5");
		// save is read again because the reload replaces SaveLoad.MySystemData.
		save = SaveLoad.MySystemData;
		Walk(run);
		Assert.True(Shows("SpecialButton [button]") && Shows("RevengeButton [button]") && Shows("AllResetButton [button]"));
		Assert.True(Shows("AllStageLevelLabel: [000000]全クエスト合計Lv[ff0000]4"));

		run.Do("tap BossButton", "wait 0.5");
		string[] boss = Commands.Show().Where(l => l.Contains("/Name:")).ToArray();
		Assert.Contains("開放条件:洞窟の奥Lv2", boss[0]);
		Assert.EndsWith("[444444]VSスライムキング討伐済み", boss.Last());
		run.Do("tap NormalButtons/CloseButton", "tap RevengeButton", "wait 0.5");
		Assert.True(Shows("Name: [000000]リベンジスライムキング[ff00ff]Lv1"));

		// 育成: シャッフルしても育成ステージ。3回遊んだステージはしばらく選べない
		run.Do("tap NormalButtons/CloseButton", "tap SpecialButton", "wait 0.5");
		Assert.True(Shows("ShuffleButton/RandomTimerLabel: シャッフル"));
		run.Do("tap ShuffleButton", "wait 0.5");
		// Right after the shuffle the timer shows a little under 30 minutes, so it starts with
		// "29:5".
		Assert.True(Shows("RandomTimerLabel: あと29:5"));
		// The training row is tapped by its index in the shuffled list, so the row for stage 101
		// is found before the test changes its data.
		int row = save.save_RandomStage.IndexOf(101);
		Assert.Equal(2, Commands.Show().Count(l => l.Contains("Name: [000000]") && l.Contains("[ff00ff]Lv1")));
		Assert.False(Shows("リベンジスライムキング"));
		save.save_stage_PlayNum[101] = 3;
		save.save_stage_level[101] = 2;
		// Three plays with the lock timer started a minute ago leave a remaining time of about
		// 2:58.
		save.saveStageTimer[101] = DateTime.Now.AddMinutes(-1).Ticks;
		run.Do("wait 1");
		Assert.True(Shows("Under: リセットまで2:58:"));
		run.Do("tap " + row);
		Assert.True(Shows("このステージはしばらくプレイできません"));
		run.Do("tap OkButton", "tap CloseButton_Random");

		// Lvリセット: 今日の5回目まで
		run.Do("tap NormalButton", "wait 0.5", "tap 0/ResetButton", "tap YesButton");
		Assert.True(Shows("ステージLvをリセットしたよ"));
		Assert.Equal(1, save.save_stage_level[1]);
		run.Do("tap OkButton");
		// The fifth reset of the day has been used, so the next row's reset button is disabled.
		Assert.Equal("refused: 1/ResetButton is disabled", Commands.Tap("1/ResetButton"));

		// 全部リセットはオーブ50個
		run.Do("tap NormalButtons/CloseButton", "tap AllResetButton", "tap YesButton");
		Assert.True(Shows("オーブが足りないよ！"));
		run.Do("tap OkButton");
		SaveLoad.MaterialData.AddCristal(50);
		run.Do("tap AllResetButton", "tap YesButton");
		Assert.True(Shows("クエストLvを全部リセットしました！"));
		// The full reset costs exactly the 50 orbs added, leaving 0.
		Assert.Equal(0L, SaveLoad.MaterialData.GetCristal());
		Assert.Equal(1, save.save_stage_level[200]);
		run.Do("tap OkButton");

		// 選んで「はい」: フェードのあとバトルへ
		run.Do("tap NormalButton", "wait 0.5", "tap 1", "tap YesButton", "wait 1");
		Assert.Equal(2, GameManager.getInstance().GetBattleManager().NowStageId);
		Assert.Equal(GameManager.GAME_SCENE.BATTLE_SCENE, GameManager.getInstance().getScene());
		Assert.True(Shows("TopMsg: 草原の奥"));
		Assert.Empty(Engine.Exceptions);
	}
}
