using UnityEngine;

//===============================================================
/// <summary>
/// 街の道の点 (名前は RouteManager.TownRouteNames)
/// </summary>
//===============================================================
public class RouteObj : MonoBehaviour
{
	//着いたときの行動
	public UI_HOME.ACTION_KIND_MAPROUTE displayType;

	//ひとつ街の中心よりの点 (中心は null)
	public RouteObj parentRoute;
}
