/*
 * Fires a projectile slash: the first OnMove creates a hit box and shows the sprite picked by
 * GetEffectPattern, then the object moves right at 1100 units per second. When HitEraseEvent is
 * called during flight, it keeps moving but fades over one second, adding a short hit box every
 * 0.1 s, and calls InitEffect once alpha reaches zero.
 */
using UnityEngine;

public class SlashShot : EffectMain {
	[SerializeField] SpriteRenderer sprite;
	[SerializeField] Sprite[] spriteMaterials;

	int scene;
	float timer;
	float hitTimer;
	float alphe;

	const int SlashDown = 0;
	const int SlashUp = 1;


	/// <summary>
	/// 出現時のイベント
	/// </summary>
	public override void OnAwake() {
		base.OnAwake();
	}

	/// <summary>
	/// 出現時の処理
	/// </summary>
	/// <param name="main">親</param>
	public override void OnStart( EffectMain main ) {
		base.OnStart( main );
		scene = 0;
		sprite.color = new Color( 1, 1, 1, 1 );
		alphe = 1;
		sprite.gameObject.SetActive( false );
		damageColor = GameConst.WIND_DAMAGE_COLOR;
	}

	/// <summary>
	/// 動きの処理
	/// </summary>
	public override void OnMove() {
		//直進移動
		switch ( scene ) {
			case 0:
				hitCreate( new Vector3( 130, 130, 150 ), new Vector3( 0, 0, 0 ),
					new Vector3( 0, 0, 0 ), 4, true,
					EnemyStatus.DEAD_TYPE.STRAIGHT, 1, 1f );
				scene++;
				sprite.gameObject.SetActive( true );
				// GetEffectPattern must give a valid index into spriteMaterials; SlashDown and
				// SlashUp name 0 and 1.
				sprite.sprite = spriteMaterials[ GetEffectPattern() ];
				break;
			case 1:
				moveStraight();
				break;
			case 2:
				moveStraight();
				alphe -= Time.deltaTime;
				sprite.color = new Color( 1, 1, 1, alphe );
				hitTimer += Time.deltaTime;
				if ( hitTimer >= 0.1f ) {
					hitTimer = 0;
					hitCreate( new Vector3( 130, 130, 150 ), new Vector3( 0, 0, 0 ),
						new Vector3( 0, 0, 0 ), 0.1f, true,
						EnemyStatus.DEAD_TYPE.STRAIGHT, 1, 0.4f );
				}

				if ( alphe <= 0 ) {
					end();
				}
				
				break;
		}
		base.OnMove();
	}

	void moveStraight() {
		Vector3 pos = transform.localPosition;
		pos.x += Time.deltaTime * 1100;
		transform.localPosition = pos;
	}

	/// <summary>
	/// 終わり
	/// </summary>
	void end() {
		InitEffect();
	}

	/// <summary>
	/// 敵にヒットしたのでシーンを変える
	/// </summary>
	/// <param name="obj"></param>
	public override void HitEraseEvent( GameObject obj ) {
		// Only the first call during flight switches to the fading scene; later calls leave the
		// scene as is.
		if ( scene == 1 ) {
			scene++;
			hitTimer = 0;
		}
		base.HitEraseEvent( obj );
	}
}
