/*
 * Applies hits to one enemy and plays its reaction. DamageExecution scales the attack, awards
 * score and subtracts hp. On a kill it pays out gold, crystals and score and returns true.
 * Otherwise it refreshes the boss life gauge and calls DamageHitCountSetting, which raises a hit
 * counter and starts a reaction. DamageMove counts down with Time.deltaTime. For ordinary enemies
 * it plays knock-back, shake and recoil; for bosses it only waits one second. Either way it then
 * clears the counter and returns the status to NORMAL.
 */
using UnityEngine;

public class EnemyMove_Damage 
{
	private int damageScene = 0;
	/// <summary>
	/// Counts hits landed since the last reset; each one adds a thirtieth to later damage and
	/// shortens the knock-back.
	/// </summary>
	private int _damage_HitPluse;
	
	private EnemyMove _enemyMove;
	private EnemyStatus _enemyStatus;
	private EnemyAnimeBase _animeBase;
	
	private float damageTimer;
	
	public EnemyMove_Damage(EnemyMove enemy,EnemyStatus status,EnemyAnimeBase animeBase)
	{
		_enemyMove = enemy;
		_enemyStatus = status;
		_animeBase = animeBase;
	}
	
	public bool DamageExecution(out int damNum,int attack,int charaIndex,bool Dead,EnemyStatus.DEAD_TYPE deadType)
	{
		damNum = attack;
		GameManager gm = GameManager.getInstance();
		// With damgeAddPar at 0.2, an attack of 100 becomes 120, and then a random bonus bounded
		// by a tenth of that, 12, is added.
		damNum += (int)(damNum * _enemyStatus.damgeAddPar);
        damNum += Library.getRandomInt(0, damNum / 10);
        if (gm.getScene() == GameManager.GAME_SCENE.GAMEOVER_SCENE || gm.getScene() == GameManager.GAME_SCENE.VICTORY_SCENE)
        {
            return false;
        }

		if(_enemyStatus.typeEnemy != EnemyStatus.ENEMY_TYPE.Boss){
			_enemyStatus.DeadType = deadType;
			_animeBase.setColor(new Color(1,0.5f,0.5f,1));
		}
		
		
		//ダメージの計算
		damNum= damNum + (damNum * _damage_HitPluse)/30;
		// The hit-count bonus turns 100 into 110 after three hits (100 + 300/30), and a weak-point
		// target then takes five times that.
		if(_enemyMove.targetWeak)
			damNum = damNum * 5;
		
		int friendAdd = gm.specialItemDataBase.GetAddDamage((int)PlayerManager.GetInstance().GetPlayer(charaIndex).charakind);
		if( friendAdd >= 1){
			//damage
			damNum = damNum + Random.Range(0,gm.specialItemDataBase.GetAddDamage((int)PlayerManager.GetInstance().GetPlayer(charaIndex).charakind));
			
		}
		damNum = _enemyMove.EnemyBadStatusManager.CalculationBadStatusAddDamage(damNum);
		// A damgeAddPar of -1 or lower forces exactly 1 damage, overriding every modifier before
		// it.
		if(_enemyStatus.damgeAddPar <= -1 )
			damNum = 1;
		_enemyMove.damgeHit();
		
		
		
		// Score is the hp actually removed: an overkill hit scores only the remaining hp, and an
		// enemy already at 0 scores nothing.
		long addScore = 0;
		if(_enemyStatus.hp <= 0){
			
		}else if(damNum >= _enemyStatus.hp){
			addScore = _enemyStatus.hp;
		}else{
			addScore = damNum;
		}
		
		//プレイヤースコアを加え表示する
		PlayerManager.GetInstance().AddScore(charaIndex,addScore);
		UI_Battle_CharaStatus.main.AddScore(charaIndex,addScore);
		
		_enemyStatus.hp -= damNum;
		
		bool isBossFlag = false;
		if(_enemyStatus.condition == EnemyStatus.ENEMY_CONDITION.NORMAL_BOSS || 
		   _enemyStatus.condition == EnemyStatus.ENEMY_CONDITION.BOSS){
			isBossFlag = true;
		}
		
		if(_enemyStatus.hp <= 0){
			_enemyStatus.hp = 0;
		}
		
		// Rewards and death need both a lethal hit and the caller's Dead flag; with Dead false the
		// enemy stays alive at 0 hp.
		if(_enemyStatus.hp <= 0 && Dead){
            long addgold = SaveLoad.MaterialData.CalculationAddGold(_enemyStatus.gold,100);
			SaveLoad.MaterialData.addGold(addgold);
			
			ItemManager.getInstance().createItem(_enemyMove.transform.position,(int)addgold,ItemMove.ITEM_TYPE.GOLD);
			
			if(_enemyStatus.Cristal >= 1){
				SaveLoad.MaterialData.AddCristal(_enemyStatus.Cristal);
				ItemManager.getInstance().createItem(_enemyMove.transform.position,(int)_enemyStatus.Cristal,ItemMove.ITEM_TYPE.CRISTAL);
			}
			
			gm.VictoryManagerBase.AddScore(_enemyStatus.score);
			_enemyMove.dead();
			if(isBossFlag){
				UI_Battle.main.SettingMaxLife(_enemyStatus.maxHp,_enemyMove.Status.name,"ene_slime_g1");
				UI_Battle.main.UpdateLifePoint(0,false);
				UI_Battle.main.SetTimeDamageDisplay(false);
			}
			return true;
		}else{
			bool isBossGuageOn = false;
			
			if(_enemyStatus.condition == EnemyStatus.ENEMY_CONDITION.NORMAL_BOSS){
				isBossGuageOn = true;
			}else if(_enemyStatus.condition == EnemyStatus.ENEMY_CONDITION.BOSS){
				// A true boss shows its gauge only while it is the player's current target,
				// matched by name.
				if(PlayerManager.GetInstance().getEnemyTarget() != null){
					if( PlayerManager.GetInstance().getEnemyTarget().getName() == _enemyMove.getName()){
						isBossGuageOn = true;
					}
				}
			}
			
			if(isBossGuageOn){
				UI_Battle.main.SettingMaxLife(_enemyStatus.maxHp,_enemyMove.Status.name,"ene_slime_g1");
				UI_Battle.main.UpdateLifePoint(_enemyStatus.hp,false);
				UI_Battle.main.SetTimeDamageDisplay(false);
			}
		}
		
		DamageHitCountSetting();
		
		return false;
	}
	
