/*
 * Boss part that shares the boss's bone animation. damgeHit tints the whole mesh pink and starts a
 * 0.3 s timer, and Move counts the timer down and restores white when it runs out.
 */
using UnityEngine;

//===============================================================
/// <summary>
/// ボスの部位 (BossObj.AttackPoints)
/// 部位ごとの絵はなく、ボス全体のボーンアニメーションを使う。攻撃されるとボスが赤くなる
/// </summary>
//===============================================================
public class BossAnimationObj : EnemyMove
{
	//攻撃されて赤くなっている時間
	const float DAMAGE_COLOR_TIME = 0.3f;

	SmoothMoves.BoneAnimation animeObj;
	float damageColorTimer;

	/// <summary>
	/// ボスのボーンアニメーション (スライムキングは持たない)
	/// </summary>
	public void SetAnimation(SmoothMoves.BoneAnimation anime)
	{
		animeObj = anime;
	}

	//部位はボスといっしょに動くので、敵の絵の向きは直さない
	protected override void normalMove()
	{
	}

	public override void damgeHit()
	{
		// Without an animation, a hit changes nothing and the timer stays at zero, so Move never
		// touches a mesh.
		if (animeObj == null)
		{
			return;
		}
		animeObj.SetMeshColor(new Color(1f, 0.5f, 0.5f, 1f));
		damageColorTimer = DAMAGE_COLOR_TIME;
	}

	public override void Move()
	{
		if (damageColorTimer <= 0f)
		{
			return;
		}
		damageColorTimer -= Time.deltaTime;
		if (damageColorTimer <= 0f)
		{
			animeObj.SetMeshColor(Color.white);
		}
	}
}
