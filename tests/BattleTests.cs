/*
 * Drives whole battles through GameRun commands (tap, touch, wait) and checks them from two sides:
 * the on-screen text listing that Commands.Show returns, and the live managers reached through
 * GameManager, PlayerManager, EnemyManager and SaveLoad. Most tests start in town through Battle,
 * which writes the stage level and stage id into the save and goes to the stage setting. They then
 * touch an enemy to start the battle timer and wait in half-second steps until a scene or counter
 * changes. Waiting loops are capped, so a stalled battle fails the next assertion instead of
 * hanging. A fresh GameRun from the prefs in YUDORA_PREFS checks what the save kept, and many
 * tests end by requiring Engine.Exceptions to be empty.
 */
using System;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

// バトル: クエストの戦い、勝利とリザルト、ゲームオーバー、その規則
public class BattleTests
{
	/// <summary>
	/// Substring match over every listed line, so a short text such as "HP 6" also matches "HP
	/// 60/60".
	/// </summary>
	static bool Shows(string text)
	{
		return Commands.Show().Any(l => l.Contains(text));
	}

	static BattleTimer Timer
	{
		get { return GameManager.getInstance().GetBattleManager().GetBattleTimer(); }
	}

	static CharaBase Chara(int i)
	{
		return PlayerManager.GetInstance().GetPlayer(i);
	}

	static EnemyMove[] Enemies()
	{
		// Rebuilt on every call from all engine objects, keeping only active EnemyMove components
		// that are not yet dead; an array taken earlier still holds enemies that die later, which
		// lets a test compare their HP before and after a hit.
		return Engine.Objects().Select(g => g.GetComponent<EnemyMove>()).Where(e => e != null && e.gameObject.activeSelf && !e.getDead()).ToArray();
	}

	//町 (最初のパーティー) から、オートなしでステージのバトルへ
	static GameRun Battle(int stageId, int stageLevel = 1)
	{
		GameRun run = GameRun.InTown();
		SaveLoad.MySystemData.SetGameAuto(false);
		// save_stage_level and save_stage_levelMemory both get stageLevel so the stage opens at
		// that level; tests later read save_stage_level back to see what a victory added.
		SaveLoad.MySystemData.save_stage_level[stageId] = stageLevel;
		SaveLoad.MySystemData.save_stage_levelMemory[stageId] = stageLevel;
		GameManager.getInstance().GetBattleManager().NowStageId = stageId;
		GameManager.getInstance().GoToStageSetting();
		// Two seconds let the stage setting finish and the enemies appear before the caller looks
		// at them.
		run.Do("wait 2");
		return run;
	}

	//画面の上の敵をタッチ
	static EnemyMove TouchEnemy(GameRun run)
	{
		// First throws InvalidOperationException when no living enemy is both not hiding and
		// inside the field, so callers need at least one such enemy present.
		EnemyMove enemy = Enemies().First(e => !e.Status.IsHiding && !e.EnemyOutSide());
		Vector3 p = enemy.transform.position;
		// The touch command takes world coordinates shifted by (320, 480): an enemy at (-100, 50)
		// is touched at 220 530, and the int casts truncate toward zero.
		run.Do("touch " + (int)(p.x + 320) + " " + (int)(p.y + 480));
		return enemy;
	}

