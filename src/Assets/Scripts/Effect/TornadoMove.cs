/*
 * Runs a tornado in two timed scenes: for 2.3 s the particles play under a green fading Flash
 * while drifting 30 units right, then it sweeps 1200 units right over one second. During the sweep
 * it creates an UPPER-type hit box every 0.15 s, and after 2 s it clears the particles and calls
 * InitEffect.
 */
using UnityEngine;

public class TornadoMove : EffectMain {
	//竜巻エフェクト
	[SerializeField] ParticleSystem TornadoEffect;
	float timer;
	int scene;
	float hitTimer;
	Flash fadeEffect;
	/// <summary>
	/// 出現時の処理
	/// </summary>
	/// <param name="main">親</param>
	public override void OnStart(EffectMain main){
		base.OnStart(main);
		scene = 0;
		// Clears particles left from a previous run before the fresh Play.
		eraseTornado();
		timer = 0;
		TornadoEffect.gameObject.SetActive( true );
		TornadoEffect.Play( true );
		TornadoEffect.transform.localEulerAngles = new Vector3( -75, 0, 0 );
		iTween.MoveAdd( gameObject, iTween.Hash( "x", 30, "time", 2.0f, "easeType", iTween.EaseType.linear ) );
		fadeEffect = EffectManager.main.EffectCreate( EffectConst.EFFECT_TYPE.Flash ) as Flash;
		fadeEffect.SetEffectPattern( Flash.Color_Green );
		fadeEffect.FlashSetting( Flash.FLASH_TYPE.Fade );
	}

	void eraseTornado() {
		TornadoEffect.Clear();
		TornadoEffect.gameObject.SetActive( false );
		scene = 0;
	}

	/// <summary>
	/// 動きの処理
	/// </summary>
	public override void OnMove() {
		//直進移動
		switch ( scene ) {
			case 0:
				timer += Time.deltaTime;
				if ( timer >= 2.3f ) {
					scene++;
					timer = 0;
					iTween.MoveAdd( gameObject, iTween.Hash( "x", 1200, "time", 1f, "easeType", iTween.EaseType.linear ) );
					// Ending the flash here limits the green tint to the wind-up.
					fadeEffect.InitEffect();
				}
				break;
			case 1:
				timer += Time.deltaTime;
				hitTimer += Time.deltaTime;
				//ヒットボックスの取得
				if ( hitTimer >= 0.15f ) {
					hitTimer = 0;
					Vector3 firstPos = transform.localPosition;
					// Hit boxes are centred 150 right of and 90 above the effect's current local
					// position.
					firstPos.x += 150;
					firstPos.y += 90;
					hitCreate( new Vector3( 350, 340, 50 ), firstPos,
						new Vector3( 50, 50, 0 ), new Vector3( 0, 0, 0 ), 0.3f, true,
						EnemyStatus.DEAD_TYPE.UPPER, 10, 1f );
				}
				if ( timer >= 2.0f ) {
					scene++;
					eraseTornado();
					InitEffect();
					
				}
				break;
		}
		base.OnMove();
	}

	/// <summary>
	/// 当たり判定が消えた時の処理
	/// </summary>
	/// <param name="obj">消した当たり判定</param>
	public override void HitEraseEvent(GameObject obj)
	{
		base.HitEraseEvent(obj);
	}
}
