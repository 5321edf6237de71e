/*
 * Drives one battle enemy from spawn to removal. CreateData builds its per-type stats, gold and
 * attack settings on an EnemyStatus, then enemyInit places it according to its type. Each frame,
 * Update runs the subclass Move hook, the colour and flash logic, and a state machine on
 * Status.nowStatus (NORMAL, DAMAGE, HOLD, DEAD). dead and Godead pick one of several death
 * animations, and every path ends in setErase, which hides the object. Status is shared with
 * EnemyMove_Damage, EnemyBadStatus and EnemyAttackMove, which read and change the same fields.
 */
using UnityEngine;

using System.Collections;

public class EnemyMove : MonoBehaviour {

	/// <summary>
	/// Ghost phase: 0 while fading in, 1 once fully visible and handed to groundMove.
	/// </summary>
	int gohostScene = 0;
	float gohostTimer = 0f;
	/// <summary>
	/// Local target that holdMove tweens toward. It is clamped to x within ±320 by holdInit.
	/// </summary>
	Vector3 holdPoint;
	/// <summary>
	/// Countdown that starts at 0.5 s in holdInit. When it reaches zero, holdMove resolves the hold
	/// as either damage or death.
	/// </summary>
	float holdTimer = 0f;
	/// <summary>
	/// Duration passed to iTween.MoveUpdate for the hold movement. It is overwritten by each Hold
	/// call.
	/// </summary>
	float holdSpeedTimer = 0.3f;
	EnemyAnimeBase _animeBase = null;
	EnemyManager enemyManager;

	[SerializeField]
	EnemyShadow ShadowObj = null;

	public bool targetWeak{ get;private set;}
	public EnemyStatus Status{ get;private set;}
	public EnemyAttackMove EnemyAttack{ get;private set;}
	public EnemyMove_Damage EnemyDamageManager{ get;private set;}
	public EnemyBadStatus EnemyBadStatusManager{ get;private set;}

	[SerializeField]
	GameObject	kirakira;

	StanStartAnime _stanStar=null;
	DisplayEnemyAttackGage _attackGage = null;
	/// <summary>
	/// Guards FirstCrateData, so the stun star, attack gauge and EnemyAttack are built only once
	/// per instance even if CreateData runs again.
	/// </summary>
	bool _isFirstCreate = false;

	/// <summary>
	/// Target position for groundMove. groundInit sets it randomly, gohostInit sets it to the spawn
	/// point, and TreasureInit sets only Y.
	/// </summary>
	float move_pointX;
	float move_pointY;

	[System.NonSerialized]
	public bool FlashFlag;
	float colorUpdateCheckTimer;
	float flashTimer;
	bool flashMainusFlag;
	int flashNum;
	/// <summary>
	/// Ground movement speed in units per second, rolled in groundInit.
	/// </summary>
	float speed;
	/// <summary>
	/// Time left before a ground enemy stops hiding. groundInit starts it at 1 s.
	/// </summary>
	float groundMoveTimer;
	float treasureTimer;


