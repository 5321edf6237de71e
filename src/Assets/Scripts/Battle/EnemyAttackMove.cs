/*
 * Per-enemy attack timer. StartEnemyAttack sets the wait, the weapon data and the gauge.
 * UpdateAttackMove then advances the timer each frame, attacks through EnemyWeapon when the wait
 * is reached, and shows the fraction on the gauge. Damage is weapon power times the level
 * multiplier, lowered by the enemy's attack-down status.
 */
using UnityEngine;

//===============================================================
/// <summary>
/// 敵の攻撃管理。攻撃する敵はゲージがたまるたびに武器で攻撃する
/// </summary>
//===============================================================
public class EnemyAttackMove
{
	DisplayEnemyAttackGage _attackGage;
	EnemyWeapon _weapon;
	EnemyWeapon.EnemyWeaponStatus _weaponStatus;

	//攻撃するか (剣マークの敵)
	bool _isAttack;
	float _waitTime;
	float _timer;
	//ステージLvによる攻撃力の倍率
	float _levelPower = 1f;

	public EnemyAttackMove(DisplayEnemyAttackGage gage, EnemyWeapon weapon)
	{
		_attackGage = gage;
		_weapon = weapon;
	}

	/// <summary>
	/// ステージLv 1 につき 1% 強くなる
	/// </summary>
	public void PowerAddToLevel(int level)
	{
		// Level 20 gives 1.2.
		_levelPower = 1f + level / 100f;
	}

	/// <summary>
	/// 攻撃開始。isAttack でなければ攻撃しない (ゲージも出さない)
	/// </summary>
	public void StartEnemyAttack(bool isAttack, float waitTime, EnemyWeapon.EnemyWeaponStatus weaponStatus)
	{
		_isAttack = isAttack;
		_waitTime = waitTime;
		_weaponStatus = weaponStatus;
		_timer = 0f;
		// This resets the multiplier, so PowerAddToLevel only takes effect when called after
		// StartEnemyAttack.
		_levelPower = 1f;
		_attackGage.gameObject.SetActive(isAttack);
		_attackGage.SetGage(0f);
	}

	/// <summary>
	/// 毎フレーム。スタン中はゲージが止まる
	/// </summary>
	public void UpdateAttackMove(EnemyMove enemy, bool isStan)
	{
		// A stun freezes both the timer and the gauge where they are.
		if (!_isAttack || isStan)
		{
			return;
		}
		_timer += Time.deltaTime;
		if (_timer >= _waitTime)
		{
			// Any time past the wait is dropped; the next attack takes a full _waitTime.
			_timer = 0f;
			float damage = enemy.EnemyBadStatusManager.CalculationBadStatusAttack(_weaponStatus.power * _levelPower);
			_weapon.Attack(enemy, _weaponStatus, damage);
		}
		_attackGage.SetGage(_timer / _waitTime);
	}
}
