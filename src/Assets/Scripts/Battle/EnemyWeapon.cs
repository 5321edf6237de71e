/*
 * Picks one living party member at random and hits it. The hit effect comes from the weapon index
 * and is placed at the target's anime point. A damage sound plays, and then the damage passed in
 * as an argument is applied to the target.
 */
using UnityEngine;

//===============================================================
/// <summary>
/// 敵の武器 (攻撃の強さと種類)。攻撃されたキャラの分だけタイマー (HP) が減る
/// </summary>
//===============================================================
public class EnemyWeapon
{
	public class EnemyWeaponStatus
	{
		//攻撃力 (減らすHP = 秒)
		public float power;
		//武器の種類 (当たったときのエフェクト)
		public int weaponIndex;

		public EnemyWeaponStatus(float power, int weaponIndex)
		{
			this.power = power;
			this.weaponIndex = weaponIndex;
		}
	}

	//武器の種類ごとの当たったときのエフェクト
	static readonly EffectConst.EFFECT_TYPE[] WEAPON_EFFECTS = new EffectConst.EFFECT_TYPE[]
	{
		EffectConst.EFFECT_TYPE.Impuct,
		EffectConst.EFFECT_TYPE.HitImpact,
		EffectConst.EFFECT_TYPE.Bom,
		EffectConst.EFFECT_TYPE.FireDead,
		EffectConst.EFFECT_TYPE.Freeze,
	};

	/// <summary>
	/// 生きているキャラをひとり選んで攻撃する
	/// </summary>
	public void Attack(EnemyMove enemy, EnemyWeaponStatus status, float damage)
	{
		System.Collections.Generic.List<CharaBase> targets = new System.Collections.Generic.List<CharaBase>();
		foreach (CharaBase chara in PlayerManager.GetInstance().getPlayers())
		{
			if (chara != null && chara.status.act_Status != CharaStatus.CHARA_ACT_STATUS.DEAD)
			{
				targets.Add(chara);
			}
		}
		// Returning here keeps targets from being indexed while the list is empty, so no effect,
		// sound or damage happens.
		if (targets.Count == 0)
		{
			return;
		}
		CharaBase target = targets[Random.Range(0, targets.Count)];

		// The modulo wraps larger indexes onto the five effects. For example, weaponIndex 7 gives
		// 7 % 5 = 2, which is Bom.
		EffectMain effect = EffectManager.main.EffectCreate(WEAPON_EFFECTS[status.weaponIndex % WEAPON_EFFECTS.Length]);
		// EffectCreate gives null when the prefab can't be loaded; the hit still lands, only with
		// no visible effect.
		if (effect != null)
		{
			effect.transform.localPosition = target.GetAnimePointBase();
		}
		SoundManager.main.Play(SoundManager.SOUND_TYPE.damage, false, 1f, 0.8f);
		target.DamageHit(damage);
	}
}
