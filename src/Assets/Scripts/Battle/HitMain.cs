/*
 * A pooled attack hitbox. HitStart arms it with attack, size, hit count, lifetime and attacker,
 * and it disarms through InitHit when the timer expires or its hits run out. On each trigger
 * contact with a living EnemyMove not yet struck, it fires HitEvent for the first enemy only and
 * may roll an awakening effect. It then has the enemy's damage handler apply the damage, shows a
 * damage number and records the enemy's id. Hold and blow vectors are applied after that.
 */
using UnityEngine;
using System.Collections.Generic;

public class HitMain : MonoBehaviour {

	public EnemyStatus.DEAD_TYPE DeadType {get;private set;}
	public System.Action<GameObject> HitEvent;
	
	public BoxCollider2D boxCol{private set;get;}
	
	
	private int Attack;
	private int hitNum;
	private bool firstHit = false;
	private bool DeadFlag;
	private float timer = 0;
	
	private CharaBase charaData;
	
	public float holdSpeedTime { private set; get; }
	
	/// <summary>
	/// Ids damaged during this activation, cleared by InitHit, so each enemy takes damage at most
	/// once per use.
	/// </summary>
	private List<int>HitEnemyList;
	
	private Vector3 HoldVect;
	private Vector3 HoldVectRand;
	private Vector3 blowVec;
	private Vector3 blowVecRand;
	public AddHitDataBase AwakeningHitDataBase;
	
	
	//ダメージテキスト更新
	private string _damageText;
	private Color _damageTextColor;
	
	void Awake(){
		boxCol = gameObject.GetComponent<BoxCollider2D>();
		
	}
	
	// Update is called once per frame
	void Update () {
		// Only a non-negative timer counts down, and the hitbox disarms once it reaches zero. A
		// HitTimer of 0 therefore disarms on the next frame, while a negative one stays armed
		// until its hits run out.
		if(timer >= 0){
			timer -= Time.deltaTime;
			if(timer <= 0){
				hitErase();
			}
		}
	}
	
	public void HitStart(
		int at ,
		Vector3 point , 
		Vector2 size , 
		bool dead , 
		EnemyStatus.DEAD_TYPE deatType , 
		Vector3 holdVect , 
		Vector3 holdVectRand ,
		CharaBase chara,
		int hit,
		float HitTimer
		)
	{
		
		transform.localPosition = point;
		Attack = at;
		boxCol.size = size;
		
		
		DeadFlag = dead;		
		DeadType = deatType;
		
		HoldVect = holdVect;
		HoldVectRand = holdVectRand;
		
		timer = HitTimer;
	
		charaData = chara;
		
		hitNum = hit;
		firstHit = false;
		
	}
	
	public void SetBlow(Vector3 point){
		blowVec = point;
	}
	
	public void SetBlowRandom(Vector3 point){
		blowVecRand = point;
	}
	
	public void SetDamageText(string text,Color col){
		_damageText = text;
		_damageTextColor = col;
	}
	
	/// <summary>
	/// Returns the hitbox to the pool. It is made inactive, placed under HitManager with its
	/// transform reset and hold time at 0.3, and its struck list, blow vectors and awakening data
	/// are cleared.
	/// </summary>
	public void InitHit(){
		if(gameObject != null) gameObject.SetActive(false);
		
		timer = 0;
		
		transform.parent = HitManager.GetInstance().transform;
		
		transform.localScale = new Vector3(1,1,1);
		transform.localPosition = new Vector3(0,0,0);
		holdSpeedTime = 0.3f;
		
		HitEnemyList = new List<int>();
		
		
		blowVec =  Vector3.zero;
		blowVecRand =  Vector3.zero;
		
		AwakeningHitDataBase = null;
	}
	
