// SKELETON: 中身は各 issue で書く
using UnityEngine;

public class EnemyBadStatus
{
	public class BadStatus
	{
		public BadStatus(CharaBase chara, SkillFixingBase.AWAKENING_SKILL_KIND kind, float time, float val) { throw new System.NotImplementedException(); }
	}

	public bool isStan;
	public bool isDefDown;
	public bool isAtkDown;

	public EnemyBadStatus(EnemyMove enemy, StanStartAnime stan) { throw new System.NotImplementedException(); }
	public void AddBadStatusAndEffect(BadStatus status, Vector3 point) { throw new System.NotImplementedException(); }
	public int CalculationBadStatusAddDamage(int damage) { throw new System.NotImplementedException(); }
	public void UpdateStatus() { throw new System.NotImplementedException(); }
}