	/// <summary>
	/// Order each frame: subclass hook, colour/flash, state machine, then bad-status timers.
	/// EnemyBadStatusManager is null until CreateData runs, hence the check.
	/// </summary>
	void Update() {
		Move();
		colorUpdate();
		enemyMoveUpdate();
		if(EnemyBadStatusManager!=null){
			EnemyBadStatusManager.UpdateStatus();
		}
	}

	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	void OnDestroy(){
		// Stops the blink, bounce, freeze and burn coroutines so they do not touch this object
		// after it is destroyed.
		StopAllCoroutines();
	}
	/// <summary>
	/// Push this instance.
	/// </summary>
	public void push(){
		// pushEnd latches, so the sound plays only on the first push.
		if(!Status.pushEnd){
			Status.pushEnd	= true;
			SoundManager.main.Play(SoundManager.SOUND_TYPE.button5,false,1f,0.8f);
		}
	}
	/// <summary>
	/// Firsts the crate data.
	/// </summary>
	void FirstCrateData(){
		// The one-time setup. The status icons are created as children 60 units above the enemy
		// and start hidden, and EnemyAttack is bound to the attack gauge.
		if(_isFirstCreate){
			return;
		}
		_isFirstCreate	= true;
		//データクラス生成
		if(Status == null){
			Status = new EnemyStatus();
		}
		//スタンスターを生成
		_stanStar = Instantiate(Resources.Load("Enemy/EnemyStatusIcon/EnemyStanStar")as GameObject).GetComponent<StanStartAnime>();
		_stanStar.transform.parent = transform;
		_stanStar.transform.localPosition = new Vector3(0f,60f,0f);
		_stanStar.gameObject.SetActive(false);
		//攻撃ゲージを生成
		_attackGage = Instantiate(Resources.Load("Enemy/EnemyStatusIcon/EnemyAttackGages")as GameObject).GetComponent<DisplayEnemyAttackGage>();
		_attackGage.transform.parent = transform;
		_attackGage.transform.localPosition = new Vector3(0f,60f,0f);
		_attackGage.gameObject.SetActive(false);
		//攻撃管理クラス生成
		EnemyAttack = new EnemyAttackMove(_attackGage,EnemyManager.getInstance ().GetEnemeyWeaponManager);
	}
	/// <summary>
	/// Creates the data.
	/// </summary>
	/// <param name="type">Type.</param>
	/// <param name="strong">Strong.</param>
	/// <param name="size">Size.</param>
	/// <param name="condition">Condition.</param>
	public virtual void CreateData(EnemyStatus.ENEMY_TYPE type,float strong=1f,float size=1f,EnemyStatus.ENEMY_CONDITION condition = EnemyStatus.ENEMY_CONDITION.NORMAL){

		// FirstCrateData must run first because Status, _stanStar and EnemyAttack are all used
		// below.
		FirstCrateData();

		bool treasure_flag = false;

		//ステージレベルを取得
		int	stage_level = GameManager.getInstance().stageDataSaveLoad.GetNowStageLevelToStageTypeVal();

		// Base life comes from the stage level. Each type case then scales it, and strong, the
		// stage data and the treasure overrides scale it further below.
		long baseHp 	= EnemyManager.GetBaseLife(stage_level);
		Status.condition= condition;
		Status.nowStatus	=EnemyStatus.NOW_STATUS.NORMAL;
		Status.typeEnemy = type;
		//ボスだったら
		if(type == EnemyStatus.ENEMY_TYPE.Boss){
			EnemyDamageManager = new EnemyMove_Damage(this,Status,null);
			//インターフェース生成
			EnemyBadStatusManager = new EnemyBadStatus(this,_stanStar);
			return;
		}

		if((ShadowObj != null)){
			//影生成
			ShadowObj.gameObject.SetActive(true);
		}
		if(_animeBase==null){
			_animeBase = gameObject.GetComponent<EnemyAnimeBase>();
		}
		gameObject.SetActive(true);
		kirakira.SetActive(false);
		_stanStar.gameObject.SetActive(false);

		int gold = 0;
		int attack_par = 0;
		// Seconds passed to StartEnemyAttack. NORMAL_BOSS replaces it with 4–6 s.
		float wait_time = Random.Range(8f,12f);
		EnemyWeapon.EnemyWeaponStatus weaponStatus =null;
		int cristal = 0;
		//座標を初期化
		_animeBase.InitPosition();

		switch(type){
		//スライム
		case EnemyStatus.ENEMY_TYPE.Slime1:
			// Each case sets the life multiplier, the extra damage factor, the gold roll and the
			// attack chance. For example, Slime1 has a 1-in-10 chance (Random.Range(0,10)==0) of
			// dropping 5–19 gold.
			baseHp	 /= 2;
			Status.damgeAddPar = 0f;
			if(Random.Range(0,10)==0){
				gold = Random.Range(5,20);
			}
			// Percent chance that this enemy attacks, tested below as Random.Range(0,100) <
			// attack_par. A value of 5 gives 5%. The cases from Snake onward never set it, so it
			// stays 0.
			attack_par  = 5;
			weaponStatus = new EnemyWeapon.EnemyWeaponStatus(1f,10);

			break;
		case EnemyStatus.ENEMY_TYPE.Slime2:
			baseHp	 = (int)(baseHp * 0.8F);
			Status.damgeAddPar = 0.4f;
			if(Random.Range(0,8)==0){
				gold = Random.Range(15,35);
			}
			attack_par = 10;
			weaponStatus = new EnemyWeapon.EnemyWeaponStatus (1.5f,8);
			break;
		case EnemyStatus.ENEMY_TYPE.Slime3:
			baseHp	 = (int)(baseHp * 12F);
			Status.damgeAddPar = 10.5f;
			if(Random.Range(0,8)==0){
				gold = Random.Range(15,35);
			}
			attack_par = 10;
			weaponStatus = new EnemyWeapon.EnemyWeaponStatus (1.5f,8);
			break;
		case EnemyStatus.ENEMY_TYPE.GoldSlime:
			baseHp	 = (int)(baseHp * 0.1F);
			Status.damgeAddPar = -0.5f;
			gold = Random.Range(100,500);
			// Turns on the sparkle object, which is switched off for every other non-boss type at
			// the start of CreateData.
			kirakira.SetActive (true);
			attack_par = 10;
			weaponStatus = new EnemyWeapon.EnemyWeaponStatus (1.5f,8);
			break;

		//ゴースト
		case EnemyStatus.ENEMY_TYPE.Ghost1:
			baseHp	 = (int)(baseHp * 2F);
			Status.damgeAddPar = 1.5f;
			if(Random.Range(0,8)==0){
				gold = Random.Range(25,45);
			}
			attack_par = 15;
			weaponStatus = new EnemyWeapon.EnemyWeaponStatus (1.6f,5);
			break;
		case EnemyStatus.ENEMY_TYPE.Ghost2:
			baseHp	 = (int)(baseHp * 2.5F);
			Status.damgeAddPar = 1.7f;
			if(Random.Range(0,8)==0){
				gold = Random.Range(25,55);
			}
			attack_par = 15;
			weaponStatus = new EnemyWeapon.EnemyWeaponStatus (1.8f,4);
			break;
		case EnemyStatus.ENEMY_TYPE.Ghost3:
			baseHp	 = (int)(baseHp *3F);
			Status.damgeAddPar = 2f;
			if(Random.Range(0,8)==0){
				gold = Random.Range(35,55);
			}
			attack_par = 15;
			weaponStatus = new EnemyWeapon.EnemyWeaponStatus (2f,3);
			break;
		//スカル
		case EnemyStatus.ENEMY_TYPE.Skal:
			baseHp	 = (int)(baseHp * 4F);
			Status.damgeAddPar = 2.5f;
			if(Random.Range(0,8)==0){
				gold = Random.Range(35,66);
			}
			attack_par = 15;
			weaponStatus = new EnemyWeapon.EnemyWeaponStatus (2.4f,3);
			break;

		//宝箱
		case EnemyStatus.ENEMY_TYPE.BattleTreasure1:
			// Treasure chests get fixed HP later, no weapon and double size. The sprite is shifted
			// down 8 units, and treasure_flag later stops them from attacking.
			gold = Random.Range(150,280);
			attack_par = 0;
			Status.damgeAddPar = -1f;
			weaponStatus = new EnemyWeapon.EnemyWeaponStatus (0f,0);
			size = 2f;
			_animeBase.GetAnimeObject().transform.localPosition = new Vector3(0f,-8f,0f);
			treasure_flag = true;
			break;
		case EnemyStatus.ENEMY_TYPE.BattleTreasure2:
			gold = Random.Range(300,550);
			attack_par = 0;
			weaponStatus = new EnemyWeapon.EnemyWeaponStatus (0f,0);
			Status.damgeAddPar = -1f;
			size = 2f;
			_animeBase.GetAnimeObject().transform.localPosition = new Vector3(0f,-8f,0f);
			treasure_flag = true;
			break;
		case EnemyStatus.ENEMY_TYPE.BattleTreasure3:
			gold = Random.Range(600,1000);
			// The integer Random.Range excludes its upper bound, so this gives 1 or 2 crystals.
			cristal = Random.Range(1,3);

			attack_par = 0;
			weaponStatus = new EnemyWeapon.EnemyWeaponStatus (0f,0);
			Status.damgeAddPar = -1f;
			size = 2f;
			_animeBase.GetAnimeObject().transform.localPosition = new Vector3(0f,-8f,0f);
			treasure_flag = true;
			break;

		//蛇
		case EnemyStatus.ENEMY_TYPE.Snake:
			baseHp	 = (int)(baseHp * 3F);
			Status.damgeAddPar = 2f;
			gold = Random.Range(40,60);
			weaponStatus = new EnemyWeapon.EnemyWeaponStatus (4f,3);
			break;
		//毒キノコ
		case EnemyStatus.ENEMY_TYPE.PoisonMushroom:
			baseHp	 = (int)(baseHp * 3.3F);
			Status.damgeAddPar = 2.1f;
			gold = Random.Range(50,70);
			weaponStatus = new EnemyWeapon.EnemyWeaponStatus (4.5f,3);
			break;
		//モアイ
		case EnemyStatus.ENEMY_TYPE.Moai:
			baseHp	 = (int)(baseHp * 3.6F);
			Status.damgeAddPar = 2.2f;
			gold = Random.Range(50,80);
			weaponStatus = new EnemyWeapon.EnemyWeaponStatus (5f,3);
			break;
		//ゴーレム
		case EnemyStatus.ENEMY_TYPE.Golem:
			baseHp	 = (int)(baseHp * 3.9F);
			Status.damgeAddPar = 2.3f;
			gold = Random.Range(50,100);
			weaponStatus = new EnemyWeapon.EnemyWeaponStatus (5.5f,3);
			break;
		//イカ
		case EnemyStatus.ENEMY_TYPE.Squid:
			baseHp	 = (int)(baseHp * 4.2F);
			Status.damgeAddPar = 2.4f;
			gold = Random.Range(55,110);
			weaponStatus = new EnemyWeapon.EnemyWeaponStatus (6f,3);
			break;
		//シャーク
		case EnemyStatus.ENEMY_TYPE.Shark:
			baseHp	 = (int)(baseHp * 4.5F);
			Status.damgeAddPar = 2.5f;
			gold = Random.Range(60,130);
			weaponStatus = new EnemyWeapon.EnemyWeaponStatus (6.5f,3);
			break;
		//マンドラゴラ
		case EnemyStatus.ENEMY_TYPE.Mandragora:
			baseHp	 = (int)(baseHp * 4.8F);
			Status.damgeAddPar = 2.6f;
			gold = Random.Range(65,150);
			weaponStatus = new EnemyWeapon.EnemyWeaponStatus (7f,2);
			break;
		//枯れ木
		case EnemyStatus.ENEMY_TYPE.DeadTree:
			baseHp	 = (int)(baseHp * 5.1F);
			Status.damgeAddPar = 2.7f;
			gold = Random.Range(75,200);
			weaponStatus = new EnemyWeapon.EnemyWeaponStatus (7.5f,2);
			break;
		//ガーゴイル
		case EnemyStatus.ENEMY_TYPE.Gargoyle:
			baseHp	 = (int)(baseHp * 5.4F);
			Status.damgeAddPar = 2.8f;
			gold = Random.Range(100,230);
			weaponStatus = new EnemyWeapon.EnemyWeaponStatus (8f,2);
			break;
		//キメラ
		case EnemyStatus.ENEMY_TYPE.Chimera:
			baseHp	 = (int)(baseHp * 5.7F);
			Status.damgeAddPar = 2.9f;
			gold = Random.Range(300,500);
			weaponStatus = new EnemyWeapon.EnemyWeaponStatus (9f,1);
			break;
		//リッチ
		case EnemyStatus.ENEMY_TYPE.Lich:
			baseHp	 = (int)(baseHp * 6F);
			Status.damgeAddPar = 3f;
			gold = Random.Range(500,1000);
			weaponStatus = new EnemyWeapon.EnemyWeaponStatus (10.5f,1);
			break;

		default:
			//とりあえず生成できない生成
			weaponStatus = new EnemyWeapon.EnemyWeaponStatus (1f,5);
			break;
		}


		//体力計算
		baseHp	= (int)(baseHp * strong);
		//ゴールド計算
		gold	= (int)(gold * strong);

		//レベル影響
		if(stage_level >= 1){
			// Integer math. With gold 30 and stage_level 10, the bonus is 30*10/100 = 3, giving
			// 33. Gold under 10 at level 10 gets no bonus.
			gold += (gold * stage_level/100);
		}


		//サイズを設定
		transform.localScale = new Vector3(size,size,1f);
		Status.size = size;
		//ステージデータを取得
		StageDataBase	nowStageData = StageDataBaseManager.getInstance().getNowSelStage();
		//体力計算
		baseHp	= EnemyManager.AddLifeStageVal(nowStageData,baseHp);
		//宝箱の場合付属データを変更
		switch(type){
		case EnemyStatus.ENEMY_TYPE.BattleTreasure1:
			// Treasure HP is fixed after all scaling, so strong and stage level do not affect it.
			baseHp = 5L;
			break;
		case EnemyStatus.ENEMY_TYPE.BattleTreasure2:
			baseHp = 10L;
			break;
		case EnemyStatus.ENEMY_TYPE.BattleTreasure3:
			baseHp = 15L;
			break;
		default:
			break;
		}
		//アニメーション開始
		Invoke("animeGO",0.01f);

		//ゴールドセット
		SetGold(gold);
		//クリスタルセット
		Status.Cristal = cristal;
		//最大HPセット
		Status.SettingMaxHp(baseHp);

		//座標セット＆初期化
		enemyInit();

		//ステンの確率計算
		bool attackFlag = false;
		// NORMAL_BOSS always attacks and waits 4–6 s. Other conditions roll against attack_par.
		if(condition == EnemyStatus.ENEMY_CONDITION.NORMAL_BOSS){
			attackFlag	= true;
			wait_time	= Random.Range (4f,6f);
		}else{
			if(Random.Range(0,100) < attack_par){
				attackFlag	= true;
			}
		}
		if(treasure_flag){
			//宝箱なら攻撃しないようにする
			attackFlag	= false;
		}

		//攻撃モード開始 & アップグレード
		EnemyAttack.StartEnemyAttack(attackFlag ,wait_time,weaponStatus );
		//ステージレベル影響
		EnemyAttack.PowerAddToLevel (stage_level);
	}

