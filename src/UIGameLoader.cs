/*
 * Shows a loading screen at startup and checks for the Android expansion (OBB) file. If the file
 * is missing, it starts the download and polls every 0.3 seconds until the file is present. Once
 * the file is there, it loads the "main" scene. The loader survives the scene load, and when
 * "main" arrives it fades its panel out and deactivates itself.
 */
using UnityEngine;
using Prime31.ZestKit;

public class UIGameLoader : MonoBehaviour
{
    public GameObject welmeniaSplash;
    public GameObject loadingWidget;
    public UILabel messageLabel;
	public UIPanel panel;

    void Awake()
    {
        //keep this object from being destroyed when switching scenes
        GameObject.DontDestroyOnLoad(this.gameObject);

        // The message label starts blank and the splash stays hidden. Only the loading widget is
        // visible while the OBB check runs.
        messageLabel.text = string.Empty;
        welmeniaSplash.SetActive(false);
        loadingWidget.SetActive(true);
        
        CheckForObbFile();
        gameObject.SetActive(true);
    }

    void RunGame()
    {
       Application.LoadLevel("main");
    }

    void OnLevelWasLoaded(int sceneId)
    {
        // Only the "main" scene triggers the fade-out, so other scene loads leave the loader on
        // screen.
        if (Application.loadedLevelName == "main")
        {
            Close();
        }
    }

	void Close() {
		// Waits 1 second, fades the panel alpha from 1 to 0 over 0.3 seconds, and deactivates the
		// object only when the tween completes.
		panel.floatPropertyTo("alpha", 1f, 0f, 0.3f).setDelay(1f).setCompletionHandler((x) => {
			gameObject.SetActive(false);
		}).start();
	}

    #region OBB downloader

    void CheckForObbFile()
    {
        // In the editor there is no OBB, so the game loads straight away.
        if (Application.isEditor)
        {
            Debug.Log("ignoring Android OBB downloader because running in editior");
            RunGame();
            return;
        }

        string expPath = GooglePlayDownloader.GetExpansionFilePath();
        if (expPath == null)
        {
            // With no expansion path, the loader shows this message, starts no download and never
            // loads the game.
            messageLabel.text = "Unable to download\nPlease ensure you have an SD Card or external storage";
        }
        else
        {
            string mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
            if (mainPath == null)
            {
                Debug.Log("Downloading Update...");
                messageLabel.text = "Loading...";
                GooglePlayDownloader.FetchOBB();

                // Polling starts immediately and repeats every 0.3 seconds until
                // CheckForDownloadCompleted cancels it.
                InvokeRepeating("CheckForDownloadCompleted", 0, 0.3f);
            }
            else
            {
                Debug.Log("Obb file found. Running game...");
                RunGame();
            }
        }
    }

    private void CheckForDownloadCompleted()
    {
        Debug.Log("Checking for download completed...");
        string expPath = GooglePlayDownloader.GetExpansionFilePath();
        string mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);

        // A null main path means the file is still missing, so the next poll tries again.
        if (mainPath != null)
        {
            Debug.Log("download completed. Running game...");
            CancelInvoke("CheckForDownloadCompleted");
            RunGame();
        }
    }
    #endregion
}
