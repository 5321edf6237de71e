// Stand-in for the AdMob banner service: nothing is shown; it logs what the game asks for.
using UnityEngine;

public class AdMobManager
{
	public void RequestBanner()
	{
		Debug.Log("AdMob: banner requested (not shown)");
	}

	public void HideAds()
	{
		Debug.Log("AdMob: banner hidden");
	}
}