	/// <summary>
	/// Sets the max HP.
	/// </summary>
	/// <param name="num">Number.</param>
	public void SetMaxHP(long num){
		Status.SettingMaxHp(num);
	}
	/// <summary>
	/// Sets the gold.
	/// </summary>
	/// <param name="gold">Gold.</param>
	public void SetGold(long gold){
		// Written straight onto Status.gold, replacing any earlier value.
		Status.gold	= gold;
	}


	/// <summary>
	/// 敵がダメージを食らったら呼ばれる関数
	/// </summary>
	public virtual void damgeHit(){
	}
	/// <summary>
	/// アニメーションを開始
	/// </summary>
	void animeGO(){
		// Plays the animation chosen by the type stored in CreateData.
		_animeBase.setNowAnime(Status.typeEnemy);
	}

	/// <summary>
	/// 色を更新
	/// </summary>
	void colorUpdate(){
		// _animeBase is only looked up in CreateData's non-boss path. Until then, neither
		// animation updates nor colour changes happen.
		if(_animeBase == null)
		{
			return;
		}
		_animeBase.UpdateMove();

		Color nowColor;
		// While flashing, flashMove owns the colour and the fade-back logic below is skipped.
		if(FlashFlag){
			flashMove();
		}else{
			nowColor = _animeBase.getColor();
			// Runs only when none of R, G and B equals 1. Each channel below 1 then rises by 2 per
			// second and is capped at 1, so the stun grey (0.6) returns to white in 0.2 s.
			if(nowColor.r != 1f && nowColor.g != 1f && nowColor.b != 1f ){
				if(nowColor.r < 1f){
					nowColor.r += (Time.deltaTime * 2f);
					if(nowColor.r >= 1f){
						nowColor.r  = 1f;
					}
				}
				if(nowColor.g < 1f){
					nowColor.g += (Time.deltaTime * 2f);
					if(nowColor.g >= 1f){
						nowColor.g  = 1f;
					}
				}
				if(nowColor.b < 1f){
					nowColor.b += (Time.deltaTime * 2f);
					if(nowColor.b >= 1f){
						nowColor.b  = 1f;
					}
				}
			}else{
				// Once a channel is at 1, the bad-status colour is reapplied every second. Between
				// checks, the current colour is written back unchanged.
				colorUpdateCheckTimer += Time.deltaTime;
				if(colorUpdateCheckTimer >=1f){
					colorUpdateCheckTimer =0f;
					//今の状態をチェック
					nowColor	= BadStatusColor();
				}
			}
			_animeBase.setColor(nowColor);
		}
	}



