/*
 * Holds one enemy's battle values and state flags; its only behaviour is SettingMaxHp.
 */
using UnityEngine;

public class EnemyStatus {

	public enum ENEMY_CONDITION{
		NORMAL,
		NORMAL_BOSS,//雑魚のボス
		BOSS//本当のボス
	}
	
	public enum ENEMY_TYPE{
		NONE,
		Slime1,
		Slime2,
		Slime3,
		Ghost1,
		Ghost2,
		Ghost3,
		GoldSlime,
		BattleTreasure1,
		BattleTreasure2,
		BattleTreasure3,
		Skal,
		Boss,
		Leader,
		Snake,
		PoisonMushroom,
		Moai,
		Golem,
		Squid,
		Shark,
		Mandragora,
		DeadTree,
		Gargoyle,
		Chimera,
		Lich,
	}
	
	
	public enum DEAD_TYPE{
		NONE,
		UPPER,//siturikae
		UNDER,
		STRAIGHT,
		STRAIGHT_L,
		RANDOM,
		BOUND,
		COLD,
		HOT,
		
	}
	
	public enum NOW_STATUS{
		NORMAL,
		DAMAGE,
		DEAD,
		HOLD
	}

	public long maxHp{get;private set;}
	
	public string name = string.Empty;
	public long hp = 1;
	public long gold = 1;
	public long Cristal;
	public long score{get;private set;}
	public float size = 1.0f;
	public float deadScaleVal = 1.0f;
	
	/// <summary>
	/// A fraction added to incoming damage, for example 0.2 for +20%. EnemyMove_Damage makes every
	/// hit deal 1 when this is -1 or lower.
	/// </summary>
	public float damgeAddPar;
	
	public int sort_id;
	
	public bool pushEnd;
	public bool nowDead;
	
	public bool IsHiding;
	
	public ENEMY_CONDITION condition ;
	public DEAD_TYPE DeadType = DEAD_TYPE.NONE;
	public ENEMY_TYPE typeEnemy = ENEMY_TYPE.NONE;
	public NOW_STATUS nowStatus = NOW_STATUS.NORMAL;
	
	/// <summary>
	/// Sets maximum and current hp together and makes the kill score equal to the maximum hp.
	/// </summary>
	public void SettingMaxHp(long val){
		maxHp = val;
		hp = val;
		score = maxHp;
	}
	
}
