/*
 * Extends EnemyMove for enemies whose display name is set by their type, and adds a boss finish on
 * death. CreateData builds the base data first, then clears the name and sets it from the enemy
 * type. Types with no case, such as NONE, Boss and Leader, end up with an empty name. dead returns
 * at once if the status is already DEAD. For an enemy with the NORMAL_BOSS condition it plays an
 * explosion at the enemy's position, and only in the battle scene does it remove all enemies and
 * start the victory sequence.
 */
using UnityEngine;

public class EnemyLeader : EnemyMove {

	public EnemyLeader(){

	}

	public override void CreateData(EnemyStatus.ENEMY_TYPE type,float strong,float size = 1, EnemyStatus.ENEMY_CONDITION condition = EnemyStatus.ENEMY_CONDITION.NORMAL){
		//基本データ作り
		base.CreateData(type,strong,size,condition);
		// The name is reset before the switch appends to it, so the += below never builds on a
		// name left by the base data or by an earlier call.
		Status.name = string.Empty;

		switch(type){
		case EnemyStatus.ENEMY_TYPE.Slime1:
			Status.name += "スライム";
			break;
		case EnemyStatus.ENEMY_TYPE.Slime2:
			Status.name += "ブルースライム";
			
			break;
			
		case EnemyStatus.ENEMY_TYPE.Slime3:
			Status.name += "EXPスライム";
			
			break;
		case EnemyStatus.ENEMY_TYPE.GoldSlime:
			Status.name += "ゴールドスライム";
			
			break;
		case EnemyStatus.ENEMY_TYPE.Ghost1:
			Status.name += "ゴースト";
			break;
		case EnemyStatus.ENEMY_TYPE.Ghost2:
			Status.name += "レイス";
			break;
			
		case EnemyStatus.ENEMY_TYPE.Ghost3:
			Status.name += "レッドリッチ";
		
			break;
		case EnemyStatus.ENEMY_TYPE.Skal:
			Status.name +="スカルナイト";
			
			break;
		case EnemyStatus.ENEMY_TYPE.BattleTreasure1:
			Status.name +="粗末な箱";
			break;
		case EnemyStatus.ENEMY_TYPE.BattleTreasure2:
			Status.name +="金の宝箱";
			break;
		case EnemyStatus.ENEMY_TYPE.BattleTreasure3:
			Status.name +="オーブの箱";
			break;
			
		case EnemyStatus.ENEMY_TYPE.Snake:
			Status.name +="大蛇";
			break;
		case EnemyStatus.ENEMY_TYPE.PoisonMushroom:
			Status.name +="毒キノコ";
			break;
			
		case EnemyStatus.ENEMY_TYPE.Moai:
			Status.name +="モアイ";
			break;
			
		case EnemyStatus.ENEMY_TYPE.Golem:
			Status.name +="ゴーレム";
			
			break;
		case EnemyStatus.ENEMY_TYPE.Squid:
			Status.name +="イカ";
			
			break;
			
		case EnemyStatus.ENEMY_TYPE.Shark:
			Status.name +="シャーク";
			break;
		case EnemyStatus.ENEMY_TYPE.Mandragora:
			Status.name +="マンドラゴラ";
			break;
			
		case EnemyStatus.ENEMY_TYPE.DeadTree:
			Status.name +="デッドツリー";
			break;
			
		case EnemyStatus.ENEMY_TYPE.Gargoyle:
			Status.name +="ガーゴイル";
			break;
		case EnemyStatus.ENEMY_TYPE.Chimera:
			Status.name +="キメラ";
			break;
		case EnemyStatus.ENEMY_TYPE.Lich:
			Status.name +="リッチ";
			break;
			
			
			
		}
	}

	public override void dead(){
		if(Status.nowStatus == EnemyStatus.NOW_STATUS.DEAD) return;
		base.dead();
		
		
		// Only NORMAL_BOSS enemies get this finish; BOSS and NORMAL enemies end with the base
		// death alone.
		if(Status.condition == EnemyStatus.ENEMY_CONDITION.NORMAL_BOSS){
			/////ボス 死に方処理 今はエフェクトバク発生のみ
			EffectManager.main.EffectOff();
			EffectMain effect = EffectManager.main.EffectCreate(EffectConst.EFFECT_TYPE.Bom);
			effect.transform.position = transform.position;
			if( GameManager.getInstance().getScene() == GameManager.GAME_SCENE.BATTLE_SCENE){
				EnemyManager.getInstance().EnemyAllDelete();
				
				
				GameManager.getInstance().StartVictory();
			}
		}
		
	}
}