	/// <summary>
	/// 状態異常時の色
	/// </summary>
	protected	Color	BadStatusColor(){
		// Priority is stun grey, then frost colour for attack-down, then earth colour for
		// defence-down. With no bad status it returns white.
		Color color	= new Color(1f,1f,1f);
		if(EnemyBadStatusManager.isStan){
			color = new Color(0.6f,0.6f,0.6f);
		}else if(EnemyBadStatusManager.isAtkDown){
			color = GameConst.FROST_DAMAGE_COLOR;
		}else if(EnemyBadStatusManager.isDefDown){
			color = GameConst.EARTH_DAMAGE_COLOR;
		}
		return color;
	}

	/// <summary>
	/// Sets the enemy manager.
	/// </summary>
	/// <param name="mgr">Mgr.</param>
	public void SetEnemyManager( EnemyManager mgr )
	{
		enemyManager = mgr;
	}

	/// <summary>
	/// Gets the identifier.
	/// </summary>
	/// <returns>The identifier.</returns>
	public int getId()
	{
		return Status.sort_id;
	}

	/// <summary>
	/// Sets the identifier.
	/// </summary>
	/// <param name="id">Identifier.</param>
	public void setId( int id )
	{
		Status.sort_id = id;
	}


	/// <summary>
	/// 名前をセット
	/// </summary>
	/// <param name="name">Name.</param>
	public void setName( string name )
	{
		Status.name = name;
	}

	/// <summary>
	/// 名前を取得
	/// </summary>
	/// <returns>The name.</returns>
	public string getName()
	{
		return Status.name;
	}


	/// <summary>
	/// ホールド状態をセット
	/// </summary>
	/// <param name="point">Point.</param>
	/// <param name="RandomPoint">Random point.</param>
	/// <param name="speed">Speed.</param>
	public void Hold( Vector3 point, Vector3 RandomPoint,float speed)
	{
		if(Status.nowStatus == EnemyStatus.NOW_STATUS.DEAD){
			return;
		}
		// Bosses ignore holds, and so do enemies that are already dead.
		if((Status.condition ==EnemyStatus.ENEMY_CONDITION.NORMAL_BOSS)||(Status.condition ==EnemyStatus.ENEMY_CONDITION.BOSS)){
			return;
		}
		//ランダムで微妙に座標ずらし
		point.x += Library.getRandomFloat(RandomPoint.x,-RandomPoint.x);
		point.y += Library.getRandomFloat(RandomPoint.y,-RandomPoint.y);

		holdInit(point,speed);
	}
	/// <summary>
	/// 敵を吹っ飛ばす
	/// </summary>
	/// <param name="point">Point.</param>
	/// <param name="RandomPoint">Random point.</param>
	public void Blow( Vector3 point, Vector3 RandomPoint){
		if(Status.nowStatus == EnemyStatus.NOW_STATUS.DEAD){
			return;
		}
		// Unlike Hold, Blow moves the enemy immediately and does not change its state. The random
		// part is only added in the positive direction, from 0 to RandomPoint.
		if((Status.condition ==EnemyStatus.ENEMY_CONDITION.NORMAL_BOSS)||(Status.condition ==EnemyStatus.ENEMY_CONDITION.BOSS)){
			return;
		}
		Vector3 localpoint = transform.localPosition;
		localpoint.x += point.x + Random.Range(0f,RandomPoint.x);
		localpoint.y += point.y + Random.Range(0f,RandomPoint.y);
		transform.localPosition = localpoint;
	}
	/// <summary>
	/// Holds the init.
	/// </summary>
	/// <param name="point">Point.</param>
	public void holdInit( Vector3 point,float speed)
	{
		holdSpeedTimer = speed;
		// Only X is clamped to ±320. Y is kept as given.
		if( point.x >= 320f )
		{
			point.x = 320f;
		}
		else if( point.x <= -320f )
		{
			point.x = -320f;
		}
		Status.nowStatus = EnemyStatus.NOW_STATUS.HOLD;
		holdPoint = point;
		holdTimer = 0.5f;
		// Stops any running tween so that holdMove's MoveUpdate is the only motion.
		iTween.Stop( gameObject );
	}
	/// <summary>
	/// Holds the move.
	/// </summary>
	public void holdMove()
	{
		holdTimer -= Time.deltaTime;
		// After 0.5 s, a living enemy (hp at least 1) goes on to damage handling and a dead one
		// goes to dead(). The tween update below still runs on this frame.
		if( holdTimer <= 0f )
		{
			//死んでいないか判定
			if (Status.hp  >= 1L) {
				EnemyDamageManager.DamageHitCountSetting ();
			}else{
				dead();
			}
		}

		iTween.MoveUpdate( gameObject, iTween.Hash( "x", holdPoint.x, "y", holdPoint.y, "time", holdSpeedTimer, "easetype", iTween.EaseType.linear, "islocal", true ) );
	}

