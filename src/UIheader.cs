/*
 * Drives the top header bar across three screen modes. Refresh is the entry point. It shows the
 * menus, racing or arena group for the current mode and fills cash, wins, points, team name and
 * car-number cosmetics from GameManager's player settings. It also resets the photo and shifts the
 * bar to make room for a banner ad. While enabled, the header listens for profile data, which
 * swaps in the player's photo, and for the player's own laps, which rebuild the standings rows;
 * opponent laps arrive through OnOpponentCompletedLap. Both lap paths first write row data with
 * UpdateStandingsData, then refresh or clear rows.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIheader : UIbaseclass
{
    /// <summary>
    /// Selects which child group Refresh shows; in menus mode the bar also moves up 155 units when
    /// no banner ad is present.
    /// </summary>
    public enum Mode {menus, racing, arena};
    /// <summary>
    /// Read only by Refresh, so changing it has no visible effect until Refresh runs again.
    /// </summary>
    public Mode mode;

    public Vector3[] positions;

    public UIPanel headerPanel;
    public UIPanel common;
    public UIPanel menus;

    public GameObject racing;
    public GameObject arena;

    public Texture2D defaultFace;
    public UITexture photoSprite;

    //Cosmetics
    public UILabel carNumber;
    public UISprite carNumberBox;

    public UILabel teamName;
    public UILabel credits;
    public UILabel winsLabel;
    public UILabel pointsLabel;

    //Racing
    public UILabel laps;
    public UILabel laptime_current;
    public UILabel laptime_previous_title;
    public UILabel laptime_previous;
    public UILabel laptime_best_title;
    public UILabel laptime_best;
    public UILabel standing_title;
    public UILabel standing;
    /// <summary>
    /// Rows are addressed by standing, 1 to 8, so the array needs at least nine entries; element 0
    /// is never touched here.
    /// </summary>
    public UIstandings[] standings;

    //arena
    public UILabel arena_name_label;
    public UILabel arena_carsRemaining_label;
    public UILabel arean_pos_label;
    public UILabel arean_level_label;

    /// <summary>
    /// Shown for the extraHigh and default banner heights and hidden only when the banner height
    /// type is none.
    /// </summary>
    public GameObject bannerAdBlockout;
	
	/// <summary>
	/// Paired with OnDisable so a disabled header gets no lap or profile events and the static
	/// events keep no reference to it.
	/// </summary>
	void OnEnable()
    {
        VehicleController.OnPlayerCompletedLap += OnPlayerCompletedLap;
        GameServices.OnPlayerDataLoaded += OnPlayerDataLoaded;
    }

    void OnDisable()
    {
        VehicleController.OnPlayerCompletedLap -= OnPlayerCompletedLap;
        GameServices.OnPlayerDataLoaded -= OnPlayerDataLoaded;
    }

    /// <summary>
    /// Only the local player's profile, matched on gameCenterId, changes the photo; a null photo
    /// falls back to defaultFace. Unloading afterwards lets the replaced texture be freed if
    /// nothing else uses it.
    /// </summary>
    void OnPlayerDataLoaded(GameServices.PlayerData player)
    {
        if (player.playerId == GameManager.Instance.playerSettings.gameCenterId)
        {
            Texture2D newFacePhoto = player.profilePhoto;
            photoSprite.mainTexture = newFacePhoto ?? defaultFace;
            Resources.UnloadUnusedAssets();
        }
    }

    /// <summary>
    /// Titles, the lap counter and the current lap time take the track's header colour as given,
    /// alpha included.
    /// </summary>
    void SetRacingColor(Color color)
    {
        laps.color = color;
        laptime_previous_title.color = color;
        laptime_best_title.color = color;
        standing_title.color = color;

        laptime_current.color = color;

        // Only alpha is forced to 1 here, so these keep the same RGB as the titles and
        // differ only when the track colour is translucent.
        Color opaqueColor = new Color(color.r,color.g,color.b,1f);
        laptime_previous.color = opaqueColor;
        laptime_best.color = opaqueColor;
        standing.color = opaqueColor;
    }

    /// <summary>
    /// The menus case, unlike racing and arena, does not activate the header's own GameObject, so a
    /// hidden header stays hidden in menus mode.
    /// </summary>
    public void Refresh()
    {
        switch (mode)
        {
            case Mode.menus:
                racing.SetActive(false);
                menus.gameObject.SetActive(true);
                arena.SetActive(false);
                break;
            case Mode.racing:
                gameObject.SetActive(true);
                racing.SetActive(true);
                SetRacingColor(GameManager.Instance.track.headerColor);
                menus.gameObject.SetActive(false);
                arena.SetActive(false);
                break;
            case Mode.arena:
                gameObject.SetActive(true);
                racing.SetActive(false);
                menus.gameObject.SetActive(false);
                arena.SetActive(true);
                break;
        }

        // N0 adds group separators and no decimals, e.g. 1234567 credits show as "$1,234,567"
        // under a comma-grouping culture.
        credits.text = "$"+GameManager.credits.ToString("N0");
        winsLabel.text = GameManager.Instance.playerSettings.getTotalWinsText();
        // Format "0" prints no decimal places, so 1234 points show as "1234 PTS".
        pointsLabel.text = GameManager.Instance.playerSettings.allTimeCareerPoints.ToString("0")+" PTS";

        PlayerSettings playerSettings = GameManager.Instance.playerSettings;

        SetCosmetics(playerSettings.cosmeticInfo);
        teamName.text = playerSettings.name;

        // Both branches reset to defaultFace; the player's real photo is applied only by
        // OnPlayerDataLoaded. With a gameCenterId set, unused assets are also unloaded so an
        // earlier photo texture can be freed.
        if (string.IsNullOrEmpty(playerSettings.gameCenterId) == false)
        {
            photoSprite.mainTexture = defaultFace;
            Resources.UnloadUnusedAssets();
        }
        else
        {
            photoSprite.mainTexture = defaultFace;
        }


        //Banner ad height
        Vector3 newPosition;
        // There are three outcomes. extraHigh places the bar at y = -18 with the blockout shown.
        // none hides the blockout and uses y = 155 in menus mode, or 0 otherwise. Any other height
        // uses 0 with the blockout shown.
        switch (BannerAds.heightType)
        {
            case BannerAds.Type.extraHigh: newPosition = new Vector3(0f, -18f, 0f); bannerAdBlockout.SetActive(true); break;
            case BannerAds.Type.none: newPosition = (mode == Mode.menus) ? new Vector3(0, 155, 0) : Vector3.zero; bannerAdBlockout.SetActive(false); break;
            default: newPosition = Vector3.zero; bannerAdBlockout.SetActive(true); break;
        }
        transform.localPosition = newPosition;
    }

    public void SetCosmetics(CosmeticData cosmetics)
    {
        carNumber.text = cosmetics.number.GetText();
        carNumber.color = cosmetics.number.fillColor;
        carNumber.effectColor = cosmetics.number.innerColor;
        carNumberBox.color = cosmetics.bodyColor;
    }

    //Standing Widget
    static bool modeHasStandingWidget
    {
        // Re-read from GameManager on every call. Standings rows are used only in multiplayer,
        // champ and singleplayer race modes, and both lap handlers return early in any other mode.
        get
        {
            RaceMode mode = GameManager.Instance.raceMode;
            return mode == RaceMode.multiplayer || mode == RaceMode.champ || mode == RaceMode.singleplayer;
        }
    }

    /// <summary>
    /// Writes driver and gap into the row matching racer.standing, reading drivers from
    /// RegisteredRacers at standing minus one. That list must be in standing order and hold at
    /// least as many racers as the standing. First place writes row 1 with a zero gap; second place
    /// also rewrites row 1 with the gap from TimeAheadSecondPlace. Standings outside 1 to 8 write
    /// nothing.
    /// </summary>
    void UpdateStandingsData(RacerInfo racer)
    {
        List<RacerInfo> sortedRacers = RaceManager.Instance.RegisteredRacers; 

        if (racer.standing == 1)
        {
            standings[1].Set(sortedRacers[0].driver, 0f);
        }

        if (racer.standing == 2)
        {
            standings[1].Set(sortedRacers[0].driver, TimeAheadSecondPlace(sortedRacers[0],sortedRacers[1]));
        }

        if (racer.standing == 2)
        {
            standings[2].Set(sortedRacers[1].driver, TimeBehindLeader(sortedRacers[0],sortedRacers[1]));
        }

        if (racer.standing == 3)
        {
            // For third place and below, the gap is taken between the leader and the racer passed
            // in; e.g. standing 5 writes row 5 with sortedRacers[4].
            standings[3].Set(sortedRacers[2].driver, TimeBehindLeader(sortedRacers[0],racer));
        }

        if (racer.standing == 4)
        {
            standings[4].Set(sortedRacers[3].driver, TimeBehindLeader(sortedRacers[0],racer));
        }

        if (racer.standing == 5)
        {
            standings[5].Set(sortedRacers[4].driver, TimeBehindLeader(sortedRacers[0],racer));
        }

        if (racer.standing == 6)
        {
            standings[6].Set(sortedRacers[5].driver, TimeBehindLeader(sortedRacers[0],racer));
        }

        if (racer.standing == 7)
        {
            standings[7].Set(sortedRacers[6].driver, TimeBehindLeader(sortedRacers[0],racer));
        }

        if (racer.standing == 8)
        {
            standings[8].Set(sortedRacers[7].driver, TimeBehindLeader(sortedRacers[0],racer));
        }
    }

    /// <summary>
    /// For a player in standing k, rows 1 to k are refreshed and rows k+1 to 8 are cleared. For
    /// example, in 3rd, rows 1 to 3 show and rows 4 to 8 are cleared. Rows other than the ones just
    /// written show whatever UpdateStandingsData last put into them.
    /// </summary>
    void OnPlayerCompletedLap(RacerInfo racer)
    {
        // Once a racer has finished, their laps no longer change the rows.
        if (racer.RacerFinished || !modeHasStandingWidget)
            return;

        UpdateStandingsData(racer);

        if (racer.standing == 1)
        {
            standings[1].Refresh();
            // Emptied after Refresh has run, so the leader row ends with no gap text.
            standings[1].gapLabel.text = string.Empty;
            standings[2].Clear();
            standings[3].Clear();
            standings[4].Clear();
            standings[5].Clear();
            standings[6].Clear();
            standings[7].Clear();
            standings[8].Clear();
        }

        if (racer.standing == 2)
        {
            standings[1].Refresh();
            standings[2].Refresh();
            standings[3].Clear();
            standings[4].Clear();
            standings[5].Clear();
            standings[6].Clear();
            standings[7].Clear();
            standings[8].Clear();
        }

        if (racer.standing == 3)
        {
            standings[1].Refresh();
            standings[2].Refresh();
            standings[3].Refresh();
            standings[4].Clear();
            standings[5].Clear();
            standings[6].Clear();
            standings[7].Clear();
            standings[8].Clear();
        }

        if (racer.standing == 4)
        {
            standings[1].Refresh();
            standings[2].Refresh();
            standings[3].Refresh();
            standings[4].Refresh();
            standings[5].Clear();
            standings[6].Clear();
            standings[7].Clear();
            standings[8].Clear();
        }

        if (racer.standing == 5)
        {
            standings[1].Refresh();
            standings[2].Refresh();
            standings[3].Refresh();
            standings[4].Refresh();
            standings[5].Refresh();
            standings[6].Clear();
            standings[7].Clear();
            standings[8].Clear();
        }

        if (racer.standing == 6)
        {
            standings[1].Refresh();
            standings[2].Refresh();
            standings[3].Refresh();
            standings[4].Refresh();
            standings[5].Refresh();
            standings[6].Refresh();
            standings[7].Clear();
            standings[8].Clear();
        }

        if (racer.standing == 7)
        {
            standings[1].Refresh();
            standings[2].Refresh();
            standings[3].Refresh();
            standings[4].Refresh();
            standings[5].Refresh();
            standings[6].Refresh();
            standings[7].Refresh();
            standings[8].Clear();
        }

        if (racer.standing == 8)
        {
            standings[1].Refresh();
            standings[2].Refresh();
            standings[3].Refresh();
            standings[4].Refresh();
            standings[5].Refresh();
            standings[6].Refresh();
            standings[7].Refresh();
            standings[8].Refresh();
        }
    }

    /// <summary>
    /// An opponent's lap only refreshes the row that opponent now holds, and only if that row is
    /// above the player's standing, matching the rows the player's own lap left visible.
    /// </summary>
    public void OnOpponentCompletedLap(RacerInfo racer)
    {
        if (racer.RacerFinished || !modeHasStandingWidget)
            return;

        UpdateStandingsData(racer);

        // Use the player's cached standing
        int playerStanding = -1;
        if (RaceManager.Instance.cachedPlayerInfo != null)
        {
            playerStanding = RaceManager.Instance.cachedPlayerInfo.standing;
        }

        // An opponent in 2nd refreshes rows 1 and 2, both just rewritten by UpdateStandingsData.
        // An opponent in 1st matches no branch, so its row-1 data is written but not refreshed
        // here.
        if (racer.standing == 2 && playerStanding > 2)
        {
            standings[1].Refresh();
            standings[2].Refresh();
        }

        // Example: with the player in 5th, an opponent reaching 3rd refreshes row 3, while one in
        // 6th refreshes nothing.
        if (racer.standing == 3 && playerStanding > 3)
        {
            standings[3].Refresh();
        }

        if (racer.standing == 4 && playerStanding > 4)
        {
            standings[4].Refresh();
        }

        if (racer.standing == 5 && playerStanding > 5)
        {
            standings[5].Refresh();
        }

        if (racer.standing == 6 && playerStanding > 6)
        {
            standings[6].Refresh();
        }

        if (racer.standing == 7 && playerStanding > 7)
        {
            standings[7].Refresh();
        }

        if (racer.standing == 8 && playerStanding > 8)
        {
            standings[8].Refresh();
        }
    }
}
