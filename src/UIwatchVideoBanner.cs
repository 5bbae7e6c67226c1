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
		// The banner shows only while an ad is ready, so it hides again after a video plays.
		if(UnityEngine.Advertisements.Advertisement.IsReady())
		{
			if(gameObject.activeInHierarchy == false)
				gameObject.SetActive(true);
		}
		else
		{
			if(gameObject.activeInHierarchy == true)
				gameObject.SetActive(false);
		}
	}
}
