/*
 * Drives the track and mode selection screen. The tracks list passes a chosen track into
 * SelectItem, which records it, looks up that track's single-player settings by its index in the
 * game's track list, and calls Refresh. Refresh rebuilds the panel from the selected track's mode
 * fields: it places the mode buttons over the active track map and fills the prize, stat, damage
 * and description labels for that mode. Mode and difficulty buttons change fields on the selected
 * track or its settings and then call Refresh again, so the display follows those fields. The
 * race, qualify and buy buttons hand off to game-wide managers, and several race modes close the
 * menu.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class UIModeMenu : MonoBehaviour
{
    public GameManager gm;

    public Transform trackWidget;
    public UILabel headingLabel;
    /// <summary>
    /// Track map objects indexed by selectedTrackId; each one's btnPositions are matched by index
    /// to modeBtns when Refresh places them.
    /// </summary>
    public UIModeMenuTrack[] tracks;

    public GameObject champEvents;
    public UIModeMenuClassEvents classEvents;

    public GameObject lockedOverlay;
    /// <summary>
    /// Slot order as DisableUnusedModes assigns it: 0 endurance, 1 hot lap, 2 ladder, 3
    /// multiplayer, 4 practice, 5 regulation. Refresh uses the same index into each track map's
    /// btnPositions, so every map needs at least this many positions.
    /// </summary>
    public UIModeMenuButton[] modeBtns;
    /// <summary>
    /// Anchors in the same slot order as modeBtns, so the photo lands on the chosen mode's slot,
    /// e.g. ladder uses 2 and regulation uses 5.
    /// </summary>
    public Transform[] PhotoPositions;
    public UITexture photo;

    public UITracksConfirmPopup confirmPopup;

    public GameObject buttonsContainer;

    // track select
    [System.NonSerialized]
    public int selectedTrackId = 0;
    /// <summary>
    /// The track or list entry being shown; null until SelectItem runs, and Refresh aborts while it
    /// is null.
    /// </summary>
    private trackClass selectedItem;

    public UIModeMenuTracksList tracksMenu;

    // stat
    public UILabel statLabel;

    // difficulty selector
    public Transform difficultySelector;

    // detail panel
    public UIPanel detailPanel;
    public UISprite detailIcon;
    public UISprite detailIconGlowSprite;
    public UILabel detailHeadingLabel;
    public UILabel detailDescriptionLabel;

    public Transform damageMeter;
    public UILabel damageMeterLabel;
    public UISprite[] damageMeterPips;
    public Color[] damageMeterPipColours;

    public UISprite easySelectedSprite;
    public UISprite hardSelectedSprite;

    public UILabel prizeLabel;
    public UILabel buyBtnLabel;
    public UILabel qualifyBtnLabel;

    public UIButton RaceBtn;
    /// <summary>
    /// Settings of the last selected entry that is in GameManager's track list; other entries leave
    /// it unchanged. The easy and hard buttons write difficulty into it.
    /// </summary>
    private SinglePlayerManager.trackSettingsClass spTrackSettings = new SinglePlayerManager.trackSettingsClass();

    public UILabel lockedMessageLabel;

    // locking buttons
    public GameObject BuyBtn;
    public GameObject QualifyBtn;

    // this is the panel behind detail tab that we want to make wider for ipad
    public UISprite detailGradSprite;

    public GameObject detailLockedTrackOverlay;

    void Awake()
    {
        buttonsContainer.SetActive(true);

        // On iPad the gradient behind the detail tab is widened, and the detail and tracks panels
        // have their right anchor offsets set to zero.
        if (Device.screenType == ScreenType.ipad)
        {
            detailGradSprite.width = 384;
            detailPanel.rightAnchor.absolute = 0;
            tracksMenu.GetComponent<UIPanel>().rightAnchor.absolute = 0;
        }
    }

    void OnEnable()
    {
        // Paired with OnDisable: the demo race camera is off exactly while this menu is active.
        DemoRace.SetCameraActive(false);
    }

    void OnDisable()
    {
        DemoRace.SetCameraActive(true);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape goes home only while the buy-cash panel is not showing.
            bool buyCashOpen = GameManager.Instance.buyCash.gameObject.activeInHierarchy;

            if (!buyCashOpen)
            {
                OnHomeBtn();
            }
        }
    }

    public void Open()
    {
        GameManager.Instance.header.Refresh();
        confirmPopup.gameObject.SetActive(false);

        // Resets the double-tap guard so OnRaceBtn works again after coming back to this menu.
        raceBtnTapped = false;

        // tracksMenu.Open selects an item, which calls back into SelectItem and Refresh before
        // this object is activated.
        tracksMenu.Open();

        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
        tracksMenu.gameObject.SetActive(false);
    }

    /// <summary>
    /// Entry point from the tracks list; records the item, resolves its track index and settings,
    /// and redraws.
    /// </summary>
    public void SelectItem(trackClass newItem)
    {
        selectedItem = newItem;

        // convert class events mode into singleplayer reg mode for the ui
        bool classEvent = (selectedItem.spSelectedMode == SinglePlayerManager.Mode.classEvents);

        // Only real tracks have an index and settings, so selectedTrackId and spTrackSettings keep
        // their previous values for list-only entries.
        if (GameManager.Instance.tracks.Contains(selectedItem))
        {
            if (classEvent)
            {
                // A real track left in class events mode by SelectCategory is switched back to
                // regulation so the normal track view shows.
                selectedItem.spSelectedMode = SinglePlayerManager.Mode.regulation;
                classEvent = false;
            }

            selectedTrackId = GameManager.Instance.tracks.IndexOf(selectedItem);
            spTrackSettings = GameManager.Instance.singlePlayer.trackSettings[selectedTrackId];
        }

        if (classEvent)
        {
            // The class events entry opens on the category of the player's current vehicle.
            // SelectCategory runs before Refresh, and Refresh's class events branch leaves that
            // prize, damage meter and description in place.
            VehicleCategoryData currentCat = GameManager.Instance.playerSettings.vehicle.category;
            int catId = VehicleDatabase.Instance.categories.IndexOf(currentCat);
            classEvents.SelectCategory(catId);
        }

        Refresh();
    }

    /// <summary>
    /// Redraws everything from selectedItem, selectedTrackId and spTrackSettings. The shared state
    /// is reset first, and then one branch per mode fills in the mode-specific parts.
    /// </summary>
    void Refresh()
    {
        if (selectedItem == null)
        {
            Debug.Log("tracks menu list aborting because selected track is null!");
                return;
        }

        // The track's own selectedMode is copied into the game-wide menuMode, which both this
        // switch and OnRaceBtn read.
        GameManager.Instance.menuMode = selectedItem.selectedMode;

        lockedMessageLabel.text = string.Empty;

        // enable/disable the race button
        RaceBtn.isEnabled = true;
        // An unpurchased track hides the race button and shows the lock overlays and the buy and
        // qualify buttons instead.
        RaceBtn.gameObject.SetActive(selectedItem.purchased);
        lockedOverlay.SetActive(!selectedItem.purchased);
        detailLockedTrackOverlay.SetActive(!selectedItem.purchased);

        BuyBtn.SetActive(!selectedItem.purchased);
        QualifyBtn.SetActive(!selectedItem.purchased);

        // set buybutton name
        buyBtnLabel.text = "$" + selectedItem.price.ToString("N0");

        // set header label
        headingLabel.text = selectedItem.name.ToUpper();
        // For example, qualifyTime 23.5 gives "QUALIFY 23.500 SEC".
        qualifyBtnLabel.text = "QUALIFY " + selectedItem.qualifyTime.ToString("00.000") + " SEC";

        // Only the highlight is set here; the regulation branch below chooses prize and damage by
        // the same difficulty.
        if (spTrackSettings.regulation.Difficulty == difficultyType.easy)
        {
            SelectEasyDifficulty();
        }
        else
        {
            SelectHardDifficulty();
        }

        DisableUnusedModes();

        // Buttons are shown and moved onto the selected map's positions on every pass, which
        // undoes any earlier HideTrackMaps.
        for (int i = 0; i != modeBtns.Length; i++)
        {
            modeBtns[i].gameObject.SetActive(true);
            modeBtns[i].transform.position = tracks[selectedTrackId].btnPositions[i].position;
        }

        // disable all the tracks except the selected
        tracks[selectedTrackId].gameObject.SetActive(true);
        for (int i = 0; i != tracks.Length; i++)
        {
            if (i != selectedTrackId)
            {
                tracks[i].gameObject.SetActive(false);
            }
        }

        // Both event panels start hidden, and only the class events and championship branches turn
        // one back on.
        champEvents.SetActive(false);
        classEvents.gameObject.SetActive(false);

        int lvl = 0;
        int prize = 0;

        // set the real text and photo
        switch (GameManager.Instance.menuMode)
        {
            case RaceMode.singleplayer:

                switch (selectedItem.spSelectedMode)
                {
                    case SinglePlayerManager.Mode.ladder:
                        ShowWidget(widgetType.stat);
                        SetPhotoPos(2);
                        SetDamageMeter(spTrackSettings.ladder.damageMeterSetting);
                        lvl = selectedItem.ladderLevel;
                        // Shows the first-place prize at the track's current ladder level.
                        prize = spTrackSettings.ladder.getPrize(1, lvl);
                        SetPrizeText("$" + prize.ToString("N0"));
                        SetStatText("LEVEL " + lvl.ToString());
                        SetDetailIcon("icon - ladder mode", true);
                        detailHeadingLabel.text = "LADDER";
                        detailDescriptionLabel.text = "Race against progressively faster opponents for increasing prizes.";
                        break;

                    case SinglePlayerManager.Mode.endurance:
                        ShowWidget(widgetType.stat);
                        SetPhotoPos(0);
                        SetDamageMeter(spTrackSettings.endurance.damageMeterSetting);
                        lvl = selectedItem.enduranceLevel;
                        prize = spTrackSettings.endurance.getPrize(1, lvl);
                        SetPrizeText("$" + prize.ToString("N0"));
                        SetStatText("LEVEL " + lvl.ToString());
                        SetDetailIcon("icon - endurance mode", true);
                        detailHeadingLabel.text = "ENDURANCE";
                        detailDescriptionLabel.text = "Race the full 400 lap distance.";
                        break;

                    case SinglePlayerManager.Mode.regulation:

                        ShowWidget(widgetType.difficultySelector);
                        SetPhotoPos(5);

                        var diff = spTrackSettings.regulation.Difficulty;
                        // The difficulty enum value is used as the index into
                        // perDifficultySettings, so that array must follow the enum's order.
                        SetDamageMeter(spTrackSettings.regulation.perDifficultySettings[(int)diff].damageMeterSetting);

                        // The prize shown is for a first-place finish at the chosen difficulty.
                        prize = spTrackSettings.regulation.perDifficultySettings[(int)diff].getPrizeForStanding(1);
                        SetPrizeText("$" + prize.ToString("N0"));

                        SetDetailIcon("icon - regulation mode", true);
                        detailHeadingLabel.text = "REGULATION";
                        detailDescriptionLabel.text = "Race and set the difficulty for higher prizes.";
                        break;

                    case SinglePlayerManager.Mode.classEvents:

                        classEvents.gameObject.SetActive(true);
                        // Class events have no track map, so the buttons and maps are hidden and
                        // the widget area is cleared.
                        HideTrackMaps();

                        ShowWidget(widgetType.none);

                        headingLabel.text = "CLASS EVENTS";
                        break;
                }
                break;

            case RaceMode.hotLap:
                ShowWidget(widgetType.stat);
                SetPhotoPos(1);
                SetDamageMeter(0);
                SetPrizeText(string.Empty);
                // A best time of zero or less shows the placeholder dashes.
                statLabel.text = FormatTimeWithDecimals(selectedItem.hotLapBestTime);
                SetDetailIcon("icon - hot lap mode", true);
                detailHeadingLabel.text = "HOT LAP";
                detailDescriptionLabel.text = "Race against the clock and post your fastest lap on Gamecenter";
                break;

            case RaceMode.practice:
                ShowWidget(widgetType.stat);
                SetPhotoPos(4);
                SetDamageMeter(0);
                statLabel.text = string.Empty;
                SetPrizeText(string.Empty);
                SetDetailIcon("icon - practice mode", true);
                detailHeadingLabel.text = "PRACTICE";
                detailDescriptionLabel.text = "Practice racing lines and dial-in race trim.";
                break;

            case RaceMode.multiplayer:
                ShowWidget(widgetType.stat);
                SetPhotoPos(3);
                SetDamageMeter(1);
                statLabel.text = GameManager.Instance.playerSettings.GetMultiplayerWinsTextForTrack(selectedTrackId);
                // The "+" marks the first-place cash prize for this track as a minimum.
                SetPrizeText("$" + GameManager.Instance.multiplayer.GetCashPrize(1, selectedTrackId).ToString("N0") + "+");
                SetDetailIcon("icon - multiplayer mode", true);
                detailHeadingLabel.text = "MULTIPLAYER";
                detailDescriptionLabel.text = "Race head to head against players from around the world.";
                break;

            case RaceMode.champ:
                // The championship has no photo or track map; its own events panel replaces them.
                photo.gameObject.SetActive(false);
                champEvents.SetActive(true);

                HideTrackMaps();


                ShowWidget(widgetType.none);
                SetDamageMeter(1);
                SetStatText("Season " + GameManager.Instance.playerSettings.championshipSeason);
                // A fixed prize text, not read from any settings.
                SetPrizeText("$5,000");
                headingLabel.text = "CHAMPIONSHIP SEASON " + GameManager.Instance.playerSettings.championshipSeason;
                SetDetailIcon("icon - championship", true);
                detailHeadingLabel.text = "CHAMPIONSHIP";
                detailDescriptionLabel.text = "Race all the rounds and win the season!";
                break;

            case RaceMode.arena:
                // The arena also has no photo or track map.
                photo.gameObject.SetActive(false);
                HideTrackMaps();

                // hide race button until this game mode is enabled
                RaceBtn.gameObject.SetActive(false);

                ShowWidget(widgetType.stat);
                SetDamageMeter(4);
                SetStatText("LEVEL " + GameManager.Instance.playerSettings.arenaLevel);
                SetPrizeText(string.Empty);
                SetDetailIcon("icon - arena", true);
                detailHeadingLabel.text = "DESTRUCTION ARENA";
                detailDescriptionLabel.text = "Last car standing total destruction arena!";
                break;
        }
    }

    /// <summary>
    /// Class events pass glow as false; every other mode shows the glow.
    /// </summary>
    public void SetDetailIcon(string spriteName, bool glow)
    {
        detailIcon.spriteName = spriteName;
        detailIconGlowSprite.gameObject.SetActive(glow);
    }

    /// <summary>
    /// Used by the class events, championship and arena views. The next normal Refresh reactivates
    /// the buttons and the selected map.
    /// </summary>
    private void HideTrackMaps()
    {
        foreach (UIModeMenuButton btn in modeBtns)
        {
            btn.gameObject.SetActive(false);
        }

        foreach (UIModeMenuTrack t in tracks)
        {
            t.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Maps each availability flag to its fixed button slot. A disabled button stays active but
    /// can't be pressed, and its heading becomes transparent.
    /// </summary>
    private void DisableUnusedModes()
    {
        var settings = selectedItem.modesAvailable;

        if (settings.endurance)
        {
            modeBtns[0].SetEnabled();
        }
        else
        {
            modeBtns[0].SetDisabled();
        }

        if (settings.hotLap)
        {
            modeBtns[1].SetEnabled();
        }
        else
        {
            modeBtns[1].SetDisabled();
        }

        if (settings.ladder)
        {
            modeBtns[2].SetEnabled();
        }
        else
        {
            modeBtns[2].SetDisabled();
        }

        if (settings.multiplayer)
        {
            modeBtns[3].SetEnabled();
        }
        else
        {
            modeBtns[3].SetDisabled();
        }

        if (settings.practice)
        {
            modeBtns[4].SetEnabled();
        }
        else
        {
            modeBtns[4].SetDisabled();
        }

        if (settings.regulation)
        {
            modeBtns[5].SetEnabled();
        }
        else
        {
            modeBtns[5].SetDisabled();
        }
    }

    public void SetStatText(string text)
    {
        statLabel.text = text;
    }

    public void SetPrizeText(string text)
    {
        prizeLabel.text = text;
    }

    /// <summary>
    /// Lights pips from the left in that setting's colour, with unlit pips in colour 0. For
    /// example, setting 2 colours pips 0 and 1 with colour 2, and pips 2 and 3 with colour 0.
    /// Values outside 0 to 4 change nothing. This needs four pips and five colours.
    /// </summary>
    public void SetDamageMeter(int setting)
    {
        switch (setting)
        {
            case 0:      // off
                damageMeterLabel.text = "No Damage";
                damageMeterPips[0].color = damageMeterPipColours[0];
                damageMeterPips[1].color = damageMeterPipColours[0];
                damageMeterPips[2].color = damageMeterPipColours[0];
                damageMeterPips[3].color = damageMeterPipColours[0];
                break;

            case 1:      // low
                damageMeterLabel.text = "Damage Low";
                damageMeterPips[0].color = damageMeterPipColours[1];
                damageMeterPips[1].color = damageMeterPipColours[0];
                damageMeterPips[2].color = damageMeterPipColours[0];
                damageMeterPips[3].color = damageMeterPipColours[0];
                break;

            case 2:       // med
                damageMeterLabel.text = "Damage Med";
                damageMeterPips[0].color = damageMeterPipColours[2];
                damageMeterPips[1].color = damageMeterPipColours[2];
                damageMeterPips[2].color = damageMeterPipColours[0];
                damageMeterPips[3].color = damageMeterPipColours[0];

                break;

            case 3:    // high
                damageMeterLabel.text = "Damage High";
                damageMeterPips[0].color = damageMeterPipColours[3];
                damageMeterPips[1].color = damageMeterPipColours[3];
                damageMeterPips[2].color = damageMeterPipColours[3];
                damageMeterPips[3].color = damageMeterPipColours[0];
                break;

            case 4:  //realistic
                damageMeterLabel.text = "Realistic Damage";
                damageMeterPips[0].color = damageMeterPipColours[4];
                damageMeterPips[1].color = damageMeterPipColours[4];
                damageMeterPips[2].color = damageMeterPipColours[4];
                damageMeterPips[3].color = damageMeterPipColours[4];

                break;
        }
    }

    /// <summary>
    /// Which stat-area widget is shown; only one is visible at a time.
    /// </summary>
    public enum widgetType
    {
        none,
        stat,
        difficultySelector,
    }

    void ShowWidget(widgetType widget)
    {
        if (!selectedItem.purchased) widget = widgetType.none; // if the track isnt purchased then none of the other modes are available

        switch (widget)
        {
            case widgetType.none:
                // statLabel is hidden through alpha rather than deactivated, so its text is kept.
                statLabel.alpha = 0;
                difficultySelector.gameObject.SetActive(false);
                break;

            case widgetType.stat:
                statLabel.alpha = 1;
                difficultySelector.gameObject.SetActive(false);
                break;

            case widgetType.difficultySelector:
                statLabel.alpha = 0;
                difficultySelector.gameObject.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Reparents the photo under buttonsContainer, because MovePhotoTo in class events parents it
    /// to its own anchors. It then moves the photo to the slot anchor's world position and tells
    /// the widget its parent changed.
    /// </summary>
    void SetPhotoPos(int id)
    {
        photo.transform.parent = buttonsContainer.transform;
        photo.gameObject.SetActive(true);
        photo.transform.position = PhotoPositions[id].position;
        photo.ParentHasChanged();
    }

    /// <summary>
    /// Formats seconds for display. For example, 83.456 gives TimeSpan 1 min 23 s and ms = 83456 %
    /// 1000 = 456, so the result is "1:23.456". Under a minute, 23.5 gives "23.500 SEC".
    /// </summary>
    string FormatTimeWithDecimals(float TimeValue)
    {
        string result = "- - - -";

        if (TimeValue > 0)
        {
            TimeSpan ts = TimeSpan.FromSeconds(TimeValue);
            float minutes = ts.Minutes;
            float seconds = ts.Seconds;
            float milliseconds = (TimeValue * 1000) % 1000;

            if (minutes > 0)
            {
                result = String.Format("{0:0}:{1:00}.{2:000}", minutes, seconds, milliseconds);
            }
            else
            {
                // Only arguments 1 and 2 appear in this format, so minutes is left out.
                result = String.Format("{1:00}.{2:000}", minutes, seconds, milliseconds) + " SEC";
            }
        }

        return result;
    }

    public void OnHomeBtn()
    {
        GameManager.Instance.mainmenu.Open();
        Close();
    }

    /// <summary>
    /// Stops repeated taps from starting a race twice; it is reset only in Open.
    /// </summary>
    bool raceBtnTapped;
    public void OnRaceBtn()
    {
        if (raceBtnTapped) return;
        raceBtnTapped = true;

        // The game's current track is set from the menu for every mode before branching.
        GameManager.Instance.trackId = selectedTrackId;

        switch (GameManager.Instance.menuMode)
        {
            // Qualify, practice and hot lap start a solo race directly without closing the menu
            // here.
            case RaceMode.qualify:
            case RaceMode.practice:
            case RaceMode.hotLap:
                GameManager.Instance.StartSoloRace();
                break;

            case RaceMode.arena:
                Close();
                break;

            case RaceMode.multiplayer:
                GameManager.Instance.matchmakingUI.Open();
                Close();
                break;

            case RaceMode.singleplayer:
                GameManager.Instance.spStartMenu.open();
                Close();
                break;

            case RaceMode.champ:
                GameManager.Instance.SwitchManager(RaceMode.champ);
                GameManager.Instance.StopMusic(3);
                AudioController.Play("start and idle");
                GameManager.Instance.raceMode = RaceMode.champ;
                // Closes the menu only inside the loading screen's callback, just before the track
                // scene loads through Photon.
                GameManager.Instance.raceLoading.Open(false, 0, delegate
                {
                    Close();
                    PhotonNetwork.LoadLevel(GameManager.Instance.track.sceneName);
                });
                break;
        }
    }

    public void OnBuyBtn()
    {
        confirmPopup.Open(selectedItem);
    }

    /// <summary>
    /// Called when the purchase is confirmed. It deducts the price, marks the track purchased and
    /// saves, then refreshes the header, this panel and the list's purchase ticks. It uses the
    /// track at selectedTrackId, which is the selected item whenever a real track is shown.
    /// </summary>
    public void OnBuyConfirmation()
    {
        GameManager.credits -= GameManager.Instance.tracks[selectedTrackId].price;
        GameManager.Instance.tracks[selectedTrackId].purchased = true;
        GameManager.Instance.prefs.SaveGame();
        GameManager.Instance.header.Refresh();
        Refresh();
        tracksMenu.Refresh();
    }

    /// <summary>
    /// Qualify reuses the race flow by setting menuMode first; the next Refresh resets menuMode
    /// from the track's selectedMode.
    /// </summary>
    public void OnQualifyBtn()
    {
        GameManager.Instance.menuMode = RaceMode.qualify;
        OnRaceBtn();
    }

    public void OnEasyBtn()
    {
        // The difficulty is stored in spTrackSettings, and Refresh then redraws the highlight,
        // damage meter and prize.
        spTrackSettings.regulation.Difficulty = difficultyType.easy;
        Refresh();
    }

    public void OnHardBtn()
    {
        spTrackSettings.regulation.Difficulty = difficultyType.hard;
        Refresh();
    }

    private void SelectEasyDifficulty()
    {
        easySelectedSprite.alpha = 1;
        hardSelectedSprite.alpha = 0;
    }

    private void SelectHardDifficulty()
    {
        easySelectedSprite.alpha = 0;
        hardSelectedSprite.alpha = 1;
    }

    /// <summary>
    /// Practice, multiplayer and hot lap change only selectedMode and leave spSelectedMode as it
    /// was.
    /// </summary>
    public void OnPracticeBtn()
    {
        selectedItem.selectedMode = RaceMode.practice;
        Refresh();
    }

    public void OnMultiplayerBtn()
    {
        selectedItem.selectedMode = RaceMode.multiplayer;
        Refresh();
    }

    /// <summary>
    /// Single-player sub-modes set both fields, because Refresh switches on selectedMode before
    /// spSelectedMode.
    /// </summary>
    public void OnLadderBtn()
    {
        selectedItem.spSelectedMode = SinglePlayerManager.Mode.ladder;
        selectedItem.selectedMode = RaceMode.singleplayer;
        Refresh();
    }

    public void OnRegulationBtn()
    {
        selectedItem.spSelectedMode = SinglePlayerManager.Mode.regulation;
        selectedItem.selectedMode = RaceMode.singleplayer;
        Refresh();
    }

    public void OnHotLapBtn()
    {
        selectedItem.selectedMode = RaceMode.hotLap;
        Refresh();
    }

    public void OnEnduranceBtn()
    {
        selectedItem.spSelectedMode = SinglePlayerManager.Mode.endurance;
        selectedItem.selectedMode = RaceMode.singleplayer;
        Refresh();
    }
}
