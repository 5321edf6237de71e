/*
 * Base for pooled effects. On each reuse EffectManager calls StartEffect, which clears the per-use
 * state and calls OnStart. Update then runs OnFirstMove once and OnMove on every frame. The owner,
 * power and awakening data come from SetCharaData or are copied by pastePower. hitCreate turns
 * them into a HitMain, which then moves with the effect, and the first enemy that hit reports
 * becomes the aim for CalculationEnemyAngle. InitEffect deactivates the object, and an inactive
 * object is what the pool takes as free for reuse.
 */
using UnityEngine;

//===============================================================
/// <summary>
/// エフェクトの基底 (EffectManager が出して使い回す)
/// OnAwake → OnStart(main) → OnFirstMove → OnMove (毎フレーム)、InitEffect で終わり
/// </summary>
//===============================================================
public class EffectMain : MonoBehaviour
{
	public Color damageColor = Color.white;

	//一定時間で消す (0 = 自分で InitEffect するまで消えない)
	[SerializeField]
	float lifeTime;

	//出したキャラと威力
	CharaBase charaData;
	int power;
	AddHitDataBase awakeningData;

	int effectPattern;
	bool isFirstMove;
	float lifeTimer;
	HitMain hitObj;
	bool isHitFollow;
	Vector3 hitOffset;
	EnemyMove hitEnemy;
	/// <summary>
	/// OnAwake replaces this with the prefab's own scale, so StartEffect restores the size the
	/// prefab was made with, not 1,1,1.
	/// </summary>
	Vector3 baseScale = new Vector3(1, 1, 1);

	void Awake()
	{
		OnAwake();
	}

	void Update()
	{
		if (isFirstMove)
		{
			isFirstMove = false;
			OnFirstMove();
		}
		OnMove();
	}

	/// <summary>
	/// EffectManager から出すたびに呼ぶ。前回の状態を消して OnStart へ
	/// </summary>
	public void StartEffect()
	{
		charaData = null;
		power = 0;
		awakeningData = null;
		effectPattern = 0;
		hitObj = null;
		hitEnemy = null;
		damageColor = Color.white;
		isFirstMove = true;
		transform.localPosition = Vector3.zero;
		transform.localScale = baseScale;
		transform.localEulerAngles = Vector3.zero;
		// Activating here takes the object out of the pool's free set, because EffectManager
		// treats only inactive instances as free.
		gameObject.SetActive(true);
		OnStart(this);
	}

	/// <summary>
	/// 出したキャラの威力を設定 (hitCreate の powerRate を掛けたものがダメージ)
	/// </summary>
	public void SetCharaData(CharaBase chara, int skillPower, AddHitDataBase awakening)
	{
		charaData = chara;
		power = skillPower;
		awakeningData = awakening;
	}

	//生成時 (一度だけ)
	public virtual void OnAwake()
	{
		baseScale = transform.localScale;
	}

	//出現時。main が別のエフェクトならその威力を引き継ぐ
	public virtual void OnStart(EffectMain main)
	{
		// StartEffect passes this itself, so copying happens only when a caller passes a different
		// effect.
		if (main != null && main != this)
		{
			pastePower(main);
		}
	}

	//出現後の最初のフレーム
	public virtual void OnFirstMove()
	{
		// The countdown is reloaded on the first frame after each reuse, not in StartEffect.
		lifeTimer = lifeTime;
	}

	//毎フレーム。最後に出した当たり判定はエフェクトについて動く
	public virtual void OnMove()
	{
		if (hitObj != null && hitObj.gameObject.activeSelf)
		{
			if (!isHitFollow)
			{
				isHitFollow = true;
				// The offset is taken once per hitCreate. For example, a hit at (3,1) with the
				// effect at (2,0) stays 1,1 away from the effect as it moves.
				hitOffset = hitObj.transform.localPosition - transform.localPosition;
			}
			hitObj.transform.localPosition = transform.localPosition + hitOffset;
		}
		if (lifeTime > 0)
		{
			lifeTimer -= Time.deltaTime;
			if (lifeTimer <= 0)
			{
				InitEffect();
			}
		}
	}

	//当たり判定が最初に敵に当たった。以後その敵をねらう
	public virtual void HitEraseEvent(GameObject hit)
	{
		hitEnemy = hit.GetComponent<EnemyMove>();
	}

	//終わり。プールに戻す
	public virtual void InitEffect()
	{
		iTween.Stop(gameObject);
		StopAllCoroutines();
		gameObject.SetActive(false);
	}

	public CharaBase getcharadata()
	{
		return charaData;
	}

	public HitMain getHitObj()
	{
		return hitObj;
	}

	/// <summary>
	/// ねらう敵への角度 (度)。当てた敵 → キャラのターゲット → 一番近い敵、いなければ 0 (右)
	/// </summary>
	public float CalculationEnemyAngle()
	{
		EnemyMove target = hitEnemy;
		// Falls through when the remembered enemy is null, dead or inactive.
		if (target == null || target.getDead() || !target.gameObject.activeSelf)
		{
			target = charaData != null ? charaData.GetAttackEnemy() : null;
		}
		if (target == null && EnemyManager.getInstance() != null)
		{
			EnemyManager.getInstance().AttackTargetEnemys(transform.position);
			target = EnemyManager.getInstance().getEnemyNear();
		}
		if (target == null)
		{
			return 0;
		}
		Vector3 dir = target.transform.position - transform.position;
		// Atan2 gives radians from -π to π, which are turned into degrees. An enemy straight up
		// gives 90, and one straight left gives 180.
		return (float)(System.Math.Atan2(dir.y, dir.x) * 180.0 / System.Math.PI);
	}

	public int GetEffectPattern()
	{
		return effectPattern;
	}

	public void SetEffectPattern(int pattern)
	{
		effectPattern = pattern;
	}

	public void hitCreate(Vector3 hitSize, Vector3 holdVect, Vector3 holdRandom, float hitTime, bool dead, EnemyStatus.DEAD_TYPE deadType, int hitNum, float powerRate)
	{
		// Uses the effect's own local position as the hit point.
		hitCreate(hitSize, transform.localPosition, holdVect, holdRandom, hitTime, dead, deadType, hitNum, powerRate);
	}

	/// <summary>
	/// 当たり判定を出す。ダメージ = 威力 × powerRate
	/// </summary>
	public void hitCreate(Vector3 hitSize, Vector3 point, Vector3 holdVect, Vector3 holdRandom, float hitTime, bool dead, EnemyStatus.DEAD_TYPE deadType, int hitNum, float powerRate)
	{
		// The cast truncates. Power 7 × 0.5 = 3.5 gives 3, and power 1 × 0.3 gives 0, which is
		// raised to 1; power 0 stays 0.
		int damage = (int)(power * powerRate);
		if (power > 0 && damage < 1)
		{
			damage = 1;
		}
		hitObj = HitManager.GetInstance().hitAdd(charaData, point, damage, new Vector2(hitSize.x, hitSize.y), dead, deadType, holdVect, holdRandom, hitNum, hitTime);
		hitObj.SetDamageText(string.Empty, damageColor);
		hitObj.AwakeningHitDataBase = awakeningData;
		// The hit calls back into HitEraseEvent, and that callback is what sets hitEnemy.
		hitObj.HitEvent = HitEraseEvent;
		// This makes the next OnMove capture a fresh offset for the newer hit.
		isHitFollow = false;
	}

	//別のエフェクトの出し手と威力を写す
	public void pastePower(EffectMain ef)
	{
		charaData = ef.charaData;
		power = ef.power;
		awakeningData = ef.awakeningData;
	}
}
