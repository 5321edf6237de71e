using UnityEngine;

public class AddHitDataBase  {

	public AddHitDataBase()
	{

	}

	//タイプ
	public SkillFixingBase.AWAKENING_SKILL_KIND awakeningKind{get;private set;}
	//数値
	public float val{get;private set;}
	//パーセンテージ　攻撃力%とか
	public float per{get;private set;}
	//ブラストスキルとか通常
	public bool IsSpecial{get;private set;}

	/// <summary>
	/// 覚醒データ設定
	/// </summary>
	/// <param name="kind">Kind.</param>
	/// <param name="criticalVal">Critical value.</param>
	/// <param name="criticalPar">Critical par.</param>
	public void SetAwakeningData(SkillFixingBase.AWAKENING_SKILL_KIND kind, int criticalVal, int criticalPar) {
		awakeningKind = kind;
		// The int arguments are widened to float; val holds a flat amount and per holds a
		// percentage, such as attack %.
		val = criticalVal;
		per = criticalPar;
	}

	/// <summary>
	/// ブラストスキルに設定
	/// </summary>
	public void SetIsSpecial() {
		IsSpecial = true;
	}
}
