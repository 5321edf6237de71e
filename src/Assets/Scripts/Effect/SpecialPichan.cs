/*
 * Plays a special move as a thirteen-stage scene machine in OnMove. The character jumps up, an
 * item pops in and rises to it, it eats, then shakes through faces 2 to 6 and breathes fire with a
 * red fading Flash and a SpecialStop effect. The breath creates ten HOT hit boxes 0.4 s apart
 * along its current angle, then the faces unwind, it jumps back down and calls InitEffect.
 * firstSetting restores the start layout from both OnStart and OnFirstMove.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpecialPichan : EffectMain {
	[ SerializeField ] SpriteRenderer mainObject;
	[ SerializeField ] GameObject specialItem;
	/// <summary>
	/// Indexes 0 to 6 are used, so the list needs at least seven sprites; 1 shows in stage 5 and 2
	/// to 6 in stages 7 to 10.
	/// </summary>
	[ SerializeField ] List< Sprite > spriteTexs;
	[ SerializeField ]ParticleSystem FireBreathObject;
	int scene;
	float timer;
	int nowFace;
	float targetAngle;
	float nowAngle;
	int hitNum;
	Flash fadeEffect;
	public override void OnStart( EffectMain main ) {
		base.OnStart( main );
		firstSetting();
		damageColor = GameConst.FIRE_DAMAGE_COLOR;
	}

	public override void OnFirstMove() {
		base.OnFirstMove();
		firstSetting();
	}

	void firstSetting() {
		scene = 0;
		timer = 0;
		float posY = -220;
		transform.localPosition = new Vector3( -150, posY, 0 );
		iTween.Stop( specialItem.gameObject );
		specialItem.transform.localPosition = new Vector3( 105, 250, 0 );
		specialItem.transform.localScale = new Vector3( 0, 0, 0 );
		iTween.Stop( mainObject.gameObject );
		mainObject.sprite = spriteTexs[0];
		mainObject.transform.localPosition = new Vector3( 0, -200, 0 );
		FireBreathObject.gameObject.SetActive( false );
		FireBreathObject.Clear();
		targetAngle = -45;
		nowAngle = targetAngle;
		hitNum = 0;
	}

	public override void OnMove() {
		base.OnMove();
		timer += Time.deltaTime;
		switch ( scene ) {
			//ジャンプして表示
			case 0:
				// Stage 0 only starts the tween; stage 1 waits 0.6 s so the 0.5 s jump completes.
				iTween.MoveTo( mainObject.gameObject, iTween.Hash( "y", 0, "time", 0.5f, "easetype", iTween.EaseType.linear, "islocal", true ) );
				SoundManager.main.Play( SoundManager.SOUND_TYPE.Jump );
				scene++;
				break;
			case 1:
				if ( timer >= 0.6f ) {
					timer = 0;
					scene++;
				}
				break;
			//調理器具に入る
			case 2:
				iTween.ScaleTo( specialItem.gameObject, iTween.Hash( "x", 1, "y", 1, "time", 0.3f, "easetype", iTween.EaseType.easeOutElastic, "islocal", true ) );
				scene++;
				timer = 0;
				break;
			case 3:
				if ( timer >= 0.4f ) {
					timer = 0;
					scene++;
				}
				break;
			//飛び上がる
			case 4:
				iTween.MoveTo( specialItem.gameObject, iTween.Hash( "y", 65, "time", 0.6f, "easetype", iTween.EaseType.linear, "islocal", true ) );
				scene++;
				timer = 0;
				break;
			//ピチャンの口を開ける
			case 5:
				if ( timer >= 0.3f ) {
					mainObject.sprite = spriteTexs[1];
					scene++;
					timer = 0;
				}
				break;
			//ピチャンが食べる
			case 6:
				if ( timer >= 0.4f ) {
					mainObject.sprite = spriteTexs[0];
					specialItem.transform.localScale = new Vector3( 0, 0, 0 );
					scene++;
					timer = 0;
					SoundManager.main.Play( SoundManager.SOUND_TYPE.Eat );
				}
				break;
			case 7:
				if ( timer >= 0.2f ) {
					timer = 0;
					scene++;
					// nowFace restarts at 2; stage 8 steps it to 3, 4, 5 and 6 every 0.2 s, so the
					// breath starts 0.8 s later.
					nowFace = 2;
					mainObject.sprite = spriteTexs[ nowFace ];
					SoundManager.main.Play( SoundManager.SOUND_TYPE.Ora );
					//震える演出
					iTween.ShakePosition( mainObject.gameObject, iTween.Hash( "x", 10, "y", 10, "time", 0.9f ) );
				}
				break;
			case 8:
				if ( timer >= 0.2f ) {
					nowFace++;
					timer = 0;
					mainObject.sprite = spriteTexs[ nowFace ];
					if ( nowFace >= 6 ) {
						scene++;
						FireBreathObject.gameObject.SetActive( true );
						FireBreathObject.Play();
						iTween.ShakePosition( mainObject.gameObject, iTween.Hash( "x", 15, "y", 15, "time", 4f ) );
						fadeEffect = EffectManager.main.EffectCreate( EffectConst.EFFECT_TYPE.Flash ) as Flash;
						fadeEffect.SetEffectPattern( Flash.Color_Red );
						fadeEffect.FlashSetting( Flash.FLASH_TYPE.Fade );
						EffectManager.main.EffectCreate( EffectConst.EFFECT_TYPE.SpecialStop );
					} 
				}
				break;
			case 9:
				//タイマーに応じて角度を変える
				if ( nowAngle >= targetAngle ) {
					nowAngle -= Time.deltaTime * 100;
				} else {
					nowAngle += Time.deltaTime * 100;
				}
				FireBreathObject.transform.localEulerAngles = new Vector3( nowAngle, 90, 0 );
				//角度の差分があったらセット
				if ( timer >= 0.4f ) {
					// A zero from CalculationEnemyAngle falls back to -45; otherwise the sign
					// flips, e.g. 30 gives a target of -30.
					float angleData = CalculationEnemyAngle();
					if ( angleData == 0 ) {
						targetAngle = -45;
					} else {
						targetAngle = angleData * -1;
					}

					SoundManager.main.Play( SoundManager.SOUND_TYPE.FrameHit, false, 1f, 0.8f );
					timer = 0;
					//何連撃分出るか
					hitCreate( new Vector3( 2000, 250, 50 ), new Vector3( 0, 0, 0 ),
						new Vector3( 0, 0, 0 ), 0.2f, true,
						EnemyStatus.DEAD_TYPE.HOT, 10, 0.1f );
					// The new hit box sits at the effect origin, rotated by -nowAngle around z,
					// e.g. nowAngle -45 gives 45 degrees.
					getHitObj().transform.localPosition = new Vector3( 0, 0 );
					getHitObj().transform.eulerAngles = new Vector3( 0, 0, -nowAngle );
					hitNum++;
					// Ten rounds at 0.4 s last about four seconds, matching the four-second shake;
					// the red flash is then ended.
					if ( hitNum >= 10 ) {
						scene++;
						timer = 0;
						iTween.ShakePosition( mainObject.gameObject, iTween.Hash( "x", 5, "y", 5, "time", 1f ) );
						fadeEffect.InitEffect();
					}
				}
				break;
			//嫌そうにして元に戻す
			case 10:
				if ( timer >= 0.2f ) {
					// Shows faces 6, 5, 4 and 3 for 0.2 s each, then sprite 0 once nowFace reaches
					// 2.
					if ( nowFace == 2 ) {
						scene++;
						mainObject.sprite = spriteTexs[ 0 ];
					} else {
						mainObject.sprite = spriteTexs[ nowFace ];
						nowFace--;
						timer = 0;
					}
				}
				break;
			//ジャンプして戻す
			case 11:
				iTween.MoveTo( mainObject.gameObject, iTween.Hash( "y", -200, "time", 0.5f, "easetype", iTween.EaseType.linear, "islocal", true ) );
				SoundManager.main.Play( SoundManager.SOUND_TYPE.Jump );
				scene++;
				timer = 0;
				break;
			case 12:
				if ( timer >= 0.6f ) {
					iTween.Stop( mainObject.gameObject );
					InitEffect();
				}
				break;
		}
	}
}
