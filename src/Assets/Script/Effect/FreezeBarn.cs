/*
 * Runs a three-stage ice attack. Stage 0 fires three charge pulses 0.5 s apart, and each one plays
 * a wind sound, makes a cold hit and shows one more charge particle system. Stage 1 waits 1 s and
 * spawns a blue Flash. Stage 2 spawns five FrostBirst bursts 0.2 s apart at random offsets, then
 * clears the charges and calls InitEffect.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Freeze barn
/// </summary>
public class FreezeBarn : EffectMain {

	/// <summary>
	/// Freeze effect charge list
	/// </summary>
	[SerializeField] List<ParticleSystem> freezeChargeList;

	/// <summary>
	/// シーン番号
	/// </summary>
	int scene;
	/// <summary>
	/// エフェクトタイマー
	/// </summary>
	float effectTimer;
	/// <summary>
	/// エフェクト番号
	/// </summary>
	int effectNum;

	/// <summary>
	/// Start function
	/// </summary>
	/// <param name="main">Main.</param>
	public override void OnStart(EffectMain main)
	{
		base.OnStart (main);
		// Starting at 0.3 makes the first pulse come 0.2 s after start instead of 0.5 s.
		effectTimer = 0.3f;
		scene = 0;
		foreach (ParticleSystem icile in freezeChargeList) {
			icile.gameObject.SetActive (false);
		}

		damageColor = new Color (0, 0, 1);
	}

	/// <summary>
	/// Move function
	/// </summary>
	public override void OnMove()
	{
		base.OnMove ();
		effectTimer += Time.deltaTime;
		switch (scene) {
		case 0:
			if (effectTimer >= 0.5f) {
				SoundManager.main.Play (SoundManager.SOUND_TYPE.Wind);
				effectTimer = 0;
				hitCreate (new Vector3 (300, 300, 50), transform.localPosition, new Vector3 (20, 20, 20), new Vector3 (0, 0, 0), 0.2f, false, EnemyStatus.DEAD_TYPE.COLD, 5, 0.05f);
				getHitObj ().SetHoldSpeedTime (2);
				// effectNum indexes the list directly, so the list needs at least three entries.
				freezeChargeList [effectNum].gameObject.SetActive (true);
				freezeChargeList [effectNum].Play ();
				effectNum++;
			}

			if (effectNum >= 3) {
				effectNum = 0;
				scene++;
				effectTimer = 0;
			}
			break;
		case 1:
			// effectTimer is not reset here, so it is already at least 1 on entering stage 2, and
			// the first burst fires on the next frame.
			if (effectTimer >= 1f) {
				scene++;
				var obj = EffectManager.main.EffectCreate (EffectConst.EFFECT_TYPE.Flash)as Flash;
				obj.SetEffectPattern (Flash.Color_Blue);
			}
			break;

		case 2:
			if (effectTimer >= 0.2f) {
				effectTimer = 0;
				var obj = EffectManager.main.EffectCreate (EffectConst.EFFECT_TYPE.FrostBirst).GetComponent<FrostBirst> ();
				Vector3 point = transform.localPosition;
				point.x += Random.Range (-50, 50);
				point.y += Random.Range (-50, 50);
				obj.birstSetting (point, this, 360, 0.2f);
				SoundManager.main.Play (SoundManager.SOUND_TYPE.bomBig);
				effectNum++;
			}

			if (effectNum >= 5) {
				effectNum = 0;
				scene++;
				foreach(ParticleSystem icile in freezeChargeList)
				{
					icile.Clear();
				}
				InitEffect();
			}
			break;
		}
	}
}
