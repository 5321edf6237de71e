/*
 * Slides a sprite rightward from the character's animation base point for 0.8 s, fading it over
 * the last 0.3 s, then calls InitEffect.
 */
using UnityEngine;
using System.Collections;

public class Charge : EffectMain {
	[SerializeField] tk2dSprite sprite;

	/// <summary>
	/// 出現時の処理
	/// </summary>
	/// <param name="main">親</param>
	public override void OnStart(EffectMain main){
		sprite.color = new Color( 1, 1, 1, 1 );
		StartCoroutine( ChargeMove() );
		base.OnStart(main);
	}

	/// <summary>
	/// チャージ
	/// </summary>
	IEnumerator ChargeMove() {
		float timer = 0;
		while (true) {
			yield return null;
			Vector3 point = getcharadata().GetAnimePointBase();
			point.x += 100 + timer * 150;
			transform.localPosition = point;
			timer += Time.deltaTime;
			if ( timer >= 0.5f ) {
				// Alpha falls three units per second past 0.5 s, e.g. at 0.7 s it is 1-0.2*3 =
				// 0.4.
				sprite.color = new Color( 1, 1, 1, 1-(timer-0.5f)*3 );
			}
			if ( timer >= 0.8f ) {
				break;
			}
		}
		InitEffect();
	}
}
