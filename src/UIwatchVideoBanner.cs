using UnityEngine;

public class UIwatchVideoBanner : MonoBehaviour 
{
	public void OnBtnClicked()
	{
		// The handler is removed in success, so it fires only once for each finished video.
		VideoAds.OnFinishedVideo += success;
		VideoAds.WatchVideoForReward(100);
	}

	void success()	
	{
		VideoAds.OnFinishedVideo -= success;
		gameObject.SetActive(false);
	}

	void Update()
	{
		// The banner's content shows only while an ad is ready; the banner itself stays active so
		// this check keeps running.
		NGUITools.SetActiveChildren(gameObject, UnityEngine.Advertisements.Advertisement.IsReady());
	}
}
