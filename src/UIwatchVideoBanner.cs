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
		if(UnityEngine.Advertisements.Advertisement.IsReady())
			NGUITools.SetActiveChildren(gameObject, true);
		else
			NGUITools.SetActiveChildren(gameObject, false);
	}
}
