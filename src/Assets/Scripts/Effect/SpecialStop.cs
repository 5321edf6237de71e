/*
 * Slows the time scale to 0.25 while counting 0.25 down by Time.fixedDeltaTime each OnMove, then
 * restores battle speed through Library.UpdateBattleTimeSpeed in InitEffect.
 */
using UnityEngine;

public class SpecialStop : EffectMain {
	float stopTimer;

	public override void OnStart( EffectMain main ) {
		base.OnStart( main );
		stopTimer = 0.25f;
		Library.timeScaleChange( 0.25f );
	}

	public override void OnMove() {
		base.OnMove();
		if ( stopTimer >= 0 ) {
			stopTimer -= Time.fixedDeltaTime;
		} else {
			InitEffect();
		}
	}

	public override void InitEffect() {
		Library.UpdateBattleTimeSpeed();
		base.InitEffect();
	}
}
