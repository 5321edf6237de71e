/*
 * Timed status effects on one enemy. Every BadStatus entry counts down in UpdateStatus and is
 * removed once its time reaches zero or below. After every add or removal, UpdateFlag rebuilds
 * isStan and the summed defense-down and attack-down values from the remaining entries, so stacked
 * entries add together. The damage methods read those sums: taken damage rises up to 2x and dealt
 * power falls no lower than two thirds. The stun star object is shown only while a stun entry
 * remains.
 */
using UnityEngine;
using System.Collections.Generic;

//===============================================================
/// <summary>
/// 敵の状態異常 (覚醒スキルのスタン・防御ダウン・攻撃ダウン)
/// 防御ダウン・攻撃ダウンは重ねるほど効き、時間で切れる
/// </summary>
//===============================================================
public class EnemyBadStatus
{
	public class BadStatus
	{
		public CharaBase chara;
		public SkillFixingBase.AWAKENING_SKILL_KIND kind;
		public float time;
		/// <summary>
		/// Percent points for the two down kinds; the stun case does not read it.
		/// </summary>
		public float val;

		public BadStatus(CharaBase chara, SkillFixingBase.AWAKENING_SKILL_KIND kind, float time, float val)
		{
			this.chara = chara;
			this.kind = kind;
			this.time = time;
			this.val = val;
		}
	}

	//防御ダウンで受けるダメージは最大2倍
	const float DEF_DOWN_MAX = 100f;
	//攻撃ダウンで減らせるダメージは最小3分の2
	const float ATK_DOWN_MIN_RATE = 2f / 3f;

	public bool isStan;
	public bool isDefDown;
	public bool isAtkDown;

	EnemyMove _enemy;
	StanStartAnime _stanStar;
	List<BadStatus> _statusList = new List<BadStatus>();
	float _defDownVal;
	float _atkDownVal;

	public EnemyBadStatus(EnemyMove enemy, StanStartAnime stan)
	{
		_enemy = enemy;
		_stanStar = stan;
	}

	/// <summary>
	/// 状態異常を加え、名前を出す
	/// </summary>
	public void AddBadStatusAndEffect(BadStatus status, Vector3 point)
	{
		// A dead enemy takes no new effects, and no name effect is shown.
		if (_enemy.getDead())
		{
			return;
		}
		_statusList.Add(status);
		UpdateFlag();

		SkillAwakening effect = EffectManager.main.EffectCreate("SkillAwakening") as SkillAwakening;
		if (effect != null)
		{
			effect.transform.localPosition = point;
			effect.SettingSerihu(SkillFixingBase.AWAKENING_SKILL_NAME[(int)status.kind], status.kind == SkillFixingBase.AWAKENING_SKILL_KIND.DEF_DOWN);
		}
	}

	/// <summary>
	/// 防御ダウン中は受けるダメージが増える
	/// </summary>
	public int CalculationBadStatusAddDamage(int damage)
	{
		if (!isDefDown)
		{
			return damage;
		}
		float val = _defDownVal > DEF_DOWN_MAX ? DEF_DOWN_MAX : _defDownVal;
		// Downs of 30 and 50 sum to 80, so 100 damage becomes 180. A sum of 150 is capped to 100,
		// giving 200. The cast truncates.
		return (int)(damage * (1f + val / 100f));
	}

	/// <summary>
	/// 攻撃ダウン中は与えるダメージが減る
	/// </summary>
	public float CalculationBadStatusAttack(float power)
	{
		if (!isAtkDown)
		{
			return power;
		}
		// A down of 20 gives rate 0.8. A down of 50 gives 0.5, which is raised to 0.667.
		float rate = 1f - _atkDownVal / 100f;
		if (rate < ATK_DOWN_MIN_RATE)
		{
			rate = ATK_DOWN_MIN_RATE;
		}
		return power * rate;
	}

	/// <summary>
	/// 毎フレーム。切れた状態異常を消す
	/// </summary>
	public void UpdateStatus()
	{
		if (_statusList.Count == 0)
		{
			return;
		}
		foreach (BadStatus status in _statusList)
		{
			// Every entry loses the same frame time, even when several come from the same kind.
			status.time -= Time.deltaTime;
		}
		_statusList.RemoveAll(x => x.time <= 0);
		UpdateFlag();
	}

	void UpdateFlag()
	{
		// Rebuilt from scratch each time, so nothing carries over from removed entries.
		isStan = false;
		_defDownVal = 0;
		_atkDownVal = 0;
		foreach (BadStatus status in _statusList)
		{
			switch (status.kind)
			{
			case SkillFixingBase.AWAKENING_SKILL_KIND.STAN:
				isStan = true;
				break;
			case SkillFixingBase.AWAKENING_SKILL_KIND.DEF_DOWN:
				_defDownVal += status.val;
				break;
			case SkillFixingBase.AWAKENING_SKILL_KIND.ATK_DOWN:
				_atkDownVal += status.val;
				break;
			}
		}
		isDefDown = _defDownVal > 0;
		isAtkDown = _atkDownVal > 0;
		if (_stanStar != null)
		{
			_stanStar.gameObject.SetActive(isStan);
		}
	}
}
