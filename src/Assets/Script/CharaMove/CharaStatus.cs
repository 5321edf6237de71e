/*
 * Holds one character's battle state: its action state, current skill bit, per-skill delays,
 * special points (SP), a first-in-first-out queue of reserved skills and earned experience.
 * BattleDataInit must run before any delay lookup, since SkillDelay is null until then. After
 * that, TimeToStatusChange ticks delays down and adds SP each frame. PlaySpecialSkill queues the
 * special skill, empties SP and blocks gains until notAddSpecialRelease counts the block down.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// キャラクターステータス
/// </summary>
public class CharaStatus
{
	public enum CHARA_TARGET{
		BOSS_TARGET,			// ボスターゲット
		NEAR_TARGET,			// 近い敵
		FOR_TARGET,				// 遠い敵
		RANDOM_TARGET,			// ランダム	
	};

	public enum ACT_DEAD_TYPE { 
		BLOW,				// 吹っ飛ぶ
		UNDER				// 沈む
	};

	private CharaBase _charaBase;
	
    /// <summary>
    /// ターゲットの種類
    /// </summary>
	public CharaStatus.CHARA_TARGET targetType;

	public enum CHARA_ACT_STATUS
	{
		FIRST,					// 最初の状態
		MOVE_START_POINT,		// キャラクター開始地点移動
		NORMAL,					// 通常移動
		DASH_TARGET,			// ターゲット時移動
		OVERLAP_MOVE,			// オーバーラップ中移動
		TARGET_POINT,			// ターゲットポジション移動
		KAMAE,					// 構え状態
		ACTION,					// 戦闘移動
		TURN,					// 回転振り向き
		DEAD,					// 死亡
		DAMAGE,					// ダメージ行動
		SKILL_WAIT,             //スキル発動中
	}

	// キャラクターのステータス
	public CHARA_ACT_STATUS	act_Status;

	/// <summary>
	/// APIから受け取ってきたスキルデータ
	/// </summary>
	public long skillBit;				// 現在のスキルビット一時保存
	public long skillBitNow;			// 現在のスキルビット

	private List<int> _stackSkillReservationList = new List<int> ();

    /// <summary>
    /// スキルディレイ
    /// </summary>
	public float[] SkillDelay { get; private set; }

	/// <summary>
	/// 現在のＳＰ	
	/// </summary>
	public float Now_Sp { get; private set; }

	/// <summary>
	/// 何番目プレイヤー
	/// </summary>
	public int	 charaIndex;

	/// <summary>
	/// SP加算を禁止
	/// </summary>
	public bool notAddSpecial;

	public float notAddSpecialTimer;

	public CharaStatus(CharaBase charabase){
		_charaBase = charabase;
	}

    /// <summary>
    /// 現在ディレイ中でもスキルを使用できるかどうか
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
	public bool SkillUseOk (int index){
		// index must be 0 to 24 once BattleDataInit has sized the array; any positive remaining
		// delay blocks use.
		if (SkillDelay [index] > 0f) {
			return false;
		}
		return true;
	}

    /// <summary>
    /// スキル予約をしてよいかどうかのチェック
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
	public bool SkillSelectOk( int index ){
		if (!SkillUseOk (index)) {
			return false;
		}
		// Rejecting an index already queued keeps this path from reserving a skill twice;
		// AddSkillReservationList itself accepts duplicates.
		if (_stackSkillReservationList.Contains(index)) {
			return false;
		}
		return true;
	}
	
    /// <summary>
    /// ディレイ設定
    /// </summary>
    /// <param name="index"></param>
    /// <param name="delay"></param>
    public void setSkillDelay(float delay, int index){
		SkillDelay[index] = delay;
	}

	public void BattleDataInit(){
		SkillDelay = new float[ 25 ];
		// SetSpecial bypasses addSp, so the starting value is neither clamped nor reported to
		// PlayerManager.
		if ( SaveLoad.GetTutorialHelp () <= 3 ){			// チュートリアル用にSP８０からスタート
			SetSpecial ( 80 );
		}else SetSpecial ( UnityEngine.Random.Range( 0f, 50f ) );
		_stackSkillReservationList.Clear ();
	}

	public void SetSpecial( float val ){
		Now_Sp = val;
	}

	public void addSp( float sp ){
		if ( notAddSpecial)				return;
		Now_Sp += sp;
		// SP is capped at 100, and every accepted gain is reported to PlayerManager for this
		// charaIndex.
		if (Now_Sp >= 100f) {
			Now_Sp = 100f;
		}
		PlayerManager.GetInstance ().upDateSpecial(charaIndex);
	}

	/// <summary>
	/// SP加算禁止の解除
	/// </summary>
	public void notAddSpecialRelease(){
		if (notAddSpecial) {
			notAddSpecialTimer -= Time.deltaTime;
			if (notAddSpecialTimer <= 0){
				notAddSpecialTimer = 0;
				notAddSpecial = false;
			}
		}
	}

	public void PlaySpecialSkill(){
		AddSkillReservationList(_charaBase.SpecialSkillIndex);
        notAddSpecial = true;
		// The block lasts as long as the special skill's fixing delay.
		notAddSpecialTimer = _charaBase.skillFixingStatus.getSkillFixingDelay ( _charaBase.SpecialSkillIndex );
		SetSpecial(0);
 	}

	/// <summary>
	/// 時間に関係するステータス変化
	/// </summary>
	public void TimeToStatusChange(){
		if (SkillDelay == null) {
			return;
		}
		for (int i = 0; i < SkillDelay.Length; i++) {
			if ( SkillDelay [i] > 0) {
				// Delays may end slightly below zero, which SkillUseOk still treats as ready.
				SkillDelay [i] -= Time.deltaTime;
			}
		}
		float addSpec = 3f;
		BattleTimer Timer = GameManager.getInstance().GetBattleManager().GetBattleTimer();
		// Later checks override earlier ones. With a maximum of 90 and 40 remaining, 40 ≤ 60 gives
		// 5, 40 ≤ 45 gives 6, and 40 > 22.5 keeps the rate at 6 SP per second.
		if (Timer.GetTimer () <= (Timer.GetMaxTimer()/3f*2f))		addSpec = 5f;
		if (Timer.GetTimer () <= (Timer.GetMaxTimer()/2f))		addSpec = 6f;
		if (Timer.GetTimer () <= (Timer.GetMaxTimer()/4f))		addSpec = 7f;
		addSp (Time.deltaTime * addSpec);
	}

    private long exp;
    public void AddExp(long exp)
    {
        this.exp += exp;
    }
    public long GetItemAddExp()
    {
        // The item bonus is a percentage truncated to an int: exp 250 with a bonus of 10 gives
        // 275. The stored exp is not changed.
        long addExp = exp + (int)(exp * GameManager.getInstance().specialItemDataBase.GetExpUp()/100f);
        return addExp;
    }

    public void InitExp()
    {
        this.exp = 0;
    }

    /// <summary>
    /// リザベーションリストへスキルを保管
    /// </summary>
    /// <param name="index"></param>
    public void AddSkillReservationList( int index){
		_stackSkillReservationList.Add (index);
	}
	
	/// <summary>
	/// スキルが発動したのでリザベーションリストから削除
	/// </summary>
	/// <param name="index"></param>
	public void RemoveSkillReservationList(int index){
		// List.Remove drops only the first matching entry and ignores an index that is not queued.
		_stackSkillReservationList.Remove ( index );
	}

	/// <summary>
	/// 次のスキル発動要求を受け取る
	/// </summary>
	/// <returns>The get skill reservation.</returns>
	public int NextSkillResercationToRemove(){
		// Returns the oldest reservation after removing it, or -1 when the queue is empty.
		if (_stackSkillReservationList.Count >= 1 ){
			int index = _stackSkillReservationList[0];
			_stackSkillReservationList.Remove (index);
			return index;
		}
		return -1;
	}

}
