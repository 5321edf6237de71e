// SKELETON: 中身は各 issue で書く
using UnityEngine;

public class RouteObj : MonoBehaviour
{
	public class displayMode
	{
		public const UI_HOME.ACTION_KIND_MAPROUTE None = UI_HOME.ACTION_KIND_MAPROUTE.None;
	}

	public UI_HOME.ACTION_KIND_MAPROUTE displayType;
}
