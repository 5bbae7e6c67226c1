/*
 * Connects the game to Google Play Games for sign-in, achievements and leaderboards. Login starts
 * authentication, and the handlers registered in Awake receive the result; on success the player's
 * id and name are copied into GameManager's playerSettings and, when Photon is connected, passed
 * to the Photon player. Submit first reports achievements by testing progress in GameManager
 * against fixed thresholds, then posts scores to fixed leaderboard ids. Both steps index
 * GameManager's tracks list by position, so that list needs at least five entries in a fixed
 * order.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Prime31;

public class GameServices : MonoBehaviour
{
    public delegate void EventHandler(PlayerData player);
    public static event EventHandler OnPlayerDataLoaded;

    static GameServices instance;

    /// <summary>
    /// Found lazily and, when found, marked to survive scene loads; returns null if no GameServices
    /// exists yet.
    /// </summary>
    public static GameServices Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<GameServices>();
                if (instance != null)
                {
                    DontDestroyOnLoad(instance.gameObject);
                }
            }
            return instance;
        }
    }

    /// <summary>
    /// Ids for one achievement on each service; only playGameServicesId is read here.
    /// </summary>
    [Serializable]
    public class Achievement
    {
        public string name;
        public string gameCenterId;
        public string playGameServicesId;
    }

    public List<Achievement> achievements;

    /// <summary>
    /// Player id and profile photo, the payload type of OnPlayerDataLoaded.
    /// </summary>
    public class PlayerData
    {
        public string playerId;
        public Texture2D profilePhoto;
    }

    /// <summary>
    /// Achievements are reported before scores.
    /// </summary>
    public void Submit()
    {
        CheckForAchievements();
        SubmitLeaderboards();
    }

    /// <summary>
    /// Reports the achievement at one list position as unlocked through its Play Games id.
    /// </summary>
    void SubmitAchievement(int index)
    {
        // The index is a position in the achievements list. CheckForAchievements uses fixed positions 0
        // to 10, so the list needs at least 11 entries in that order.
        string pgId = achievements[index].playGameServicesId;

        Debug.Log("reporting achievement " + pgId);
        PlayGameServices.unlockAchievement(pgId, true);
    }

    public void Login()
    {
        PlayGameServices.authenticate();
    }

    /// <summary>
    /// Scores are submitted before the board opens; nothing happens while the game services setting
    /// is off.
    /// </summary>
    public void ShowLeaderboard()
    {
        if (GameManager.Instance.settingsMenu.gameServices)
        {
            Submit();
            PlayGameServices.showLeaderboard("LEADERBOARD_ID_01");
        }
    }

    /// <summary>
    /// Scores are sent only when the setting is on, the player is signed in and the game is not
    /// running in the editor.
    /// </summary>
    void SubmitLeaderboards()
    {
        if (!GameManager.Instance.settingsMenu.gameServices)
            return;

        if (!PlayGameServices.isSignedIn() || Application.isEditor)
            return;

        PlayGameServices.submitScore("LEADERBOARD_ID_01", GameManager.Instance.playerSettings.points2015, string.Empty);
        PlayGameServices.submitScore("LEADERBOARD_ID_02", GameManager.Instance.playerSettings.championshipSeason, string.Empty);
        PlayGameServices.submitScore("LEADERBOARD_ID_03", GameManager.Instance.playerSettings.mpWinsTrack1, string.Empty);


        // Tracks 0 to 4 each feed a ladder level, an endurance level and a hot-lap best time; the
        // time is multiplied by 100 and truncated, so 83.457 becomes 8345.
        PlayGameServices.submitScore("LEADERBOARD_ID_04", GameManager.Instance.tracks[0].ladderLevel, string.Empty);
        PlayGameServices.submitScore("LEADERBOARD_ID_05", GameManager.Instance.tracks[0].enduranceLevel, string.Empty);
        PlayGameServices.submitScore("LEADERBOARD_ID_06", (int)(GameManager.Instance.tracks[0].hotLapBestTime * 100), string.Empty);

        PlayGameServices.submitScore("LEADERBOARD_ID_07", GameManager.Instance.tracks[1].ladderLevel, string.Empty);
        PlayGameServices.submitScore("LEADERBOARD_ID_08", GameManager.Instance.tracks[1].enduranceLevel, string.Empty);
        PlayGameServices.submitScore("LEADERBOARD_ID_09", (int)(GameManager.Instance.tracks[1].hotLapBestTime * 100), string.Empty);

        PlayGameServices.submitScore("LEADERBOARD_ID_10", GameManager.Instance.tracks[2].ladderLevel, string.Empty);
        PlayGameServices.submitScore("LEADERBOARD_ID_11", GameManager.Instance.tracks[2].enduranceLevel, string.Empty);
        PlayGameServices.submitScore("LEADERBOARD_ID_12", (int)(GameManager.Instance.tracks[2].hotLapBestTime * 100), string.Empty);

        PlayGameServices.submitScore("LEADERBOARD_ID_13", GameManager.Instance.tracks[3].ladderLevel, string.Empty);
        PlayGameServices.submitScore("LEADERBOARD_ID_14", GameManager.Instance.tracks[3].enduranceLevel, string.Empty);
        PlayGameServices.submitScore("LEADERBOARD_ID_15", (int)(GameManager.Instance.tracks[3].hotLapBestTime * 100), string.Empty);

        PlayGameServices.submitScore("LEADERBOARD_ID_16", GameManager.Instance.playerSettings.mpWinsTrack5, string.Empty);

        PlayGameServices.submitScore("LEADERBOARD_ID_17", GameManager.Instance.tracks[4].ladderLevel, string.Empty);
        PlayGameServices.submitScore("LEADERBOARD_ID_18", GameManager.Instance.tracks[4].enduranceLevel, string.Empty);
        PlayGameServices.submitScore("LEADERBOARD_ID_19", (int)(GameManager.Instance.tracks[4].hotLapBestTime * 100), string.Empty);

        // credits is an ObscuredInt and is cast to int for submission.
        PlayGameServices.submitScore("LEADERBOARD_ID_20", (int)GameManager.credits, string.Empty);
        PlayGameServices.submitScore("LEADERBOARD_ID_21", GameManager.Instance.playerSettings.allTimeCareerPoints, string.Empty);
    }


    /// <summary>
    /// Thresholds are re-tested on every call, so achievements already earned are reported again.
    /// </summary>
    void CheckForAchievements()
    {
        int multiplayerWins = GameManager.Instance.playerSettings.multiplayerWins;

        List<trackClass> tracks = GameManager.Instance.tracks;

        // Wins use strict comparisons, so 1, 10, 50 and 100 wins unlock slots 0 to 3; for example,
        // 12 wins report slots 0 and 1.
        if (multiplayerWins > 0)
        {
            SubmitAchievement(0);
        }

        if (multiplayerWins > 9)
        {
            SubmitAchievement(1);
        }

        if (multiplayerWins > 49)
        {
            SubmitAchievement(2);
        }

        if (multiplayerWins > 99)
        {
            SubmitAchievement(3);
        }

        // Slot 4 needs just one track with an endurance level of 2 or more; the count is only
        // tested against zero.
        int counter = 0;
        foreach (trackClass track in tracks)
        {
            if (track.enduranceLevel > 1)
            {
                counter++;
            }
        }

        if (counter > 0)
        {
            SubmitAchievement(4);
        }


        // A championship season above 1 unlocks slot 5, and a season above 4 unlocks slot 6.
        if (GameManager.Instance.playerSettings.championshipSeason > 1)
        {
            SubmitAchievement(5);
        }

        if (GameManager.Instance.playerSettings.championshipSeason > 4)
        {
            SubmitAchievement(6);
        }

        // Owning tracks 1 to 4 unlocks slots 7 to 10; track 0 has no achievement.
        if (tracks[1].purchased)
        {
            SubmitAchievement(7);
        }

        if (tracks[2].purchased)
        {
            SubmitAchievement(8);
        }

        if (tracks[3].purchased)
        {
            SubmitAchievement(9);
        }

        if (tracks[4].purchased)
        {
            SubmitAchievement(10);
        }
    }

    /// <summary>
    /// Authentication results arrive through these static events, so Awake must have run before
    /// Login for them to be handled.
    /// </summary>
    private void Awake()
    {
        GPGManager.authenticationSucceededEvent += authenticationSucceededEvent;
        GPGManager.authenticationFailedEvent += authenticationFailedEvent;
    }
    private void authenticationFailedEvent(string param)
    {
        Debug.Log("Google Play Services authenticationFailedEvent: " + param);
    }
    private void authenticationSucceededEvent(string param)
    {
        Debug.Log("Google Play Services authenticationSucceededEvent: " + param);
        GPGPlayerInfo info = PlayGameServices.getLocalPlayerInfo();

        GameManager.Instance.playerSettings.googlePlayId = info.playerId;

        string name = info.name;
        
        // A null or empty name from the service falls back to fallbackPlayerName.
        if (String.IsNullOrEmpty(name))
        {
            name = GameManager.Instance.fallbackPlayerName;
        }

        GameManager.Instance.playerSettings.name = name;

        // The id is copied to the network player only when Photon is already connected; otherwise
        // it stays in playerSettings.
        if (PhotonNetwork.connected)
        {
            PhotonNetwork.player.SetGooglePlayID(GameManager.Instance.playerSettings.googlePlayId);
        }
    }
}