	void OnTriggerEnter2D(Collider2D col){
		
		if(hitNum <= 0) return ;
		//エネミーの場合
		
		
		
		EnemyMove enemyCol = col.gameObject.GetComponent<EnemyMove>();
		if(enemyCol == null)return ;
		
		if(enemyCol.getStatus().nowStatus == EnemyStatus.NOW_STATUS.DEAD) return ;
		int id = enemyCol.getId();
		
		for(int i = 0 ;i<HitEnemyList.Count	;i++){
			if( id == HitEnemyList[i]){	
				return ;
			}
		}
		
		if(!firstHit){
			if( HitEvent !=null){
				HitEvent(enemyCol.gameObject);
				HitEvent = null;
			}
			firstHit = true;
		}
		
		if(Attack > 0){
			
			hitNum--;
			bool damTextSpecial = false;
			
			float damageTextScale = 1;
			Color damageTextColor = Color.white;
			int attack = Attack;
			if(AwakeningHitDataBase != null){
				// per is a percentage chance: with per at 30, the roll succeeds when a value from
				// 0 to 100 is at least 70.
				bool isAwakeningExe = Library.getRandomFloat(0,100) >= 100 - AwakeningHitDataBase.per ? true : false;
				if(isAwakeningExe){
					
					
					
					if(AwakeningHitDataBase.awakeningKind == SkillFixingBase.AWAKENING_SKILL_KIND.CRITICAL){
						// A critical replaces the attack with Attack scaled by val / 100, and it
						// enlarges and reddens the damage number.
						attack = (int)( Attack * (AwakeningHitDataBase.val / 100));
						damageTextScale++;
						damageTextColor = new Color(1,0,0,1);
					}
					if(AwakeningHitDataBase.awakeningKind == SkillFixingBase.AWAKENING_SKILL_KIND.STAN){
						// Stun passes val / 10 as its third argument, while defence-down and
						// attack-down pass a fixed 8 or 10 there and val as the fourth.
						enemyCol.EnemyBadStatusManager.AddBadStatusAndEffect(
							new EnemyBadStatus.BadStatus(charaData,AwakeningHitDataBase.awakeningKind,AwakeningHitDataBase.val / 10.0f,0), 
							this.transform.localPosition);
					}
					else
					if(AwakeningHitDataBase.awakeningKind == SkillFixingBase.AWAKENING_SKILL_KIND.DEF_DOWN){
						enemyCol.EnemyBadStatusManager.AddBadStatusAndEffect(
							new EnemyBadStatus.BadStatus(charaData,AwakeningHitDataBase.awakeningKind,8,AwakeningHitDataBase.val), 
							this.transform.localPosition);
					}
					else
					if(AwakeningHitDataBase.awakeningKind == SkillFixingBase.AWAKENING_SKILL_KIND.ATK_DOWN){
						enemyCol.EnemyBadStatusManager.AddBadStatusAndEffect(
							new EnemyBadStatus.BadStatus(charaData,AwakeningHitDataBase.awakeningKind,10,AwakeningHitDataBase.val), 
							this.transform.localPosition);
					}
					
					
					if(AwakeningHitDataBase.IsSpecial){
						damageTextScale++;
					}
					
					
				}
				
			}
			
			
			int damageNum;
			// This returns true only on a kill, and the attacker then gets addSp(1).
			bool isSkillFix = enemyCol.EnemyDamageManager.DamageExecution(out damageNum,attack,charaData.charaIndex,DeadFlag,DeadType);
			if(isSkillFix){
				charaData.status.addSp(1);
			}
			
			//ダメージテキスト作成
			EffectMain effect = EffectManager.main.EffectCreate(EffectConst.EFFECT_TYPE.DamageNum);
			Effect_Num num = effect.GetComponent<Effect_Num>();
			
			// A defence-down target overrides any critical colour with the earth colour and
			// enlarges the number by half.
			if(enemyCol.EnemyBadStatusManager.isDefDown){
				damageTextColor = GameConst.EARTH_DAMAGE_COLOR;
				damageTextScale+=0.5f;
			}
			if(enemyCol.targetWeak){
				damageTextScale+=0.5f;
			}
			
			num.setNum(damageNum,damageTextScale,damageTextColor,damTextSpecial);
			effect.transform.position = enemyCol.transform.position;
			
			
			HitEnemyList.Add(id);
			
			
			// Using up the last hit disarms the hitbox at once rather than waiting for the timer.
			if(hitNum <= 0){
				hitErase();
			}

		}
		
		
		//ヒットストップと吹き飛ばし
		if(HoldVect != Vector3.zero){
			enemyCol.Hold(HoldVect,HoldVectRand,holdSpeedTime);
		}
		
		if(blowVec != Vector3.zero){
			enemyCol.Blow(blowVec,blowVecRand);
		}
	}
	
	private void hitErase(){
		InitHit();
		
	}
	public void SetHoldSpeedTime(float time){
		holdSpeedTime = time;
	}
	
	public float GetTimer(){ return timer;}
}