	[Fact]
	public void FightAQuestFromTheQuestWindowTouchAnEnemyAndThePartyFightsWithSkillsSpecialAutoAndSpeed()
	{
		GameRun run = GameRun.InTown();
		SaveLoad.MySystemData.SetGameAuto(false);
		// Stage 1 at level 30 is what the top message must show as Lv30; learning skill 5 for
		// character 0 gives it the special skill checked further down.
		SaveLoad.MySystemData.save_stage_level[1] = 30;
		SaveLoad.MySystemData.skill_Levels[0, 5] = 1;
		// Opens the quest window from the first bottom tab, chooses the normal list, picks its
		// first stage and confirms; the waits cover the window and scene changes.
		run.Do("tap UnderUI/0", "wait 3", "tap NormalButton", "wait 1", "tap StageOriginal(Clone)/0", "tap YesButton", "wait 2");

		Assert.Equal(GameManager.GAME_SCENE.BATTLE_SCENE, GameManager.getInstance().getScene());
		Assert.True(Shows("PlayerLife/Life: HP 60/60") && Shows("TopMsg: 草原の入り口 Lv30 / リーダーまであと8体") && Shows("TouchMsg"));
		// Each of the three characters must stand within one unit (x and y only, through the
		// Vector2 conversion) of its PlayerPoint marker under the PlayerManager.
		Assert.All(Enumerable.Range(0, 3), i => Assert.True(Vector2.Distance(Chara(i).transform.position, PlayerManager.GetInstance().transform.Find("PlayerPoint" + i).position) < 1));
		Assert.InRange(Enemies().Length, 3, 5);
		// The timer stays stopped until an enemy is touched; the touch both starts it and makes
		// that enemy every character's target.
		Assert.False(Timer.IsStartTimer());

		EnemyMove target = TouchEnemy(run);
		Assert.True(Timer.IsStartTimer());
		Assert.All(Enumerable.Range(0, 3), i => Assert.Same(target, Chara(i).GetAttackEnemy()));
		run.Do("wait 3");
		Assert.Contains(Engine.Objects(), g => g.name == "DamageNum(Clone)" && g.activeSelf);
		Assert.DoesNotContain(Commands.Show(), l => l.EndsWith("Score: 0"));
		Assert.False(Shows("TouchMsg"));
		// Waits at most 40 × 0.5 = 20 seconds for the first kill, seen as the leader counter
		// dropping below 8, then checks that the message follows the counter.
		for (int i = 0; i < 40 && EnemyManager_Count.main.GetCount() == 8; i++) run.Do("wait 0.5");
		Assert.True(Shows("リーダーまであと" + EnemyManager_Count.main.GetCount() + "体"));
		// The timer has been counting down since the touch, so by now it must be below 57.
		Assert.True(Timer.GetTimer() < 57);

		//奥義ゲージがたまったら奥義ボタン
		Chara(0).status.SetSpecial(95);
		// SetSpecial(95) leaves the gauge short of full; up to 20 × 0.5 = 10 seconds of fighting
		// are allowed for it to reach 100.
		for (int i = 0; i < 20 && Chara(0).status.Now_Sp < 100; i++) run.Do("wait 0.5");
		Assert.Equal(5, Chara(0).SpecialSkillIndex);
		// Tapping the first character's status panel fires the special, which empties the gauge to
		// 0 at once.
		run.Do("tap PlayerBase/PlayerStatus(Clone)/0");
		Assert.Equal(0, Chara(0).status.Now_Sp);
		// The wait ends when skillBitNow equals 1 << 5 = 32, the bit for skill 5, with up to 40 ×
		// 0.1 = 4 seconds given before its name must be on screen.
		for (int i = 0; i < 40 && Chara(0).status.skillBitNow != 1 << 5; i++) run.Do("wait 0.1");
		Assert.True(Shows(": ライデンブレイク"));

		// Auto is kept in the save data, and the speed button sets Time.timeScale to 2 with the ▲▲
		// label.
		run.Do("tap AutoButton", "tap SpeedButton");
		Assert.True(SaveLoad.MySystemData.GetGameAuto() && Shows("AutoButton/Label: オート"));
		Assert.Equal(2f, Time.timeScale);
		Assert.True(Shows("SpeedButton/Label: ▲▲"));

		//重なり: 後ろのキャラと近いときだけ
		Chara(2).transform.localPosition = Chara(1).transform.localPosition + new Vector3(10, 0, 0);
		Assert.True(PlayerManager.GetInstance().isCharacterOverLap(1));
		Chara(2).transform.localPosition = Chara(1).transform.localPosition + new Vector3(200, 0, 0);
		Assert.False(PlayerManager.GetInstance().isCharacterOverLap(1));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void APartyWithAnEmptySlotGoesIntoBattleWithTheOthers()
	{
		GameRun.InTown();
		// Slot 2 of the party is emptied and saved; the new GameRun then starts from the prefs in
		// YUDORA_PREFS, so the battle is built from the saved party.
		SaveLoad.set_party_List(2, SaveLoad.PARTY_EMPTY);
		SaveLoad.SaveAll();
		GameRun run = new GameRun(Environment.GetEnvironmentVariable("YUDORA_PREFS"));
		run.Do("touch 1 1", "wait 1.5");
		SaveLoad.MySystemData.SetGameAuto(false);
		GameManager.getInstance().GetBattleManager().NowStageId = 1;
		GameManager.getInstance().GoToStageSetting();
		run.Do("wait 2");
		Assert.Equal(GameManager.GAME_SCENE.BATTLE_SCENE, GameManager.getInstance().getScene());
		// With the slot empty, GetPlayer(2) is null and only status panels 0 and 1 are buttons,
		// yet touching an enemy still starts the battle.
		Assert.Null(Chara(2));
		Assert.True(Shows("PlayerStatus(Clone)/1 [button]") && !Shows("PlayerStatus(Clone)/2 [button]"));
		TouchEnemy(run);
		run.Do("wait 3");
		Assert.True(Timer.IsStartTimer());
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheAutoButtonLetsThePartyStartAndFightAlone()
	{
		GameRun run = Battle(1);
		// No enemy is touched after auto is on: the party must start the timer by itself and,
		// within ten more seconds, kill at least one of the eight enemies before the leader.
		run.Do("tap AutoButton", "wait 5.5");
		Assert.True(Timer.IsStartTimer());
		for (int i = 0; i < 20 && EnemyManager_Count.main.GetCount() == 8; i++) run.Do("wait 0.5");
		Assert.True(EnemyManager_Count.main.GetCount() < 8);
	}

	[Fact]
	public void TheFirstQuestStartsTheBattleTutorialAndGoingHomeAfterTheFirstBossEndsIt()
	{
		GameRun run = GameRun.InTown();
		// Tutorial step 2 advances to 3 when the first quest is entered.
		SaveLoad.SetTutorialFirstHelp(2);
		GameManager.getInstance().GetBattleManager().NowStageId = 1;
		GameManager.getInstance().GoToStageSetting();
		run.Do("wait 1");
		Assert.Equal(3, SaveLoad.GetTutorialHelp());

		// Step 10 advances to 11 when materials are reset and the game goes home.
		SaveLoad.SetTutorialFirstHelp(10);
		GameManager.getInstance().InitMaterialAndGoHome();
		Assert.Equal(11, SaveLoad.GetTutorialHelp());
	}

	//勝利のダイアログを答えていく (リベンジボスはことわる)。リトライで true
	static bool AnswerVictory(GameRun run)
	{
		// Handles at most 10 dialogs: the quest-clear title means the retry question, answered
		// Yes; any Yes/No dialog before it is answered No and anything else with OK. False means
		// the clear title never came.
		for (int i = 0; i < 10; i++)
		{
			if (Shows("msgTitleLabel: クエストクリア！"))
			{
				run.Do("tap YesButton", "wait 1");
				return true;
			}
			run.Do(Shows("YesNoObj/NoButton [button]") ? "tap NoButton" : "tap OkButton", "wait 0.5");
		}
		return false;
	}

	[Fact]
	public void KillingTheLeaderWinsShowsChestItemsAndExpThenRetriesAndTheSaveKeepsLevelGoldOrbsAndExp()
	{
		GameRun run = Battle(1);
		TouchEnemy(run);
		// Up to 120 × 0.5 = 60 seconds of fighting to kill the leader after the single touch.
		for (int i = 0; i < 120 && GameManager.getInstance().getScene() == GameManager.GAME_SCENE.BATTLE_SCENE; i++) run.Do("wait 0.5");
		Assert.Equal(GameManager.GAME_SCENE.VICTORY_SCENE, GameManager.getInstance().getScene());
		Assert.False(Timer.IsStartTimer());
		Assert.Empty(Enemies());
		int level = SaveLoad.MySystemData.save_stage_level[1];
		// Level 1 becomes 2 on a normal clear or 4 on a speed clear, as the level-1 rows of the
		// theory below also show.
		Assert.True(level == 2 || level == 4);

		// Six seconds cover the victory sequence up to the treasure chest and its item window.
		run.Do("wait 6");
		Assert.Contains(Engine.Objects(), g => g.name == "EffectTreasure(Clone)");
		Assert.True(Shows("mainObj/Name: ") && Shows("G"));
		run.Do("tap mainObj/CloseButton", "wait 0.5");
		Assert.True(Shows("Chara0/Name: ゆうしゃ") && Shows("Chara0/Level: Lv1") && Shows("Chara2/AddExp: +"));
		run.Do("tap UI_EXP_RESULT(Clone)/CloseButton", "wait 0.5");
		Assert.True(Shows("msgTitleLabel: クリアボーナス"));
		Assert.True(AnswerVictory(run));

		Assert.Equal(GameManager.GAME_SCENE.BATTLE_SCENE, GameManager.getInstance().getScene());
		// The retry restarts at the new level with eight enemies to go, full HP (the prefix "HP 6"
		// matches 60/60) and a stopped timer.
		Assert.True(Shows("TopMsg: 草原の入り口 Lv" + level + " / リーダーまであと8体") && Shows("HP 6") && Shows("TouchMsg"));
		Assert.False(Timer.IsStartTimer());

		long gold = SaveLoad.MaterialData.getGold();
		// Reloading from YUDORA_PREFS proves the save already holds the level, gold and exp; orbs
		// equal level - 1, so 3 after a speed clear from level 1 to 4.
		new GameRun(Environment.GetEnvironmentVariable("YUDORA_PREFS")).Do("wait 0.1");
		Assert.Equal(level, SaveLoad.MySystemData.save_stage_level[1]);
		Assert.Equal(gold, SaveLoad.MaterialData.getGold());
		Assert.Equal(level - 1, SaveLoad.MaterialData.GetCristal());
		Assert.All(Enumerable.Range(0, 3), i => Assert.True(SaveLoad.CharaStatusData.Get_player_Exps(i) > 0));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TimeRunningOutIsGameOverTheLoseCountGiftIsSavedAtHomeAndAfterFourLossesRetryIsOffered()
	{
		GameRun run = Battle(1);
		TouchEnemy(run);
		// Subtracting the full maximum empties the timer, which turns the battle into game over
		// within a second, with the party at HP 0/60 and dead.
		Timer.AddTimer(-Timer.GetMaxTimer());
		run.Do("wait 1");
		Assert.Equal(GameManager.GAME_SCENE.GAMEOVER_SCENE, GameManager.getInstance().getScene());
		Assert.True(Shows("msgObj: GAME OVER") && Shows("HP 0/60"));
		Assert.Equal(CharaStatus.CHARA_ACT_STATUS.DEAD, Chara(1).status.act_Status);
		run.Do("wait 3");
		Assert.Empty(Enemies());
		// After three seconds the enemies are gone and the skill-book gift is offered; OK returns
		// to stage select with the battle UI closed.
		Assert.True(Shows("スキル書をやるから"));
		run.Do("tap OkButton", "wait 1");
		Assert.Equal(GameManager.GAME_SCENE.STAGE_SELECT, GameManager.getInstance().getScene());
		Assert.True(Shows("UnderUI/0/Label: クエスト"));
		Assert.False(UIManager.getInstance().is_UI_Open(UIEnum.UI_TYPE.UI_BATTLE));

		new GameRun(Environment.GetEnvironmentVariable("YUDORA_PREFS")).Do("wait 0.1");
		// The reload shows one loss counted and GetSkillBock(0) at 3.
		Assert.Equal(1, SaveLoad.GetLose());
		Assert.Equal(3, SaveLoad.MaterialData.GetSkillBock(0));

		run = Battle(1);
		// With four losses on record, the next game over offers a retry on its second button;
		// retrying restarts at full HP and raises the count to 5.
		SaveLoad.MySystemData.loseNum = 4;
		TouchEnemy(run);
		Timer.AddTimer(-Timer.GetMaxTimer());
		run.Do("wait 4");
		Assert.True(Shows("TwoButton/Label: リトライ"));
		run.Do("tap TwoButton", "wait 1");
		Assert.Equal(GameManager.GAME_SCENE.BATTLE_SCENE, GameManager.getInstance().getScene());
		Assert.True(Shows("HP 60/60") && Shows("TouchMsg"));
		Assert.Equal(5, SaveLoad.GetLose());

		// クエストから選んだステージでも負けて町へ: 町でクエストを閉じてもゲームオーバーは出ない
		TouchEnemy(run);
		Timer.AddTimer(-Timer.GetMaxTimer());
		// Losses six and seven: the third button plus the quest-window taps start a new battle,
		// and the first button goes home before the quest window is opened and closed.
		run.Do("wait 4", "tap ThreeButton", "tap NormalButton", "wait 0.5", "tap StageOriginal(Clone)/0", "tap YesButton", "wait 2");
		TouchEnemy(run);
		Timer.AddTimer(-Timer.GetMaxTimer());
		run.Do("wait 4", "tap OneButton", "wait 2", "tap UnderUI/0", "wait 2", "tap UI_TOP_STAGE_SEL(Clone)/CloseButton");
		Assert.False(Shows("無念"));
		Assert.Equal(7, SaveLoad.GetLose());
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void SkillChoiceTakesTheStrongestLearnedSkillOutOfDelayWithItsPowerAndAwakening()
	{
		GameRun run = Battle(1);
		CharaBase braver = Chara(0);
		SaveSystemData save = SaveLoad.MySystemData;
		// With nothing learned SelectSkill returns 0; with 2, 3 and 5 learned it returns 3, so
		// skill 5, the special, is not picked this way.
		Assert.Equal(0, braver.SelectSkill());
		save.skill_Levels[0, 2] = 1;
		save.skill_Levels[0, 3] = 1;
		save.skill_Levels[0, 5] = 1;
		Assert.Equal(3, braver.SelectSkill());
		// A 5-second delay on skill 3 drops the choice to 2 and reserving 2 drops it to 0; once
		// the timer has run 5.1 seconds the delay is over and 3 comes back.
		braver.status.setSkillDelay(5f, 3);
		Assert.Equal(2, braver.SelectSkill());
		braver.status.AddSkillReservationList(2);
		Assert.Equal(0, braver.SelectSkill());
		Timer.StartTimerMove();
		run.Do("wait 5.1");
		Assert.Equal(3, braver.SelectSkill());

		// Skill power matches the damage figure the skill UI takes from SaveLoad.
		Assert.Equal(SaveLoad.GetSkillUIDamage(3, SkillStatusFixingManager.CHARA_KIND.CHARA_BRAVER), braver.GetSkillPower(3));
		Assert.Null(braver.CreateAwakening(3));
		// Awakening stays null until its level is set; level 2 on skill 3 gives a defence down
		// with val 21 and per 17, not special, while skill 5 gives a special one.
		save.skill_Awakening[0, 3] = 2;
		save.skill_Awakening[0, 5] = 1;
		AddHitDataBase awakening = braver.CreateAwakening(3);
		Assert.Equal(SkillFixingBase.AWAKENING_SKILL_KIND.DEF_DOWN, awakening.awakeningKind);
		Assert.Equal(21f, awakening.val);
		Assert.Equal(17f, awakening.per);
		Assert.False(awakening.IsSpecial);
		Assert.True(braver.CreateAwakening(5).IsSpecial);

		//会心は当たった敵ごとに: 多段ヒットの次の敵に倍率が重ならない
		AddHitDataBase critical = new AddHitDataBase();
		critical.SetAwakeningData(SkillFixingBase.AWAKENING_SKILL_KIND.CRITICAL, 200, 100);
		EnemyMove[] enemies = Enemies();
		long[] hps = enemies.Select(e => e.Status.hp).ToArray();
		// One hit of power 10 over a 2000 × 2000 area carries the critical; exactly three enemies
		// must lose HP, each by at most 22 × (1 + damgeAddPar) + 1, a cap that a multiplier
		// carried over from one enemy to the next would push later enemies past.
		HitManager.GetInstance().hitAdd(braver, Vector3.zero, 10, new Vector2(2000, 2000), false, EnemyStatus.DEAD_TYPE.STRAIGHT, Vector3.zero, Vector3.zero, 3, 0.5f).AwakeningHitDataBase = critical;
		run.Do("wait 0.1");
		Assert.Equal(3, Enumerable.Range(0, enemies.Length).Count(i => hps[i] > enemies[i].Status.hp));
		Assert.All(Enumerable.Range(0, enemies.Length), i => Assert.InRange(hps[i] - enemies[i].Status.hp, 0, (long)(22 * (1 + enemies[i].Status.damgeAddPar)) + 1));
	}

	[Fact]
	public void EnemyAttacksWhenItsGageFillsAndStunStopsItAttackDownLowersItToTwoThirdsDefenceDownDoublesDamage()
	{
		GameRun run = Battle(1);
		Timer.StartTimerMove();
		// Every enemy first gets an attack with weapon values 0 and 0, then enemy 0 a real one
		// with 5 and 1 and its power raised to level 100, so only its hit can cost time.
		foreach (EnemyMove e in Enemies()) e.EnemyAttack.StartEnemyAttack(false, 1f, new EnemyWeapon.EnemyWeaponStatus(0f, 0));
		EnemyMove enemy = Enemies()[0];
		enemy.EnemyAttack.StartEnemyAttack(true, 1f, new EnemyWeapon.EnemyWeaponStatus(5f, 1));
		enemy.EnemyAttack.PowerAddToLevel(100);
		float before = Timer.GetTimer();
		run.Do("wait 0.5");
		// Half a second in, its gauge is about half full and the timer has fallen by about 0.5;
		// after 1.1 seconds the attack has landed, the timer is down 11 to 11.2 in all, and some
		// character is in the damage state.
		Assert.InRange(enemy.transform.Find("EnemyAttackGages(Clone)/gage").localScale.x, 0.4f, 0.6f);
		Assert.InRange(before - Timer.GetTimer(), 0.4f, 0.6f);
		run.Do("wait 0.6");
		Assert.InRange(before - Timer.GetTimer(), 11f, 11.2f);
		Assert.Contains(PlayerManager.GetInstance().getPlayers(), c => c.status.act_Status == CharaStatus.CHARA_ACT_STATUS.DAMAGE);
		Assert.Contains(Engine.Objects(), g => g.name == "HitImpact(Clone)" && g.activeSelf);

		EnemyBadStatus bad = enemy.EnemyBadStatusManager;
		// A 1.5-second stun: at 1.4 seconds the enemy is stunned with its star shown while the
		// timer keeps running, and at 1.6 it is over.
		bad.AddBadStatusAndEffect(new EnemyBadStatus.BadStatus(Chara(0), SkillFixingBase.AWAKENING_SKILL_KIND.STAN, 1.5f, 0), enemy.transform.position);
		before = Timer.GetTimer();
		run.Do("wait 1.4");
		Assert.True(bad.isStan && enemy.transform.Find("EnemyStanStar(Clone)").gameObject.activeSelf);
		Assert.InRange(before - Timer.GetTimer(), 1.3f, 1.5f);
		run.Do("wait 0.2");
		Assert.False(bad.isStan);

		for (int i = 0; i < 3; i++)
		{
			bad.AddBadStatusAndEffect(new EnemyBadStatus.BadStatus(Chara(0), SkillFixingBase.AWAKENING_SKILL_KIND.ATK_DOWN, 10, 20), Vector3.zero);
			bad.AddBadStatusAndEffect(new EnemyBadStatus.BadStatus(Chara(0), SkillFixingBase.AWAKENING_SKILL_KIND.DEF_DOWN, 8, 40), Vector3.zero);
			// Attack down 20 turns 10 into 8 once; a second stack gives 6.667, two thirds, and a
			// third stays there. Defence down 40 adds 40 per stack to 100 damage, 140 then 180,
			// capped at 200.
			Assert.Equal(new[] { 8f, 6.667f, 6.667f }[i], bad.CalculationBadStatusAttack(10f), 3);
			Assert.Equal(new[] { 140, 180, 200 }[i], bad.CalculationBadStatusAddDamage(100));
		}
		Assert.True(Shows("textBase/label: 防御力ダウン"));
		run.Do("wait 8.5");
		// After 8.5 more seconds the 8-second defence down is over (100 again) while the 10-second
		// attack down is still on.
		Assert.Equal(100, bad.CalculationBadStatusAddDamage(100));
		Assert.True(bad.isAtkDown);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void EffectsAreReusedOnceEndedAndAProjectileCarriesItsHitIntoAnEnemyForTheSkillPower()
	{
		GameRun run = Battle(1);
		EffectMain a = EffectManager.main.EffectCreate(EffectConst.EFFECT_TYPE.Impuct);
		// A second request while the first Impuct effect is live gets a new object; after
		// InitEffect the first is handed out again, and 0.6 seconds later it is inactive.
		Assert.NotSame(a, EffectManager.main.EffectCreate(EffectConst.EFFECT_TYPE.Impuct));
		a.InitEffect();
		Assert.Same(a, EffectManager.main.EffectCreate(EffectConst.EFFECT_TYPE.Impuct));
		run.Do("wait 0.6");
		Assert.False(a.gameObject.activeSelf);

		//フラッシュ: FadeOut で濃くしたあと FadeIn で薄めて終わる
		Flash flash = EffectManager.main.EffectCreate(EffectConst.EFFECT_TYPE.Flash) as Flash;
		SpriteRenderer flashSprite = flash.transform.Find("sprite").GetComponent<SpriteRenderer>();
		flash.FlashSetting(Flash.FLASH_TYPE.FadeOut);
		run.Do("wait 2");
		// FadeOut reaches full alpha within 2 seconds; FadeIn is partway after 0.5 seconds and the
		// flash is inactive by 2.5.
		Assert.Equal(1f, flashSprite.color.a);
		flash.FlashSetting(Flash.FLASH_TYPE.FadeIn);
		run.Do("wait 0.5");
		Assert.InRange(flashSprite.color.a, 0.1f, 0.9f);
		run.Do("wait 2");
		Assert.False(flash.gameObject.activeSelf);

		// No new enemies spawn and all but one are erased, so the projectile can only hit that
		// one.
		EnemyManager.getInstance().SetNotCreateFlag(true);
		EnemyMove enemy = Enemies()[0];
		foreach (EnemyMove other in Enemies().Skip(1)) other.setErase();
		long hp = enemy.Status.hp;
		EffectMain hadou = EffectManager.main.EffectCreate("Hadou");
		hadou.SetCharaData(Chara(0), 100, null);
		// Placed 200 units left of the enemy, the Hadou hit object must move right within 0.1
		// seconds, then within 0.6 seconds deal 100 to 110 times (1 + damgeAddPar) and end; the
		// same damage is counted as character 0's item exp.
		hadou.transform.localPosition = enemy.transform.position - new Vector3(200, 0, 0);
		run.Do("wait 0.1");
		Assert.True(hadou.getHitObj().transform.localPosition.x > enemy.transform.position.x - 200);
		run.Do("wait 0.5");
		float rate = 1 + enemy.Status.damgeAddPar;
		Assert.InRange(hp - enemy.Status.hp, (long)(100 * rate), (long)(110 * rate) + 1);
		Assert.False(hadou.gameObject.activeSelf);
		Assert.Equal(hp - enemy.Status.hp, PlayerManager.GetInstance().GetPlayer(0).status.GetItemAddExp());
	}

	/// <summary>
	/// Rows are stage level, share of timer left, expected next level and drop count: the rise is
	/// 1, 2, 4 and 5 at levels 1, 30, 100 and 300, tripled with a full timer (1 → 4, 300 → 315),
	/// which also gives 6 drops against 2.
	/// </summary>
	[Theory]
	[InlineData(1, 1f, 4, 6)]
	[InlineData(1, 0.5f, 2, 2)]
	[InlineData(30, 0.5f, 32, 2)]
	[InlineData(100, 0.5f, 104, 2)]
	[InlineData(300, 1f, 315, 6)]
	public void VictoryRaisesTheStageLevelByItsLevelAndASpeedClearTriplesLevelAndDropsAndGivesOneAndAHalfTimesTheExp(int level, float life, int next, int drops)
	{
		Battle(1, level);
		// life 1 takes nothing off the timer, 0.5 takes half of its maximum.
		Timer.AddTimer(-Timer.GetMaxTimer() * (1 - life));
		PlayerManager.GetInstance().AddScore(0, 1000);
		GameManager.getInstance().StartVictory();
		Assert.Equal(GameManager.GAME_SCENE.VICTORY_SCENE, GameManager.getInstance().getScene());
		Assert.Equal(next, SaveLoad.MySystemData.save_stage_level[1]);
		Assert.Equal(drops, UIManager.getInstance().GetItemResultData().Count);
		// Exp is the 1000 score plus the exp-up percent of the dropped items, times 1.5 on a
		// full-timer clear: with 10% that is 1100, or 1650; the int casts truncate.
		long exp = 1000 + (int)(1000 * GameManager.getInstance().specialItemDataBase.GetExpUp() / 100f);		//ドロップしたどうぐの経験値アップ込み
		Assert.Equal(life == 1f ? (int)(exp * 1.5f) : exp, SaveLoad.CharaStatusData.Get_player_Exps(0));
	}

	[Fact]
	public void TheFirstVictoryGoesHomeAtTutorialEightWithTheNewBattlePointAndTheRankingButtonOffWithoutTheLists()
	{
		GameRun run = Battle(1);
		// Tutorial step 3 before the first victory must end at 8 once the result windows are
		// closed, within at most 30 rounds of taps until stage select.
		SaveLoad.SetTutorialFirstHelp(3);
		long before = SaveLoad.CalculationBattlePoint();
		PlayerManager.GetInstance().AddScore(0, 5000);
		GameManager.getInstance().StartVictory();
		for (int i = 0; i < 30 && GameManager.getInstance().getScene() != GameManager.GAME_SCENE.STAGE_SELECT; i++)
		{
			run.Do("wait 1", "tap mainObj/CloseButton", "tap UI_EXP_RESULT(Clone)/CloseButton", "tap OkButton");
		}
		Assert.Equal(8, SaveLoad.GetTutorialHelp());
		Assert.True(SaveLoad.CalculationBattlePoint() > before && Shows("BattlePointLabel: 戦闘力 " + SaveLoad.CalculationBattlePoint()));
		// The fifth bottom tab must be refused as disabled.
		Assert.Contains("refused: UnderUI/4 is disabled", run.Do("tap OkButton", "tap UnderUI/4"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void KillsPayGoldScaledByLevelAndClearsTreasureBoxesTakeOneDamageAndGiveOrbsAndCountTowardsTheLeader()
	{
		GameRun run = Battle(1, 50);
		// Ten stage clears are recorded, then a custom stage whose enemies are BattleTreasure3
		// boxes with a Slime1 leader starts in the current battle.
		SaveLoad.MySystemData.setSaveData(SaveLoad.SAVE_KIND.KIND_STAGE_CLEAR, 10);
		StageDataBase stage = new StageDataBase();
		stage.stageName = "宝の部屋";
		stage.enemyList = new System.Collections.Generic.List<EnemyStatus.ENEMY_TYPE> { EnemyStatus.ENEMY_TYPE.BattleTreasure3 };
		stage.leader = EnemyStatus.ENEMY_TYPE.Slime1;
		EnemyManager.getInstance().StartStageEnemy(stage);
		run.Do("wait 2.5");
		EnemyMove box = Enemies().First(e => e.Status.typeEnemy == EnemyStatus.ENEMY_TYPE.BattleTreasure3);
		// At level 50 the box has 15 HP, 1110 to 1850 gold and 1 or 2 orbs; each 500-power hit
		// deals exactly 1, so the 15th kills it.
		Assert.Equal(15, box.Status.maxHp);
		Assert.InRange(box.Status.gold, 1110, 1850);
		long gold = SaveLoad.MaterialData.getGold(), orbs = SaveLoad.MaterialData.GetCristal(), boxGold = box.Status.gold, boxOrbs = box.Status.Cristal;
		Assert.InRange(boxOrbs, 1, 2);
		int damage;
		for (int i = 0; i < 15; i++)
		{
			box.EnemyDamageManager.DamageExecution(out damage, 500, 0, true, EnemyStatus.DEAD_TYPE.STRAIGHT);
			Assert.Equal(1, damage);
		}
		Assert.True(box.getDead());
		// Gold rises by the box's gold plus a tenth of it, integer-divided: 1500 gives 1650.
		Assert.Equal(gold + boxGold + boxGold / 10, SaveLoad.MaterialData.getGold());
		Assert.Equal(orbs + boxOrbs, SaveLoad.MaterialData.GetCristal());
		Assert.Contains(Engine.Objects(), g => g.GetComponent<ItemMove>() != null && g.activeSelf);
		// The box drops an item and counts toward the leader, 8 down to 7.
		Assert.Equal(7, EnemyManager_Count.main.GetCount());
		Assert.True(Shows("リーダーまであと7体"));
		// GetBaseLife(27) is 3000; AddLifeStageVal raises 1000 to 1500 on a RANDOM stage and to
		// 2000 on a RAID one.
		Assert.Equal(3000, EnemyManager.GetBaseLife(27));
		stage.rank = StageDataBase.STAGE_RANK.RANDOM;
		Assert.Equal(1500, EnemyManager.AddLifeStageVal(stage, 1000));
		stage.rank = StageDataBase.STAGE_RANK.RAID;
		Assert.Equal(2000, EnemyManager.AddLifeStageVal(stage, 1000));
	}

	[Fact]
	public void AnAutoVictoryOnARevengeStageLeavesTheMovieOfferToThePlayer()
	{
		// With auto on, the victory on stage 250 waits up to 40 seconds for the double-reward
		// offer; six more seconds show it stays open until Yes opens the item result.
		GameRun run = Battle(250);
		SaveLoad.MySystemData.SetGameAuto(true);
		BossManager.getInstance().InitBoss();
		GameManager.getInstance().StartVictory();
		for (int i = 0; i < 80 && !Shows("報酬二重取り！"); i++) run.Do("wait 0.5");
		run.Do("wait 6");
		Assert.True(Shows("msgTitleLabel: 報酬二重取り！"));
		Assert.Equal(GameManager.GAME_SCENE.VICTORY_SCENE, GameManager.getInstance().getScene());
		run.Do("tap YesButton", "wait 1");
		Assert.True(Shows("mainObj/Name: "));
		Assert.Empty(Engine.Exceptions);
	}
}
