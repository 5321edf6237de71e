// SKELETON: 中身は各 issue で書く
using UnityEngine;

public class EnemyManager : MonoBehaviour
{
	public EnemyWeapon GetEnemeyWeaponManager;
	public static EnemyManager getInstance() { throw new System.NotImplementedException(); }
	public static long AddLifeStageVal(StageDataBase stage, long life) { throw new System.NotImplementedException(); }
	public static long GetBaseLife(int stageLevelTypeVal) { throw new System.NotImplementedException(); }
	public void AttackTargetEnemys(Vector3 point) { throw new System.NotImplementedException(); }
	public void AttackTargetEnemys(Vector3 point, int index, float distance) { throw new System.NotImplementedException(); }
	public void DeadEnemy() { throw new System.NotImplementedException(); }
	public void DelCrateTimer() { throw new System.NotImplementedException(); }
	public void EnemyAllDelete() { throw new System.NotImplementedException(); }
	public void EnemyClear() { throw new System.NotImplementedException(); }
	public void EnemyCountInit() { throw new System.NotImplementedException(); }
	public void SetNotCreateFlag(bool flag) { throw new System.NotImplementedException(); }
	public EnemyMove getEnemyNear() { throw new System.NotImplementedException(); }
	public void returnTargetArrow() { throw new System.NotImplementedException(); }
}
