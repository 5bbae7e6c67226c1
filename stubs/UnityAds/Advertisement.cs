// Stand-in for Unity Ads' Advertisement (UnityEngine.Advertisements), written for this project: an ad service with no ads: ready 3 s of game time after Initialize and not while a video shows; a shown video lasts 3 s of game time and reports Finished.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		const float ReadyDelay = 3f;
		const float VideoLength = 3f;

		static bool initialized;
		static bool loaded;
		static bool showing;

		public static bool isInitialized
		{
			get { return initialized; }
		}

		public static void Initialize(string gameId, bool testMode = false)
		{
			initialized = true;
			Debug.Log("Advertisement: initialize " + gameId + (testMode ? " (test mode)" : ""));
			PluginCallbacks.AfterSeconds(ReadyDelay, () => { loaded = true; });
		}

		public static bool IsReady(string placementId = null)
		{
			return loaded && !showing;
		}

		/// <summary>Shows a video (the caller has checked IsReady).</summary>
		public static void Show(ShowOptions showOptions)
		{
			showing = true;
			Debug.Log("Advertisement: showing video");
			PluginCallbacks.AfterSeconds(VideoLength, () => {
				showing = false;
				Debug.Log("Advertisement: video finished");
				Report(showOptions, ShowResult.Finished);
			});
		}

		static void Report(ShowOptions showOptions, ShowResult result)
		{
			if (showOptions != null && showOptions.resultCallback != null)
				showOptions.resultCallback(result);
		}
	}
}