	/// <summary>
	/// Gets the condition.
	/// </summary>
	/// <returns>The condition.</returns>
	public EnemyStatus.ENEMY_CONDITION GetCondition()
	{
		return Status.condition;
	}

	/// <summary>
	/// 倒されるときの処理
	/// </summary>
	public virtual void dead(){
		// Guards against double death, so DeadEnemy is counted once per death.
		if (Status.nowStatus == EnemyStatus.NOW_STATUS.DEAD)
			return;
		//最初の値を保管しておく
		Transform enemyTarget = transform.Find("EnemyTarget");
		if(enemyTarget != null){
			enemyTarget.parent	= EnemyManager.getInstance().transform;
			enemyTarget.gameObject.SetActive(false);
		}

		// Set before branching, so enemyMoveUpdate switches to the DEAD branch (shadow and scale)
		// on the next frame.
		Status.nowStatus = EnemyStatus.NOW_STATUS.DEAD;


		//ボスだったら専用処理へ
		if(Status.condition == EnemyStatus.ENEMY_CONDITION.BOSS){
			//ボスの場合ターゲットを消す
			setErase();
			// For bosses, the object is hidden at once and the subclass DeadHit hook runs.
			// Non-bosses go through Godead, which plays an animation before erasing.
			DeadHit ();
			Status.nowDead = true;
		}else{
			//影を消す
			if(ShadowObj != null){
				ShadowObj.deadShadow();
			}



			//通常敵の場合
			Godead();
		}

		//死んだ回数を更新
		EnemyManager.getInstance().DeadEnemy();
	}

	/// <summary>
	/// Gets the dead type.
	/// </summary>
	/// <returns>The dead type.</returns>
	public EnemyStatus.DEAD_TYPE getDeadType(){
		return Status.DeadType;
	}

	/// <summary>
	/// 毎フレームの個別処理
	/// </summary>
	public virtual void Move(){
	}

	/// <summary>
	/// 倒されたときの個別処理
	/// </summary>
	public virtual void DeadHit(){
	}

	/// <summary>
	/// Gets the dead.
	/// </summary>
	/// <returns><c>true</c>, if dead, <c>false</c> otherwise.</returns>
	public bool getDead(){
		return Status.nowDead;
	}

	//-----------------
	/// <summary>
	/// 全滅判定
	/// </summary>
	void Godead()
	{
		// nowDead is a second guard, separate from NOW_STATUS.DEAD. The counters below are
		// decremented only once per death.
		if(Status.nowDead)
			return;
		Status.nowDead = true;
		//死亡数を内部処理に通知
		EnemyManager_Count.main.CountDel();
		//通常エネミーの加算を減らす
		EnemyManager.getInstance().DelCrateTimer();

		//現在のポジションを保存
		float endY = 0f;
		float endX = 0f;
		// 1 means no death scaling. deadScale returns immediately when this value is exactly 1, as
		// it is for UNDER.
		Status.deadScaleVal	= 1f;
		
		
		//現在の死んだタイプを取得
		EnemyStatus.DEAD_TYPE nowDeadType = getDeadType();
		//死んだ演出を消す
		iTween.Stop(gameObject);
		
		switch(nowDeadType){
		case EnemyStatus.DEAD_TYPE.UPPER:
		case EnemyStatus.DEAD_TYPE.UNDER:
		case EnemyStatus.DEAD_TYPE.STRAIGHT:
		case EnemyStatus.DEAD_TYPE.STRAIGHT_L:
		case EnemyStatus.DEAD_TYPE.RANDOM:
			// Each fly-off type picks an end point relative to the current X. For example,
			// STRAIGHT from x=100 lands somewhere between x=1600 and 2900 at y 465–565. UPPER,
			// STRAIGHT and STRAIGHT_L also roll a target scale of 0.5–1.5.
			if(nowDeadType == EnemyStatus.DEAD_TYPE.UPPER){
				endY = UnityEngine.Random.Range(1315f,2715f);
				endX = gameObject.transform.localPosition.x + UnityEngine.Random.Range(600,1300);
				Status.deadScaleVal	= UnityEngine.Random.Range(0.5f,1.5f);
			}else if(nowDeadType == EnemyStatus.DEAD_TYPE.UNDER){
				endY = UnityEngine.Random.Range(-385f,-2735f);
				endX = gameObject.transform.localPosition.x + UnityEngine.Random.Range(-200,300);
			}else if(nowDeadType == EnemyStatus.DEAD_TYPE.STRAIGHT){
				endY = UnityEngine.Random.Range(465f,565f);
				endX = gameObject.transform.localPosition.x + UnityEngine.Random.Range(1500,2800);
				Status.deadScaleVal	= UnityEngine.Random.Range(0.5f,1.5f);
			}else if(nowDeadType == EnemyStatus.DEAD_TYPE.STRAIGHT_L){
				endY = UnityEngine.Random.Range(465f,565f);
				endX = gameObject.transform.localPosition.x - UnityEngine.Random.Range(1500,2800);
				Status.deadScaleVal	= UnityEngine.Random.Range(0.5f,1.5f);
			}else if(nowDeadType == EnemyStatus.DEAD_TYPE.RANDOM){
				endY = UnityEngine.Random.Range(-1985f,3015f);
				endX = gameObject.transform.localPosition.x + UnityEngine.Random.Range(-2500,2500);
				// RANDOM has a half chance of shrinking to 0.2–1 and a half chance of growing to
				// 1–2.
				if(Random.Range(0,2)== 0){
					Status.deadScaleVal	= UnityEngine.Random.Range(0.2f,1f);
				}else{
					Status.deadScaleVal	= UnityEngine.Random.Range(1f,2f);
				}
			}
			
			iTween.Stop(gameObject);
			iTween.MoveTo(gameObject,iTween.Hash("x",endX,"y",endY,"time",2.5f,"easetype",iTween.EaseType.linear,"islocal",true));
			// Four full turns over 2.2 s while the move takes 2.5 s.
			iTween.RotateTo(gameObject,iTween.Hash("z",1440,"time",2.2f,"easetype",iTween.EaseType.linear));
			
			// The blink-out starts after 1–2 s, so the flight is still in progress when
			// gotoEraseMove runs.
			Invoke("gotoEraseMove" ,UnityEngine.Random.Range(1f,2f));
			break;
			
		case EnemyStatus.DEAD_TYPE.BOUND:
			BoundStart();
			break;
			
		case EnemyStatus.DEAD_TYPE.COLD:
			ColdStart();
			break;
			
		case EnemyStatus.DEAD_TYPE.HOT:
			HotStart();
			break;
		}
	}

