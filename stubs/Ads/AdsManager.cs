// Stand-in for the rewarded-video ad service (the object GameManager.AdsManagerData holds):
// no video is shown; a few frames after ShowAds it reports that the video was watched to the end.
using System;
using UnityEngine;

public class AdsManager : MonoBehaviour
{
	const int REPORT_FRAMES = 5;

	public event Action OnAdsOk;

	int framesLeft = -1;

	public void ShowAds()
	{
		Debug.Log("Ads: rewarded video shown (stand-in)");
		framesLeft = REPORT_FRAMES;
	}

	void Update()
	{
		if (framesLeft < 0) return;
		if (framesLeft-- > 0) return;
		Debug.Log("Ads: rewarded video watched to the end");
		if (OnAdsOk != null) OnAdsOk();
	}
}
