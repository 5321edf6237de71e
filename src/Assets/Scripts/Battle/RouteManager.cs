// SKELETON: 中身は各 issue で書く
using UnityEngine;
using System.Collections.Generic;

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

	public static RouteManager GetInstance() { throw new System.NotImplementedException(); }
	public RouteObj GetRouteObj(string name) { throw new System.NotImplementedException(); }
	public RouteObj getNearWayObj(Vector3 point) { throw new System.NotImplementedException(); }
	public void SetInputStop(bool flag) { throw new System.NotImplementedException(); }
	public void SetInputStopTimer(float time) { throw new System.NotImplementedException(); }
	public List<GameObject> SetUpWayAndReturn(RouteObj target, RouteObj start) { throw new System.NotImplementedException(); }
}