	/// <summary>
	/// Cheks the shadow move.
	/// </summary>
	void deadShadowMove()
	{
		//現在の死んだタイプを取得
		EnemyStatus.DEAD_TYPE nowDeadType = getDeadType();
		
		switch(nowDeadType){
		case EnemyStatus.DEAD_TYPE.UPPER:
		case EnemyStatus.DEAD_TYPE.STRAIGHT:
			if(ShadowObj != null){
				// For UPPER and STRAIGHT, the shadow height is set back to its first Y on every
				// DEAD frame.
				ShadowObj.setHeight(ShadowObj.getFirstY());
			}
			break;
			
		case EnemyStatus.DEAD_TYPE.UNDER:
			break;
		}
	}
	/// <summary>
	/// Gotoes the erase move.
	/// </summary>
	void gotoEraseMove()
	{
		// The blink-out only plays in the battle and boss scenes. In other scenes the enemy is
		// hidden at once.
		if(GameManager.getInstance().getScene() == GameManager.GAME_SCENE.BATTLE_SCENE || GameManager.getInstance().getScene() == GameManager.GAME_SCENE.BOSS_SCENE)
		{
			StartCoroutine(EraseMove());
		}else{
			setErase();
		}
	}
	/// <summary>
	/// Sets the erase.
	/// </summary>
	public void setErase()
	{
		// Creates a blank status if none exists, so the condition check below never reads null.
		if (Status == null) {
			Status	= new EnemyStatus ();
		}
		// Deactivating the GameObject also stops its running coroutines. This is why each death
		// coroutine calls setErase as its last step.
		this.gameObject.SetActive( false );
		
		if((Status != null)&&(Status.condition == EnemyStatus.ENEMY_CONDITION.BOSS)){
			//ボス倒したときの処理
			BossManager.getInstance().checkBossdead();
			
			EffectMain ef = EffectManager.main.EffectCreate( EffectConst.EFFECT_TYPE.Bom );
			ef.transform.position = this.transform.position;
		}else{
			if(ShadowObj != null){
				ShadowObj.gameObject.SetActive(false);
			}
		}
	}
	//-----------------
	/// <summary>
	/// Deaths the scale.
	/// </summary>
	void deadScale()
	{
		Vector3 scale = transform.localScale;
		Vector3 pos =transform.localPosition;
		
		if(!Status.nowDead)
			return;
		// Works on the absolute X scale and applies it to both X and Y. Growth runs at
		// deadScaleVal per second and pushes the enemy to z=-5. Shrinking runs at 0.5 per second
		// and pushes it to z=5. For example, going from 1 down to 0.5 takes 1 s.
		if(Status.deadScaleVal == 1f)
			return;
		//倍率をプラスにする
		if(scale.x < 0)
			scale.x *= -1;
		
		if(Status.deadScaleVal > scale.x){
			float step = Time.deltaTime * Status.deadScaleVal;
			
			scale.x += step;
			if(Status.deadScaleVal <= scale.x){
				scale.x = Status.deadScaleVal;
			}
			pos.z = -5;
		}else if(Status.deadScaleVal < scale.x){
			float step = Time.deltaTime / 2 ;
			
			scale.x -= step;
			if(Status.deadScaleVal >= scale.x){
				scale.x = Status.deadScaleVal;
			}
			
			pos.z	= 5f;
		}
		transform.localScale	= new Vector3(scale.x,scale.x,1f);
		transform.localPosition = pos;
	}
	//---------------------------------------
	//---------------------------------------
	//---------------------------------------
	//ここから特殊死亡パターン
	//---------------------------------------
	//---------------------------------------
	//---------------------------------------
	/// <summary>
	/// Bounds the start.
	/// </summary>
	void BoundStart()
	{
		StartCoroutine(BoundMove());
	}
	/// <summary>
	/// Bounds the move.
	/// </summary>
	public IEnumerator BoundMove()
	{

		// Offsets a shared path relative to the current position. With xRandom=60, the cumulative
		// X offsets are 60, 90 and 110 for the first three points, so each hop is shorter than the
		// one before.
		Vector3[] Points = iTweenPath.GetPath("BoundMove");
		
		int xRandom		= Random.Range(50,100);
		int yRandom		= Random.Range(20,-20);
		int xAdd		= 0;

		for(int i = 0;i < Points.Length;i++){
			xAdd    += xRandom/(i+1);
			Points[i].x  +=transform.localPosition.x + xAdd;
			Points[i].y  +=transform.localPosition.y +  yRandom/(i+1);
			Points[i].z  =transform.localPosition.z;
		}


		iTween.MoveTo(gameObject,iTween.Hash("path",Points,
		                                     "time",1f,
		                                     "islocal",true,
		                                     "easetype",iTween.EaseType.linear));
		// Waits out the 1 s path tween, then runs the same blink-out used by the other fly-offs.
		yield return new WaitForSeconds(1f);
		
		StartCoroutine(EraseMove());
	}
	
	
		
	/// <summary>
	/// Erases the move.
	/// </summary>
	public IEnumerator EraseMove()
	{
		iTween.Stop( gameObject );
		
		// Toggles alpha six times at 0.1 s intervals, so it blinks for 0.6 s and ends opaque
		// before the object is hidden.
		for(int i=0;i<6;i++){
			float alphe = _animeBase.getColor().a;
			if(alphe <= 0f){
				alphe = 1f;
			}else{
				alphe = 0f;
			}
			_animeBase.setColor(new Color(1f,1f,1f,alphe));
			
			yield return new WaitForSeconds(0.1f);
		}
		_animeBase.setColor(new Color(1f,1,1,1f));
		setErase();
	}
	
	
	
