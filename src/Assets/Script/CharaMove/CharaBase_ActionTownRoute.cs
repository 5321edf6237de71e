/*
 * Walks a character along a list of town waypoints in a coroutine hosted on the character's
 * MonoBehaviour, then decides what happens on arrival. SetMoveWayTarge resets the route and starts
 * wayMove. Each frame, wayMove steps toward the current point, but it skips the frame while
 * IsEventStop is set or while a follower is close behind the member ahead. It ends early once
 * IsMapMove is cleared. After the loop, ActionInBuilding either returns the character to WAIT or
 * hides it and, once every character is erased, hands control to UI_HOME.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 街でのAI行動
/// </summary>
public class CharaBase_ActionTownRoute
{
    private const float SCALE_X = 1.0f;									// 通常Xスケール
    private const float SCALE_Y = 1.0f;									// 通常Yスケール
    private CharaBase charaBaseObj;
	private float waitTimer;
	private Coroutine walkCoroutine;
	TOWN_ROUTE_STATUS townRouteStatus;
	List<GameObject> wayPoints;		// 移動先ポイント
	int nowWayPoint;
	public enum TOWN_ROUTE_STATUS{
		WAIT,
		ROUTE_MOVE,
		BUILDING_ERASE,
	}

	/// <summary>
	/// 散策が許可されているか返す
	/// </summary>
	public bool IsMapMove { get; private set; }

	/// <summary>
	/// 一時的に止められているか返す
	/// </summary>
	public bool IsEventStop { get; private set; }

	public CharaBase_ActionTownRoute(CharaBase obj)
    {
        charaBaseObj = obj;
    }

    /// <summary>
    /// 散策許可
    /// </summary>
    public void OnMapMove()
    {
        this.IsMapMove = true;
		// Each permission change that turns something on resets the state to WAIT with a new
		// waitTimer of 2 to 3 seconds.
		waitInit ();
    }

    /// <summary>
    /// 散策禁止
    /// </summary>
    public void OffMapMove()
    {
        this.IsMapMove = false;
    }

    /// <summary>
    /// 一時停止許可
    /// </summary>
    public void OnEventStop()
    {
        this.IsEventStop = true;
		waitInit ();
    }

    /// <summary>
    /// 一時停止解除
    /// </summary>
    public void OffEventStop()
    {
        this.IsEventStop = false;
    }

	/// <summary>
	/// 移動先経路を渡す
	/// </summary>
	/// <param name="Points">Points.</param>
	public void SetMoveWayTarge( List<GameObject> Points){
		nowWayPoint = 0;
		this.wayPoints = Points;
		SetTownRouteStatus (TOWN_ROUTE_STATUS.ROUTE_MOVE);
		// Stopping any running walk first keeps two wayMove loops from moving one character.
		// Points must hold at least one entry, because wayMove reads index 0 before its first
		// yield.
		if (walkCoroutine != null)
			charaBaseObj.GetComponent<MonoBehaviour> ().StopCoroutine(walkCoroutine);
		walkCoroutine = charaBaseObj.GetComponent<MonoBehaviour> ().StartCoroutine (wayMove ());
	}

	/// <summary>
	/// 移動先経路壊す
	/// </summary>
	public void stopWayMove(){
		if (walkCoroutine != null)
			charaBaseObj.GetComponent<MonoBehaviour> ().StopCoroutine (walkCoroutine);
		walkCoroutine = null;
		waitInit ();
	}

	public GameObject GetNowTargetWay(){
		// Returns null only before any route has been given; after stopWayMove it still returns
		// the last current point.
		if (wayPoints == null){
			return null;
		}
		return wayPoints [nowWayPoint];
	}

	public TOWN_ROUTE_STATUS GetTownRouteStatus(){
		return townRouteStatus;
	}

	private void SetTownRouteStatus( TOWN_ROUTE_STATUS status){
		townRouteStatus = status;
	}

	/// <summary>
	/// 待機状態へ遷移
	/// </summary>
	private void waitInit(){
		SetTownRouteStatus (TOWN_ROUTE_STATUS.WAIT);
		waitTimer = UnityEngine.Random.Range(2f, 3f);
	}

	/// <summary>
	/// 移動先経路行動
	/// </summary>
	/// <returns>The move.</returns>
	private IEnumerator wayMove(){
		CharaBase frontChara = null;
		// The member ahead is looked up once when the walk starts, at charaIndex minus one.
		if ( charaBaseObj.charaIndex != 0 ){
			frontChara = PlayerManager.GetInstance().GetPlayer(charaBaseObj.charaIndex-1);
		}
		AngleTargetRoute (wayPoints [0].transform);
		while(true){
			yield return null;
            if (this.IsEventStop)
                continue;
            // Clearing IsMapMove ends the loop on the next frame, but the arrival steps after the
            // loop still run.
            if ( !this.IsMapMove) break;
			if ( charaBaseObj.charaIndex != 0 && frontChara != null && frontChara.GetDisplay() ){
				float distance =  Vector2.Distance( charaBaseObj.transform.localPosition, frontChara.transform.localPosition );
				// A follower waits while it is within 110 units of a visible member ahead, so
				// followers trail rather than stack.
				if (distance <= 110){
					continue;
				}
			}

			// True means the character moved this frame. The index advances only once the
			// character already sits on the point, so each waypoint costs one extra frame.
			if (MoveTargetRoute ( wayPoints [nowWayPoint].transform ) ){
                continue;
			}
			if ( nowWayPoint >= wayPoints.Count-1 ){
				break;
			}
			nowWayPoint++;
			AngleTargetRoute (wayPoints [nowWayPoint].transform);
		}
		// Only the leader, charaIndex 0, tells PlayerManagerMap to update its route.
		if ( charaBaseObj.charaIndex == 0 ){
			PlayerManagerMap.GetInstance ().UpdateMoveStartRoute ();
		}
		ActionInBuilding ();
	}

	/// <summary>
	/// 街に入る時のアクション
	/// </summary>
	public void ActionInBuilding(){
		UI_HOME.ACTION_KIND_MAPROUTE  status = PlayerManagerMap.GetInstance ().getTargetWayObj ().displayType;
		switch (status) {
		case UI_HOME.ACTION_KIND_MAPROUTE.ON_CHARA_DISPLAY_ONLY:						// キャラをその場に表示
			waitInit ();
			return;
		}
		SetTownRouteStatus(townRouteStatus);
		bool IsSeneMove = false;
		// Every display type except ON_CHARA_DISPLAY_ONLY hides the character and marks it
		// BUILDING_ERASE before CheckAllBuilding_Erase is asked. Movement restriction lifts only
		// when that check is true, while the stageIn sound plays for each character.
		charaBaseObj.DisplayCharacter (false);
		townRouteStatus = TOWN_ROUTE_STATUS.BUILDING_ERASE;
		if ( PlayerManagerMap.GetInstance().CheckAllBuilding_Erase() ){
			IsSeneMove = true;
		}
		if (IsSeneMove){
			PlayerManagerMap.GetInstance ().SwitchingMovementRestriction (false);
			UI_HOME.main.ActionMapRoutePoint(status);
		}
		SoundManager.main.Play ( SoundManager.SOUND_TYPE.stageIn, false );
	}
	
	/// <summary>
	/// ターゲットに向くScaleへと変化
	/// </summary>
	/// <param name="targetPoint">Target point.</param>
	void AngleTargetRoute( Transform targetPoint){
		float dir = 1;
		Vector3 scale = charaBaseObj.transform.localScale;
		if (charaBaseObj.transform.localPosition.x > targetPoint.localPosition.x){
			dir = -1;
		}
		// scale.x becomes exactly 1 or -1, discarding any other x scale; equal x positions face
		// +1.
		scale.x = dir;
		charaBaseObj.transform.localScale = scale;
	}
	
	/// <summary>
	/// 移動先へおおよそ等速で向かう
	/// </summary>
	/// <param name="targetPoint">Target point.</param>
	bool MoveTargetRoute( Transform targetPoint){
		// Each axis moves 850 units per second on its own and is clamped to the target. With
		// deltaTime 0.02, a point 10 units away is reached in one 17-unit step without overshoot.
		Vector3 pos = charaBaseObj.transform.localPosition;
		bool ret = false;
		if (pos.x > targetPoint.localPosition.x){
			pos.x -= Time.deltaTime * 850f;
			ret = true;
			if (pos.x < targetPoint.localPosition.x){
				pos.x = targetPoint.localPosition.x;
			}
		}else if ( pos.x < targetPoint.localPosition.x){
			pos.x += Time.deltaTime * 850f;
			ret = true;
			if (pos.x > targetPoint.localPosition.x){
				pos.x = targetPoint.localPosition.x;
			}
		}
		if (pos.y > targetPoint.localPosition.y){
			pos.y -= Time.deltaTime * 850f;
			ret = true;
			if (pos.y < targetPoint.localPosition.y){
				pos.y = targetPoint.localPosition.y;
			}
		}else if ( pos.y < targetPoint.localPosition.y){
			pos.y += Time.deltaTime * 850f;
			ret = true;
			if (pos.y > targetPoint.localPosition.y){
				pos.y = targetPoint.localPosition.y;
			}
		}
		charaBaseObj.transform.localPosition = pos;
		return ret;
	}
}
