/*
 * Fights bosses the way BattleTests fights quests, through GameRun commands and the on-screen
 * listing, with BossManager's part list as the view on the boss. BossBattle writes the stage level
 * into the save and waits up to 30 seconds for the BOSS_FIRST intro to end. TouchWeakPoint touches
 * the TargetArrow object, and BeatTheBoss repeats that touch whenever the party has no target
 * until the boss is down. Parts are addressed by index into getBossEnemyList, so the order of
 * parts is itself under test.
 */
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

// ボス戦: 警告・登場・セリフ、弱点、撃破と勝利、負け、大魔王からドラゴンへ。部位のHPと弱点の規則
public class BossTests
{
	static bool Shows(string text)
	{
		return Commands.Show().Any(l => l.Contains(text));
	}

	static GameManager Game
	{
		get { return GameManager.getInstance(); }
	}

	static BattleTimer Timer
	{
		get { return Game.GetBattleManager().GetBattleTimer(); }
	}

	static List<EnemyMove> Parts
	{
		// The indexes used below (3 for the tongue; 1, 4 and 5 on stage 201) follow the order of
		// this list.
		get { return BossManager.getInstance().getBossEnemyList(); }
	}

	//町から、オートなしでボスのステージへ (登場を待つ)
	static GameRun BossBattle(int stageId, int stageLevel = 1)
	{
		GameRun run = GameRun.InTown();
		SaveLoad.MySystemData.SetGameAuto(false);
		SaveLoad.MySystemData.save_stage_level[stageId] = stageLevel;
		SaveLoad.MySystemData.save_stage_levelMemory[stageId] = stageLevel;
		Game.GetBattleManager().NowStageId = stageId;
		Game.GoToStageSetting();
		WaitWhile(run, GameManager.GAME_SCENE.BOSS_FIRST, 30);
		return run;
	}

	static void WaitWhile(GameRun run, GameManager.GAME_SCENE scene, float seconds)
	{
		// Advances half a second at a time while the scene stays the given one, for at most the
		// given seconds; on timeout it returns quietly and leaves the check to the caller.
		for (float t = 0; t < seconds && Game.getScene() == scene; t += 0.5f) run.Do("wait 0.5");
	}

	//弱点の矢印をタッチ
	static void TouchWeakPoint(GameRun run)
	{
		// Same shift as a quest touch, world position plus (320, 480); First throws when no arrow
		// exists.
		Vector3 p = Engine.Objects().First(g => g.name == "TargetArrow(Clone)").transform.position;
		run.Do("touch " + (int)(p.x + 320) + " " + (int)(p.y + 480));
	}

	//パーティーが狙う部位がなくなるたびに弱点をタッチして倒す
	static void BeatTheBoss(GameRun run)
	{
		// At most 240 × 0.5 = 120 seconds; the loop stops as soon as the scene leaves BOSS_SCENE
		// or BossManager reports the fight over.
		for (int i = 0; i < 240 && Game.getScene() == GameManager.GAME_SCENE.BOSS_SCENE && BossManager.getInstance().getBossBattleNow(); i++)
		{
			if (PlayerManager.GetInstance().getEnemyTarget() == null) TouchWeakPoint(run);
			run.Do("wait 0.5");
		}
	}