	/// <summary>
	/// Colds the start.
	/// </summary>
	void ColdStart(){
		StartCoroutine(ColdMove());
	}
	
	/// <summary>
	/// Colds the move.
	/// </summary>
	public IEnumerator ColdMove()
	{
		EffectMain ef = EffectManager.main.EffectCreate( EffectConst.EFFECT_TYPE.Freeze );
		ef.transform.localPosition = this.transform.localPosition;
		
		// Tints the enemy blue for 0.5 s, then fades alpha through 1, 0.8, 0.6, 0.4 and 0.2 before
		// hiding it, about 1 s in total.
		_animeBase.setColor(new Color(0f,0f,1f,1f));
		yield return new WaitForSeconds(0.5f);
		for(int i=0;i<5;i++){
			_animeBase.setColor(new Color(0f,0f,1f,1f - i*0.2f));
			yield return new WaitForSeconds(0.1f);
		}
		setErase();
	}
	
	
	/// <summary>
	/// Hots the start.
	/// </summary>
	void HotStart(){
		StartCoroutine(HotMove());
	}
	
	/// <summary>
	/// Hots the move.
	/// </summary>
	public IEnumerator HotMove()
	{
		// Same timing as ColdMove but in dark grey, with the fire-death effect at the enemy's
		// position.
		_animeBase.setColor(new Color(0.3f,0.3f,0.3f,1f));
		EffectMain ef = EffectManager.main.EffectCreate( EffectConst.EFFECT_TYPE.FireDead );
		ef.transform.localPosition = this.transform.localPosition;
		
		
		_animeBase.setColor(new Color(0.3f,0.3f,0.3f,1f));
		yield return new WaitForSeconds(0.5f);
		for(int i=0;i<5;i++){
			_animeBase.setColor(new Color(0.3f,0.3f,0.3f,1f - i*0.2f));
			yield return new WaitForSeconds(0.1f);
		}
		setErase();
	}
	//-------



