using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Rewarded video ads through Unity Ads: a video watched to the end pays its cash reward.
/// </summary>
public static class VideoAds
{
    const string GAME_ID = "UNITY_ADS_GAME_ID";

    public delegate void EventHandler();
    /// <summary>
    /// Raised after a video was watched to the end and its reward paid.
    /// </summary>
    public static event EventHandler OnFinishedVideo;

    /// <summary>
    /// True while a video shows, so losing focus to it does not pause a race.
    /// </summary>
    public static bool isPlaying;

    static int pendingReward;

    public static void Init()
    {
        if (!Advertisement.isInitialized)
        {
            Advertisement.Initialize(GAME_ID);
        }
    }

    /// <summary>
    /// Shows a video if one is ready; the reward is paid only when it is watched to the end.
    /// </summary>
    public static void WatchVideoForReward(int cash)
    {
        if (!Advertisement.IsReady())
        {
            return;
        }

        isPlaying = true;
        pendingReward = cash;

        ShowOptions options = new ShowOptions();
        options.resultCallback = OnVideoResult;
        Advertisement.Show(options);
    }

    static void OnVideoResult(ShowResult result)
    {
        isPlaying = false;

        // Skipped or failed videos pay nothing.
        if (result != ShowResult.Finished)
        {
            return;
        }

        GameManager.credits += pendingReward;
        GameManager.Instance.prefs.SaveGame();
        GameManager.Instance.header.Refresh();

        if (OnFinishedVideo != null)
        {
            OnFinishedVideo();
        }
    }
}