	public void DamageHitCountSetting(){
		if(_enemyStatus.nowStatus == EnemyStatus.NOW_STATUS.DEAD) return ;
			
		damageScene = 0;
		_damage_HitPluse += 1;
		damageTimer = 0;
		
		// Bosses never enter DAMAGE; they only get a one-second timer before the counter resets.
		if( _enemyStatus.condition == EnemyStatus.ENEMY_CONDITION.BOSS || 
			_enemyStatus.condition == EnemyStatus.ENEMY_CONDITION.NORMAL_BOSS){
			damageTimer = 1;
		}else{
			_enemyStatus.nowStatus = EnemyStatus.NOW_STATUS.DAMAGE;
		}
		
		
	}

	public void DamageMove(){
		damageTimer -= Time.deltaTime;
		if( _enemyStatus.condition == EnemyStatus.ENEMY_CONDITION.BOSS || 
			_enemyStatus.condition == EnemyStatus.ENEMY_CONDITION.NORMAL_BOSS){
			if(damageTimer <= 0){
				InitHitCount();
			}
			return ;
		}
		// Each stage arms damageTimer and advances when it runs out. First it pushes x by 25
		// divided by hits, with a tilt of -5 degrees per hit. Then it shakes for 0.5 s, moves back
		// 25 and untilts, and finally waits 0.3 s before resetting.
		switch(damageScene){
		case 0:
			iTween.Stop(_enemyMove.gameObject);
			iTween.MoveAdd(_enemyMove.gameObject,
				iTween.Hash("x",25/_damage_HitPluse ,"time",0.1f,"easeType",iTween.EaseType.linear));
			
			Vector3 damageV = new Vector3(0,0,-5*_damage_HitPluse);
			iTween.RotateTo(_animeBase.GetAnimeObject(),
					iTween.Hash(
		            "z", damageV.z, "time",0.1f, "easeType", iTween.EaseType.linear));
			
			damageTimer = 0.1f;
			damageScene += 1;
			
			break;
		case 1:
			
			if(damageTimer <= 0){iTween.ShakePosition(_enemyMove.gameObject, iTween.Hash("x",10.5f,"y",10.5f,"time",0.5f));
				damageTimer = 0.6f;
				damageScene += 1;
			}
			break;
		case 2:
			if(damageTimer <= 0){
				iTween.MoveAdd(_enemyMove.gameObject,
					iTween.Hash("x",-25,"time",0.1f,"easeType",iTween.EaseType.linear));
				
				
				iTween.RotateTo(_animeBase.GetAnimeObject(),
					iTween.Hash(
		            "z", 0, "time",0.1f, "easeType", iTween.EaseType.linear));
				
				damageTimer = 0.3f;
				damageScene += 1;
			}
			break;
		case 3:
			if(damageTimer <= 0){
				InitHitCount();
			}
			break;
		}
		
		
	}
	
	private void InitHitCount(){
		_damage_HitPluse = 0;
		
		_enemyStatus.nowStatus = EnemyStatus.NOW_STATUS.NORMAL;
	}
}