	/// <summary>
	/// Goes the host init.
	/// </summary>
	void gohostInit(){
		// Ghosts spawn invisible somewhere on screen. Z follows Y, so y=200 gives z=2. The move
		// target is set to the spawn point, so groundMove then keeps them in place.
		_animeBase.setColor(new Color(1f,1f,1f,0f));
		
		float y = Random.Range(170f,280f);
		transform.localPosition	= new Vector3(Random.Range(-145,200),y,(y/100));
		gohostScene = 0;
		move_pointX		= transform.localPosition.x;
		move_pointY		= transform.localPosition.y;
		Status.IsHiding	= false;
		if(ShadowObj != null){
			ShadowObj.gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// Gohosts the move.
	/// </summary>
	void gohostMove()
	{
		// Ghosts are never flagged hiding. In phase 0, alpha rises by 1 per second until fully
		// opaque, and then phase 1 starts.
		Status.IsHiding	= false;
		switch(gohostScene)
		{
		case 0:
			float alpha = _animeBase.getColor().a;
			alpha += Time.deltaTime;
			if(alpha >= 1f){
				gohostScene ++;
				alpha = 1f;
			}
			_animeBase.setColor(new Color(1f,1f,1f,alpha));
			break;
			
		case 1:
			groundMove();
			break;
		}
	}

	void enemyInit(){
		// Clears death state left over from any earlier use of this object. This includes the
		// flag, colour, tweens and the 1440° death spin on the body, sprite and shadow.
		Status.nowDead			= false;
		_animeBase.setColor(new Color(1f,1f,1f,1f));
		iTween.Stop( gameObject );
		iTween.Stop(_animeBase.GetAnimeObject() );
		transform.eulerAngles	= new Vector3(0f,0f,0f);
		_animeBase.GetAnimeObject().transform.eulerAngles	= new Vector3(0f,0f,0f);	
		if(ShadowObj != null){
			ShadowObj.transform.eulerAngles	= new Vector3(0f,0f,0f);
		}	
		
		
		// New managers are created for every spawn, bound to the current Status and animation
		// base.
		EnemyDamageManager = new EnemyMove_Damage(this,Status,_animeBase);
		//インターフェース生成
		EnemyBadStatusManager = new EnemyBadStatus(this,_stanStar);

		switch(Status.typeEnemy)
		{
		case EnemyStatus.ENEMY_TYPE.Ghost1:
		case EnemyStatus.ENEMY_TYPE.Ghost2:
		case EnemyStatus.ENEMY_TYPE.Ghost3:
			gohostInit();
			break;
			
		case EnemyStatus.ENEMY_TYPE.BattleTreasure1:
		case EnemyStatus.ENEMY_TYPE.BattleTreasure2:
		case EnemyStatus.ENEMY_TYPE.BattleTreasure3:
			TreasureInit();
			break;
			
		default:
			groundInit();
			break;
		}
	}

	/// <summary>
	/// Sets the type.
	/// </summary>
	/// <param name="type">Type.</param>
	public void setType(EnemyStatus.ENEMY_TYPE type)
	{
		Status.typeEnemy	= type;
	}
	



	/// <summary>
	/// Enemies the update.
	/// </summary>
	void enemyMoveUpdate(){
		switch(Status.nowStatus)
		{
		// In NORMAL state the per-type movement runs every frame, but the attack logic only
		// advances once the battle timer has started. The stun flag is passed in with it.
		case EnemyStatus.NOW_STATUS.NORMAL:
			normalMove();
			switch(Status.typeEnemy)
			{
			case EnemyStatus.ENEMY_TYPE.Ghost1:
			case EnemyStatus.ENEMY_TYPE.Ghost2:
			case EnemyStatus.ENEMY_TYPE.Ghost3:
				gohostMove();
				break;
				
			case EnemyStatus.ENEMY_TYPE.BattleTreasure1:
			case EnemyStatus.ENEMY_TYPE.BattleTreasure2:
			case EnemyStatus.ENEMY_TYPE.BattleTreasure3:
				TreasureMove();
				break;
				
			default:
				groundMove();
				break;
			}
			//攻撃モードに入っていなかったら攻撃モードに変更
			//バトル開始から動かす
			if (GameManager.getInstance ().GetBattleManager ().GetBattleTimer ().IsStartTimer ()) {
				EnemyAttack.UpdateAttackMove (this, EnemyBadStatusManager.isStan);
			}
			break;
		case EnemyStatus.NOW_STATUS.DAMAGE:
			EnemyDamageManager.DamageMove();
			break;
			
		case EnemyStatus.NOW_STATUS.DEAD:
			// While DEAD, the shadow is adjusted and the scale is tweened until setErase
			// deactivates the object.
			deadShadowMove();
			deadScale();
			break;
			
		case EnemyStatus.NOW_STATUS.HOLD:
			holdMove();
			break;
		}
	}

	/// <summary>
	/// Gets the status.
	/// </summary>
	/// <returns>The status.</returns>
	public EnemyStatus getStatus(){
		return Status;
	}


	/// <summary>
	/// Normals the move.
	/// </summary>
	protected virtual void normalMove(){
		// Clears rotation every NORMAL frame, so a tilted sprite or shadow is straightened.
		_animeBase.GetAnimeObject().transform.eulerAngles	= new Vector3(0f,0f,0f);	
		if(ShadowObj != null){
			ShadowObj.transform.eulerAngles	= new Vector3(0f,0f,0f);
		}	
	}



	/// <summary>
	/// フラッシュムーブ
	/// </summary>
	private void flashMove()
	{
		//明滅する速度
		if(flashMainusFlag == false)
		{
			// Brightness ramps at 4 per second between 0 and 0.5, so each cycle takes 0.25 s. Six
			// cycles take 1.5 s, with the colour channels dipping from 1 to 0.5. Alpha is kept
			// unchanged.
			flashTimer += Time.deltaTime*4f;
			if(flashTimer >= 0.5f)
			{
				flashMainusFlag = true;
				flashTimer = 0.5f;
			}
		}
		else
		{
			flashTimer -= Time.deltaTime*4f;
			
			if(flashTimer <= 0)
			{
				flashMainusFlag = false;
				flashNum++;
				flashTimer = 0f;
				if(flashNum >= 6)
				{
					FlashFlag = false;
					flashNum = 0;
				}
			}
		}
		Color flashColor	= _animeBase.getColor();

		flashColor.b	= 1f-flashTimer;
		flashColor.r	= 1f-flashTimer;
		flashColor.g	= 1f-flashTimer;

		_animeBase.setColor(flashColor);
	}
	//-----------------

	/// <summary>
	/// 影の削除
	/// </summary>
	public void ShadowDestroy(){
		if(ShadowObj != null){
			Destroy(ShadowObj.gameObject);
		}
	}

	//-----------------
	/// <summary>
	/// Groundinit this instance.
	/// </summary>
	void groundInit()
	{
		// Spawns just off the right side at X 450–499 and moves toward a target X of -50 to 199 at
		// 530–759 units per second. It is hidden for the first second.
		float y = UnityEngine.Random.Range(160f,-160f);
		move_pointY  = y;
		transform.localPosition = new Vector3(UnityEngine.Random.Range(450,500),y,(y/100));

		speed	= UnityEngine.Random.Range(530,760);

		move_pointX		= UnityEngine.Random.Range(-50,200);

		Status.IsHiding = true;
		groundMoveTimer =1f;

		if(ShadowObj != null){
			ShadowObj.initShadow(transform,-30f);
		}
	}
	/// <summary>
	/// Groundmoves this instance.
	/// </summary>
	void groundMove(){

		// Clears IsHiding once the 1 s timer runs out.
		if(groundMoveTimer >= 0f){
			groundMoveTimer -= Time.deltaTime;
			if(groundMoveTimer <= 0f){
				Status.IsHiding	= false;
			}
		}

		Vector3 movepoin = transform.localPosition;
		int pointSize = 20;

		//座標判定

		if(transform.localPosition.x >= move_pointX + pointSize){
			movepoin.x -= Time.deltaTime * speed;
		}else if(transform.localPosition.x <= move_pointX - pointSize){
			movepoin.x += Time.deltaTime * speed;
		}

		if(transform.localPosition.y >= move_pointY + pointSize){
			movepoin.y -= Time.deltaTime * speed;
		}else if(transform.localPosition.y <= move_pointY - pointSize){
			movepoin.y += Time.deltaTime * speed;
		}

				
		transform.localPosition	= movepoin;
	}

	/// <summary>
	/// Treasures the init.
	/// </summary>
	void TreasureInit(){
		//画面上からスタート
		float y = UnityEngine.Random.Range(110f,-160f);
		move_pointY  = y;
		// Starts at y=800 and bounces down to the rolled Y over 2 s. TreasureInit sets no speed
		// and no target X.
		transform.localPosition	= new Vector3(UnityEngine.Random.Range(-145,200),800,(y/100));
		
		iTween.MoveTo(this.gameObject,iTween.Hash("y",y,"time",2f,"islocal",true,"easeType",iTween.EaseType.easeOutBounce));

		if(ShadowObj != null){
			ShadowObj.initShadow(transform,-30f);
		}
		
		// Because the timer starts at 0, the first TreasureMove already passes its check and
		// clears IsHiding.
		treasureTimer = 0f;
		
		Status.IsHiding	= true;
	}


	/// <summary>
	/// Treasures the move.
	/// </summary>
	void TreasureMove(){
		
		treasureTimer -= Time.deltaTime;
		if( treasureTimer <= 0f ){
			Status.IsHiding	= false;
			
			
			Vector3 movepoin = transform.localPosition;
			int pointSize = 20;
			
			//座標判定
			if(transform.localPosition.y > move_pointY + pointSize){
				movepoin.y -= Time.deltaTime * speed;
			}
			
			transform.localPosition	= movepoin;
		}
	}


	/// <summary>
	/// Enemies the out side.
	/// </summary>
	/// <returns><c>true</c>, if outside, <c>false</c> otherwise.</returns>
	public bool EnemyOutSide()
	{
		//指定座標を取得
		if(this.transform.position.x >= 320f)
		{
			return true;
		}
		else if(this.transform.position.x <= -320f)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Sets the target weak.
	/// </summary>
	/// <param name="flag">If set to <c>true</c> flag.</param>
	public void setTargetWeak(bool flag){
		targetWeak = flag;
	}
}
