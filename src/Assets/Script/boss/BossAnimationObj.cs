// SKELETON: 中身は各 issue で書く
using UnityEngine;

public class BossAnimationObj : EnemyMove
{
	public void SetAnimation(SmoothMoves.BoneAnimation anime) { throw new System.NotImplementedException(); }
}
