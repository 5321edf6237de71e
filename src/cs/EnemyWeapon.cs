// SKELETON: 中身は各 issue で書く
using UnityEngine;

//===============================================================
/// <summary>
/// 敵の武器 (攻撃の間隔と強さ)
/// </summary>
//===============================================================
public class EnemyWeapon
{
	public class EnemyWeaponStatus
	{
		public EnemyWeaponStatus(float interval, int power) { throw new System.NotImplementedException(); }
	}
}
