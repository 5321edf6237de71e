/*
 * Auto-play loop started by PlayerManager.BattleStart and run until BattleEnd stops it. Every 5
 * seconds it skips the tick while the game is stopped or auto mode is off. Otherwise it keeps the
 * screen awake, searches for a target when none is set, and rolls for each party member whether to
 * try reserving their special.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// プレイヤーのオート行動
/// </summary>
public class PlayerManagerAuto
{
    PlayerManager _mgr;

    public PlayerManagerAuto( PlayerManager mgr )
    {
        _mgr = mgr;
    }

    /// <summary>
    /// オート処理
    /// </summary>
    /// <returns></returns>
    public IEnumerator AutoCoroutine()
    {
        //5秒ごとに判定 毎フレーム見る必要もないので。
        WaitForSeconds waitTimer = new WaitForSeconds( 5 );

        while( true )
        {
            yield return waitTimer;

            if( GameManager.getInstance().isGameStop() ) continue;

            if( !SaveLoad.MySystemData.GetGameAuto() ) continue;
            Screen.sleepTimeout = SleepTimeout.NeverSleep;

            //攻撃ターゲットが設定されていなければ最寄り検索
            if( _mgr.NowTargetEnemy == null )
            {
                // Passes screen point (0,0) with a radius of 1000, much wider than the tap default
                // of 200.
                _mgr.SetAttackTarget( new Vector3(0,0), 1000 );
            }

            //プレイヤーから連携スキルを発動する
            foreach( CharaBase charaBase in _mgr.Players )
            {
                if( charaBase == null ) continue;

                //75%の確率で奥義を予約する
                if( Random.Range( 0, 4 ) >= 1 )
                {
                    _mgr.StackSkillReservation( charaBase.charaIndex, 5 );
                }
            }
        }
    }

}
