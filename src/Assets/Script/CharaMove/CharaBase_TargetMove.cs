/*
 * Moves a character toward an enemy to attack it. SetNowTargetEnemy stores the enemy and a stand
 * point beside it. TargetUpdate drops dead or outside enemies and, outside boss scenes, picks the
 * nearest one. TargetMove_ReturnResult runs that update, then steps the character and reports
 * TARGET_MOVE, TARGET_EMD or TARGET_NON.
 */
using UnityEngine;

/// <summary>
/// キャラクター行動パーツ
/// </summary>
public class CharaBase_TargetMove
{
    public enum TARGET_MOVE_RESULT
    {
        TARGET_MOVE,
        TARGET_EMD,
        TARGET_NON,
    }

    private CharaBase _charaBase;
	public int TargetInfightDistance = 32;
	public CharaBase_TargetMove(CharaBase charaBase){
		_charaBase = charaBase;
	}

	/// <summary>
	/// 現在殴りこみターゲットの敵取得
	/// </summary>
	/// <returns>The now attack enemy.</returns>
	public EnemyMove NowAttackEnemy { get; private set; }

    /// <summary>
    /// 現在のターゲットポジション
    /// </summary>
    public Vector3 NowTargetPoint { get; private set; }

    /// <summary>
    /// ターゲットを変える
    /// </summary>
    /// <param name="enemy"></param>
	public void SetNowTargetEnemy(EnemyMove enemy){
        
		// A null enemy leaves the previous target and stand point unchanged.
		if (enemy == null){
			return;
		}
		iTween.Stop(_charaBase.gameObject);

		NowAttackEnemy = enemy;
		Vector3 targetPoint = NowAttackEnemy.transform.position;
		// The stand point sits TargetInfightDistance to the left of the enemy and 10 below it, in
		// world coordinates; with the default 32, an enemy at (400, 0) gives (368, -10).
		targetPoint.x -= TargetInfightDistance;
		targetPoint.y -= 10f;
		NowTargetPoint = targetPoint;
		// オーバーラップ回避
		int index = _charaBase.charaIndex;
		if (PlayerManager.GetInstance ().isCharacterOverLap (index)) {
			Vector3 point = NowTargetPoint;
			// Only indexes 1 and 2 are shifted. Index 1 moves down 25 to 50. Index 2 subtracts a
			// value between -50 and -25, so it moves up 25 to 50.
			if (index == 1){							// 2番目のプレイヤー
				point.y -= UnityEngine.Random.Range ( 25f, 50f);
			}else if (index == 2) {						// 3番目以下
				point.y -= UnityEngine.Random.Range ( -25f, -50f);
			}
			NowTargetPoint = point;
		}
	}

	/// <summary>
	/// ターゲットへ移動処理
	/// </summary>
	/// <returns></returns>
	public TARGET_MOVE_RESULT TargetMove_ReturnResult(){
		TargetUpdate ();
		if ( NowAttackEnemy != null ){
			Vector3 pos = _charaBase.transform.position;
			Vector3 dir = Lib_MoveBase.GetTarget2DPoint ( _charaBase.transform.position, NowTargetPoint );
			pos.x += dir.x * Time.deltaTime * 500f;
			pos.y += dir.y * Time.deltaTime * 500f;
			// The test uses the position before this frame's 500-units-per-second step. Within 10
			// units, an enemy still within 30 refreshes the stand point and movement continues;
			// otherwise the character snaps onto the point.
			if (Vector2.Distance (NowTargetPoint, _charaBase.transform.position) <= 10f ){
				if (Vector2.Distance (NowAttackEnemy.transform.position, _charaBase.transform.position) <= 30f ){
					SetNowTargetEnemy (NowAttackEnemy);
					return TARGET_MOVE_RESULT.TARGET_MOVE;
				}
				pos = NowTargetPoint;
				_charaBase.transform.position = pos;
				return TARGET_MOVE_RESULT.TARGET_EMD;
			}
			_charaBase.transform.position = pos;
			return TARGET_MOVE_RESULT.TARGET_MOVE;
		}else		return TARGET_MOVE_RESULT.TARGET_NON;
    }

	public void TargetUpdatePoint(){
		SetNowTargetEnemy(NowAttackEnemy);
	}

	/// <summary>
	/// ターゲットを任意で変える
	/// </summary>
	public void TargetUpdate(){
		if (NowAttackEnemy != null) {
			if ( NowAttackEnemy.getDead() ){
				NowAttackEnemy = null;
			}
			else if (NowAttackEnemy.EnemyOutSide ( )){
				NowAttackEnemy = null;
			}
		}
		if (NowAttackEnemy == null){
            // ボス戦だったらだめ
            if (GameManager.getInstance().getScene() != GameManager.GAME_SCENE.BOSS_SCENE)
            {
                // AttackTargetEnemys is given the local position before getEnemyNear is read; if
                // that returns null, the target stays empty this frame.
                EnemyManager.getInstance().AttackTargetEnemys(_charaBase.transform.localPosition);
                if (EnemyManager.getInstance().getEnemyNear() != null)
                {
                    SetNowTargetEnemy(EnemyManager.getInstance().getEnemyNear());
                }
            }
		}
	}
	
}
