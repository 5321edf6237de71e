/*
 * Holds the town's route points (every RouteObj child, collected in Awake) and turns taps into
 * walks. In STAGE_SELECT, with no dialog open and input not stopped, a tap near a point sends
 * PlayerManagerMap there. SetUpWayAndReturn builds the walking order by following parentRoute
 * links from both ends.
 */
using UnityEngine;
using System.Collections.Generic;

//===============================================================
/// <summary>
/// 街の道。道順を作り、街をタップしたら建物へ向かわせる
/// </summary>
//===============================================================
public class RouteManager : MonoBehaviour
{
	public enum TownRouteNames
	{
		None,
		PointTitle,
		PointFirst,
		WayShop,
		PointCamp,
		PointQuest,
		PointTutorial,
		PointShop,
		PointRank,
	}

	//タップした点から建物までこの距離なら向かう
	const float TOUCH_DISTANCE = 100f;

	/// <summary>
	/// Set in Awake, so GetInstance returns null before then, and the last manager to wake replaces
	/// any earlier one.
	/// </summary>
	static RouteManager main;

	RouteObj[] routeObjs;

	//画面が開いている間はタップを受け付けない
	bool inputStop;
	float inputStopTimer;

	void Awake()
	{
		main = this;
		routeObjs = GetComponentsInChildren<RouteObj>();
	}

	void Update()
	{
		// A running timer blocks taps before any other check, and counts down only while it is
		// positive.
		if (inputStopTimer > 0f)
		{
			inputStopTimer -= Time.deltaTime;
			return;
		}
		if (inputStop || GameManager.getInstance().getScene() != GameManager.GAME_SCENE.STAGE_SELECT
			|| DialogManager.GetInstance().IsOpenDialog())
		{
			return;
		}
		if (!Library.IsTouchDown())
		{
			return;
		}
		Vector3 point = PlayerManager.GetInstance().getCharaCamera().ScreenToWorldPoint(Library.GetTouchPoint());
		RouteObj route = getNearWayObj(point);
		// Example: a tap 80 from the nearest point starts a walk, while one 120 away is ignored.
		// At least one route point is needed, since getNearWayObj returns null when there are
		// none.
		if (Vector2.Distance(route.transform.localPosition, point) <= TOUCH_DISTANCE)
		{
			PlayerManagerMap.GetInstance().MoveTargetTownRoute(route);
		}
	}

	public static RouteManager GetInstance()
	{
		return main;
	}

	public RouteObj GetRouteObj(string name)
	{
		return System.Array.Find(routeObjs, x => x.name == name);
	}

	//一番近い点
	public RouteObj getNearWayObj(Vector3 point)
	{
		RouteObj near = null;
		float nearDistance = 0f;
		foreach (RouteObj route in routeObjs)
		{
			float distance = Vector2.Distance(route.transform.localPosition, point);
			// On equal distance the earlier point is kept.
			if (near == null || distance < nearDistance)
			{
				near = route;
				nearDistance = distance;
			}
		}
		return near;
	}

	public void SetInputStop(bool flag)
	{
		inputStop = flag;
	}

	public void SetInputStopTimer(float time)
	{
		inputStopTimer = time;
	}

	/// <summary>
	/// start から target までに通る点 (どちらも含む)
	/// 中心へ向かって戻り、target への分かれ道から先へ進む
	/// </summary>
	public List<GameObject> SetUpWayAndReturn(RouteObj target, RouteObj start)
	{
		List<RouteObj> targetWay = new List<RouteObj>();
		// Example: start C with parents B then A, target E with parents D, B, A. Here targetWay is
		// [E, D, B, A]; the walk adds C, then finds B at index 2 and appends D and E, giving [C,
		// B, D, E]. With no shared point, the result is start's chain to its root.
		for (RouteObj route = target; route != null; route = route.parentRoute)
		{
			targetWay.Add(route);
		}

		List<GameObject> way = new List<GameObject>();
		for (RouteObj route = start; route != null; route = route.parentRoute)
		{
			way.Add(route.gameObject);
			int index = targetWay.IndexOf(route);
			if (index >= 0)
			{
				for (int i = index - 1; i >= 0; i--)
				{
					way.Add(targetWay[i].gameObject);
				}
				break;
			}
		}
		return way;
	}
}