	[Fact]
	public void ABossFromTheQuestWindowWarnsSpeaksIsTargetedAtItsWeakPointAttacksThroughTheTimerAndFallsToAVictoryKeptInTheSave()
	{
		GameRun run = GameRun.InTown();
		SaveLoad.MySystemData.SetGameAuto(false);
		SaveSystemData save = SaveLoad.MySystemData;
		// Level 2 for stage 1 is set before the Boss button lists its stages.
		save.save_stage_level[1] = save.save_stage_levelMemory[1] = 2;
		run.Do("tap UnderUI/0", "wait 3", "tap BossButton", "wait 1", "tap StageOriginal(Clone)/0", "tap YesButton", "wait 1");

		Assert.Equal(GameManager.GAME_SCENE.BOSS_FIRST, Game.getScene());
		// The intro shows the warning and the boss name with full life 62500; the warning is gone
		// two seconds later.
		Assert.True(Shows("msgObj: WARNING") && Shows("EnemyLife/Name: スライムキング") && Shows("EnemyLife/Life: 62500/62500"));
		run.Do("wait 2");
		Assert.False(Shows("WARNING"));
		WaitWhile(run, GameManager.GAME_SCENE.BOSS_FIRST, 10);
		run.Do("wait 2");
		Assert.Equal(GameManager.GAME_SCENE.BOSS_SCENE, Game.getScene());
		Assert.True(Shows("BossSerihu(Clone)/textBase/label: フォフォフォ"));

		//弱点 (した) に矢印。タッチすると皆でねらう
		EnemyMove tongue = Parts[3];
		Assert.Equal(new[] { tongue }, Parts.Where(p => p.targetWeak));
		TouchWeakPoint(run);
		Assert.True(Timer.IsStartTimer());
		Assert.All(PlayerManager.GetInstance().getPlayers(), c => Assert.Same(tongue, c.GetAttackEnemy()));
		float life = Timer.GetTimer();
		run.Do("wait 16");
		Assert.True(tongue.Status.hp < tongue.Status.maxHp);
		Assert.True(Shows("EnemyLife/Name: した"));
		// After 16 seconds the timer has lost more than 16 + 10: boss attacks cost time beyond the
		// seconds that passed.
		Assert.True(Timer.GetTimer() < life - 16 - 10);

		BeatTheBoss(run);
		Assert.All(Parts, p => Assert.True(p.getDead()));
		Assert.Contains(Engine.Objects(), g => g.name == "BossDeadBom(Clone)");
		WaitWhile(run, GameManager.GAME_SCENE.BOSS_SCENE, 10);
		Assert.Equal(GameManager.GAME_SCENE.VICTORY_SCENE, Game.getScene());
		// Victory removes every BossObj, counts one boss kill and marks stage 200 as cleared.
		Assert.DoesNotContain(Engine.Objects(), g => g.GetComponent<BossObj>() != null);
		Assert.Equal(1, save.GetBossKill());
		Assert.False(StageDataBaseManager.getInstance().IsBossStageNotClear(200));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void BeatingTheDarkKingLeadsToTheDragonWhoseTimeEndIsTheBossGameOverAndTheNextQuestEndsOnItsOwn()
	{
		GameRun run = BossBattle(204);
		// All 18 skill levels of the three characters are set to 20 before the dark king is
		// fought.
		for (int c = 0; c < 3; c++) for (int s = 0; s < 6; s++) SaveLoad.MySystemData.skill_Levels[c, s] = 20;
		BeatTheBoss(run);
		Assert.True(Game.IsDarkKingVictory);
		// The dark-king flag leads to stage 205 within 20 seconds, where it is cleared and the
		// dragon intro starts; the kill count stays at 1.
		for (int i = 0; i < 40 && Game.GetBattleManager().NowStageId != 205; i++) run.Do("wait 0.5");
		Assert.Equal(GameManager.GAME_SCENE.BOSS_FIRST, Game.getScene());
		Assert.False(Game.IsDarkKingVictory);
		Assert.True(Shows("EnemyLife/Name: ドラゴン") && Shows("TopMsg: VSドラゴン Lv1"));
		Assert.Equal(1, SaveLoad.MySystemData.GetBossKill());

		WaitWhile(run, GameManager.GAME_SCENE.BOSS_FIRST, 30);
		TouchWeakPoint(run);
		// Emptying the timer in the dragon fight ends in game over; nine seconds later the leader
		// is dead and the gift dialog is shown.
		Timer.AddTimer(-Timer.GetMaxTimer());
		run.Do("wait 1");
		Assert.Equal(GameManager.GAME_SCENE.GAMEOVER_SCENE, Game.getScene());
		run.Do("wait 9");
		Assert.Equal(CharaStatus.CHARA_ACT_STATUS.DEAD, PlayerManager.GetInstance().GetPlayer(0).status.act_Status);
		Assert.True(Shows("msgObj: GAME OVER") && Shows("スキル書をやるから"));
		run.Do("tap OkButton", "wait 1");
		Assert.True(Shows("UnderUI/0/Label: クエスト"));

		//つぎのクエストの時間切れはそのクエストのゲームオーバー
		Game.GetBattleManager().NowStageId = 1;
		Game.GoToStageSetting();
		run.Do("wait 2");
		Timer.StartTimerMove();
		Timer.AddTimer(-Timer.GetMaxTimer());
		run.Do("wait 1");
		Assert.Equal(CharaStatus.CHARA_ACT_STATUS.DEAD, PlayerManager.GetInstance().GetPlayer(0).status.act_Status);
		Assert.True(Shows("msgObj: GAME OVER"));
		Assert.Empty(Engine.Exceptions);
	}

	//ボスのHPは Lv (リベンジはステージの種類の値で2倍) で決まり、部位に分けられる
	[Theory]
	[InlineData(200, 1, new long[] { 15625, 15625, 15625, 15625 })]
	[InlineData(201, 1, new long[] { 31250, 6250, 6250, 6250, 6250, 6250 })]
	[InlineData(202, 1, new long[] { 61250, 625, 625 })]
	[InlineData(203, 1, new long[] { 12500, 18750, 3125, 3125, 6250, 6250, 6250, 6250 })]
	[InlineData(204, 1, new long[] { 31250, 18750, 12500 })]
	[InlineData(205, 10, new long[] { 481250, 288750, 96250, 96250 })]
	[InlineData(250, 10, new long[] { 1181250, 1181250, 1181250, 1181250 })]
	public void BossLifeGrowsWithTheLevelAndIsSplitOverTheParts(int stageId, int level, long[] partLife)
	{
		// At level 1 every boss totals 62500 split unevenly, such as 31250 + 5 × 6250 on stage
		// 201; at level 10 stage 205 totals 962500 and stage 250 4725000, and the life display
		// shows the sum as now/max.
		BossBattle(stageId, level);
		Assert.Equal(partLife, Parts.Select(p => p.Status.maxHp));
		Assert.Equal(partLife.Sum(), BossManager.getInstance().GetBossMaxLife());
		Assert.True(Shows("EnemyLife/Life: " + partLife.Sum() + "/" + partLife.Sum()));
	}

	[Fact]
	public void OnlyTheWeakPointTakesFiveTimesTheDamageAndTheArrowMovesOnInOrderWhenItFalls()
	{
		GameRun run = BossBattle(201);
		EnemyMove thumb = Parts[1], little = Parts[5], ring = Parts[4];
		// On stage 201 index 5 is the weak point and index 1 is not; 1000 power gives 1000 to 1100
		// on index 1 and five times that, 5000 to 5500, on the weak point, taken straight off its
		// 6250.
		Assert.True(little.targetWeak && !thumb.targetWeak);
		int normal, weak;
		thumb.EnemyDamageManager.DamageExecution(out normal, 1000, 0, true, EnemyStatus.DEAD_TYPE.STRAIGHT);
		little.EnemyDamageManager.DamageExecution(out weak, 1000, 0, true, EnemyStatus.DEAD_TYPE.STRAIGHT);
		Assert.InRange(normal, 1000, 1100);
		Assert.InRange(weak, 5000, 5500);
		Assert.Equal(6250 - weak, little.Status.hp);

		// Overkill on the weak point kills it and the arrow moves to index 4 at the same x and y
		// (the Vector2 casts drop z), while the fight goes on.
		little.EnemyDamageManager.DamageExecution(out weak, 100000, 0, true, EnemyStatus.DEAD_TYPE.STRAIGHT);
		Assert.True(little.getDead() && ring.targetWeak);
		Vector3 arrow = Engine.Objects().First(g => g.name == "TargetArrow(Clone)").transform.position;
		Assert.Equal((Vector2)ring.transform.position, (Vector2)arrow);
		Assert.True(BossManager.getInstance().getBossBattleNow());
		Assert.Empty(Engine.Exceptions);
	}
}
