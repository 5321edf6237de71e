/*
 * Runs an oil-drum hazard as a scene machine advanced in OnMove: the drum tips after 1.5 s, the
 * puddle grows, then it waits up to 15 s. A HOT-type hit reaching the puddle during that wait
 * switches to the burning scene, which lights both fires, shrinks the drum, makes HOT hit boxes
 * every 0.5 s and fades the oil over ten seconds. Both paths end in END_SCENE and InitEffect,
 * which stops the iTween tweens first.
 */
using UnityEngine;

public class OilShock : EffectMain {
	/// <summary>
	/// Stage: 0 wait, 1 tipping, 2 puddle waiting for fire, 3 burning (FRAME_SCENE), 4 ending
	/// (END_SCENE).
	/// </summary>
	int scene;
	float timer;
	//ヒットチェックタイマー
	float hitCheckTimer;
	//ドラム
	[SerializeField] SpriteRenderer drum;
	//オイルオブジェクト
	[SerializeField] GameObject oilObject;
	[SerializeField] SpriteRenderer oil;
	[SerializeField] ParticleSystem[] fires;
	//火が出ているか
	bool isFire;
	//火のタイマー
	float fireTimer;
	//ボスに当たるの回数
	const float MAX_HIT = 20f;
	//ドラムが壊れる時間
	const float MAX_TIME = 10f;
	//ボスに当たった時の遷移
	const int FRAME_SCENE = 3;
	//終わった時のシーン
	const int END_SCENE = 4;
	//アルフェ値
	float oilAlphe;
	/// <summary>
	/// 出現時の処理
	/// </summary>
	/// <param name="main">親</param>
	public override void OnStart( EffectMain main ) {
		base.OnStart( main );
		//初期セット
		InitData();
	}

	/// <summary>
	/// Also hides and clears both fire particles and scales the whole effect to 1 over 0.4 s; fires
	/// needs at least two entries.
	/// </summary>
	public override void OnFirstMove() {
		base.OnFirstMove();
		//初期セット
		InitData();
		//ファイヤーオブジェクト非表示
		fires[ 0 ].Clear();
		fires[ 0 ].gameObject.SetActive( false );
		fires[ 1 ].Clear();
		fires[ 1 ].gameObject.SetActive( false );
		iTween.ScaleTo( gameObject, iTween.Hash( "x", 1, "y", 1, "time", 0.4f ) );
	}

	void InitData() {
		scene = 0;
		timer = 0;
		drum.transform.localScale = new Vector3( 1, 1, 1 );
		drum.transform.eulerAngles = new Vector3( 0, 0, 0 );
		// The puddle starts at zero scale and is grown by the tween in scene 1.
		oilObject.transform.localScale = new Vector3( 0, 0, 0 );
		oil.color = new Color( 1, 1, 1, 1 );
		oil.gameObject.SetActive( true );
		oilAlphe = 1;
	}

	/// <summary>
	/// 動きの処理
	/// </summary>
	public override void OnMove() {
		base.OnMove();
		timer += Time.deltaTime;
		switch ( scene ) {
			case 0:
				//少し経ったらドラムを倒す
				if ( timer >= 1.5f ) {
					SoundManager.main.Play( SoundManager.SOUND_TYPE.Impact );
					EffectMain smoke = EffectManager.main.EffectCreate( EffectConst.EFFECT_TYPE.Impuct );
					Vector3 pos = transform.localPosition;
					pos.z -= 100;
					smoke.transform.localPosition = pos;
					smoke.transform.localScale = new Vector3( 0.3f, 0.3f );
					scene++;
					timer = 0;
					iTween.RotateTo( drum.gameObject, iTween.Hash( "z", -90, "time", 0.5f, "easeType", iTween.EaseType.linear ) );
				}
				break;
			case 1:
				if ( timer >= 0.5f ) {
					iTween.ScaleTo( oilObject, iTween.Hash( "x", 1f, "y", 1f, "time", 0.5f, "easeType", iTween.EaseType.linear ) );
					timer = 0;
					scene++;
				}
				break;
			case 2:
				//一定時間たったら終了
				if ( timer >= 15f ) {
					scene = END_SCENE;
					timer = 0;
				}
				break;
			case FRAME_SCENE:
				fireTimer += Time.deltaTime;
				// One hit box per 0.5 s of burning gives about 20 over the ten-second MAX_TIME.
				if ( fireTimer >= 0.5f ) {
					hitCreate( new Vector3( 300, 300, 250 ), new Vector3( 0, 0, 0 ), new Vector3( 220, 0, 0 ), 0.1f, true,
						EnemyStatus.DEAD_TYPE.HOT, 3, 0.05f );
					fireTimer = 0;
				}
				if ( timer >= MAX_TIME ) {
					scene = END_SCENE;
					timer = 0;
				}
				//オイルのαを下げる
				if ( oilAlphe > 0 ) {
					// Dividing by MAX_TIME takes alpha from 1 to 0 over the ten-second burn; at
					// zero the oil is hidden.
					oilAlphe -= Time.deltaTime / MAX_TIME;
					oil.color = new Color( 1, 1, 1, oilAlphe );
				} else {
					oil.gameObject.SetActive( false );
				}
				break;
			case END_SCENE:
				if ( timer >= 0.1f ) {
					InitEffect();
				}
				break;
		}
	}

	public override void InitEffect() {
		iTween.Stop( gameObject );
		iTween.Stop( drum.gameObject );
		iTween.Stop( oil.gameObject );
		base.InitEffect();
	}

	/// <summary>
	/// オイルにヒットした時の処理
	/// </summary>
	/// <param name="col"></param>
	void OnTriggerEnter2D( Collider2D col ) {
		// Only the waiting scene reacts, so hits while tipping, growing or burning are ignored and
		// ignition happens once.
		if ( scene != 2 ) {
			return;
		}
		HitMain hit;
		hit = col.gameObject.GetComponent< HitMain >();
		if ( hit == null ) {
			return;
		}
		if ( hit.DeadType != EnemyStatus.DEAD_TYPE.HOT ) {
			return;
		}
		//画面縮小
		scene = FRAME_SCENE;
		// The drum shrinks to nothing over MAX_TIME / 4 = 2.5 s.
		iTween.ScaleTo( drum.gameObject, iTween.Hash( "x", 0, "y", 0, "time", MAX_TIME / 4 ) );
		fires[ 0 ].gameObject.SetActive( true );
		fires[ 0 ].Play();
		fires[ 1 ].gameObject.SetActive( true );
		fires[ 1 ].Play();
		SoundManager.main.Play( SoundManager.SOUND_TYPE.FrameHit, false, 1f, 0.8f );
		timer = 0;
	}
}
