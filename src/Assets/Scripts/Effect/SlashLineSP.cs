/*
 * Creates one long STRAIGHT-type hit box on its first move, then opens the effect's y scale from 0
 * to 1 and closes it again at 10 per second before calling InitEffect.
 */
using UnityEngine;

public class SlashLineSP : EffectMain {
	int		scene;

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
		Vector3 effectData = transform.localScale;
		// Flattening y here lets scene 1 open the line from nothing.
		effectData.y = 0;
		transform.localScale = effectData;
	}

	public override void OnMove() {
		Vector3 effectData = transform.localScale;
		switch ( scene ) {
			case 0:		//当たり判定出現（見た目は広がる演出）
				hitCreate( new Vector3( 2130, 130, 150 ), new Vector3( 0, 0, 0 ),
					new Vector3( 0, 0, 0 ), 0.1f, true,
					EnemyStatus.DEAD_TYPE.STRAIGHT, 10, 1 );
				effectData.y = 0;
				scene++;
				break;
			case 1:		//広がる演出
				// At 10 per second each half takes 0.1 s, so the line shows for about 0.2 s.
				effectData.y += 10 * Time.deltaTime;
				if ( effectData.y >= 1 ) {
					effectData.y = 1;
					scene++;
				}
				break;
			case 2:		//戻る演出
				effectData.y -= 10 * Time.deltaTime;
				if ( effectData.y <= 0 ) {
					effectData.y = 0;
					InitEffect();
				}
				break;
		}
		transform.localScale = effectData;

		base.OnMove();
	}
}
