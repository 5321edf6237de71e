// SKELETON: 中身は各 issue で書く
using UnityEngine;

public class EnemyAttackMove
{
	public EnemyAttackMove(DisplayEnemyAttackGage gage, EnemyWeapon weapon) { throw new System.NotImplementedException(); }
	public void PowerAddToLevel(int level) { throw new System.NotImplementedException(); }
	public void StartEnemyAttack(bool stanOk, float wait, EnemyWeapon.EnemyWeaponStatus status) { throw new System.NotImplementedException(); }
	public void UpdateAttackMove(EnemyMove enemy, bool isStan) { throw new System.NotImplementedException(); }
}
