/*
 * Runs the matchmaking screen that lists grid slots while a room fills. Open refreshes the header,
 * opens matchmaker and puts the local player in slot 0, with the other slots searching. UpdateList
 * then rebuilds the slots from PhotonNetwork.playerList, and from bots once the room is closed,
 * and switches between the countdown and the waiting message. Leaving through the home button or
 * Escape disconnects from Photon, closes GameManager's matchmaker and returns to the mode menu.
 */
using UnityEngine;

public class UImatchmaking : UIbaseclass
{
    public UILabel countdownLabel;
    public UILabel countdownHeadingLabel;
    public UILabel headingLabel;

    public UIplayerSlot[] playerItems;

    void Update()
    {
        // Escape is ignored while the buy-cash popup or the race-loading screen is active in the
        // hierarchy.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            bool purchasePopupOpen = GameManager.Instance.buyCash.gameObject.activeInHierarchy;
            bool prepRaceOpen = GameManager.Instance.raceLoading.gameObject.activeInHierarchy;

            if (!purchasePopupOpen && !prepRaceOpen)
                OnHomeButton();
        }
    }

    public override void Open()
    {
        GameManager.Instance.header.Refresh();
        NGUITools.SetActive(this.gameObject, true);

        matchmaker.Open();
        GameManager.Instance.PlayMusic();
        SetAsMatchmaking();

        countdownLabel.text = string.Empty;
        countdownHeadingLabel.text = string.Empty;
        headingLabel.text = GameManager.Instance.modeName;
    }

    public override void Close()
    {
        NGUITools.SetActive(gameObject, false);
        NGUITools.SetActive(GameManager.Instance.networkErrorPopup, false);
    }

    public void SetAsMatchmaking()
    {
        NGUITools.SetActive(GameManager.Instance.networkErrorPopup, false);
        playerItems[0].FillSlot(GameManager.Instance.playerSettings, 0);

        for (int i = 1; i < playerItems.Length; i++)
            playerItems[i].SetSlotToSearching();

        countdownLabel.gameObject.SetActive(true);
        SetWaitingForDrivers();
    }

    public void SetAsNoConnection()
    {
        // Does nothing while the screen is hidden, so the network error popup only appears over an
        // open matchmaking screen.
        if (this.gameObject.activeInHierarchy)
        {
            NGUITools.SetActive(GameManager.Instance.networkErrorPopup, true);
            ClearPlayerList();
            countdownLabel.gameObject.SetActive(false);
        }
    }

    void ClearPlayerList()
    {
        for (int i = 0; i < playerItems.Length; i++)
            playerItems[i].SetEmpty();
    }
	
	void RefreshCountdownDisplay()
	{
		// Rounded to whole seconds, e.g. 4.6 shows "5"; zero or below falls back to the waiting
		// message.
		float newCountdown = matchmaker.roomCountdown;
		if (newCountdown > 0) {
			countdownHeadingLabel.text = "RACE STARTS IN";
			countdownLabel.text = Mathf.RoundToInt(newCountdown).ToString();
		} else {
			SetWaitingForDrivers();
		}
	}

    void SetWaitingForDrivers()
    {
        countdownHeadingLabel.text = "WAITING FOR MORE DRIVERS...";
        countdownLabel.text = string.Empty;
    }

    public void ClearCountdown()
    {
        countdownHeadingLabel.text = string.Empty;
        countdownLabel.text = string.Empty;
    }

    public void OnHomeButton()
    {
        if(PhotonNetwork.connected)
            PhotonNetwork.Disconnect();

        GameManager.Instance.matchmaker.Close();
        GameManager.Instance.modeMenu.Open();
        Close();
        Resources.UnloadUnusedAssets();
    }

    public void OnTryAgainButton()
    {
        // Reconnects, then resets the slots to the searching layout and hides the network error
        // popup through SetAsMatchmaking.
        GameManager.Instance.networking.connectToNetwork();
        SetAsMatchmaking();
    }

    public void UpdateList()
    {
        PhotonPlayer[] players = PhotonNetwork.playerList;


        // The countdown shows only once at least getMinDrivers() players are in the room.
        if (players.Length >= GameManager.Instance.getMinDrivers())
		{
			RefreshCountdownDisplay();
		}
        else
            SetWaitingForDrivers();


        bool roomAvailableToFillWithBots = false;
        // A joined room whose open flag is false lets bots fill the grid; with no room this stays
        // false.
        if (PhotonNetwork.room != null && PhotonNetwork.room.open == false)
            roomAvailableToFillWithBots = true;


        // Fewer than two players in an open room falls to the else branch, which shows only the
        // local player.
        if (players.Length > 1 || roomAvailableToFillWithBots)
        {
            // Slow devices get one bot only when the room has fewer than two players, and none
            // otherwise; other devices get the track's maxBots.
            int additionalBots = 0; 

            //Hide bots from mobile drivers
            if (Device.IsSlow)
            {
                //still fill on-grid with 1 bot if too low otherwise
                if (players.Length < 2)
                    additionalBots = 1;
                else
                    additionalBots = 0;
            }
            else
                additionalBots = GameManager.Instance.track.maxBots;
            
		    int realCarsLength = players.Length;
		    int gridSize = realCarsLength+ additionalBots;

            // Example: 3 players and maxBots 6 give 9, capped to 8, so bots go into slots 3 to 7.
            if (gridSize  > 8) gridSize = 8;
            for (int i = 0; i < playerItems.Length; i++) {
                bool slotHasPlayer = false;

                foreach (PhotonPlayer player in players) {
                    // Grid ids are 1-based, so slot i holds the player whose grid id is i+1.
                    if (i + 1 == player.LoadGridId()) {
                        playerItems[i].FillSlot(player.LoadDriverData(),i);
                        slotHasPlayer = true;
                    }
                }

                if (roomAvailableToFillWithBots)
                {
					// Bot slots run from the real-car count up to gridSize-1 and are filled after
					// the player match, so within that range a bot replaces any player placed
					// there. bots is indexed by slot number and needs an entry at every index
					// below gridSize.
					if (i >= realCarsLength && i < gridSize)
					{
						DriverInfo botData = GameManager.Instance.multiplayer.bots[i];
						playerItems[i].FillSlot(botData,i);
					} 
					else if (!slotHasPlayer)
					{
						playerItems[i].SetSlotToSearching();
					}
                }
                else if (!slotHasPlayer)
                {
                    playerItems[i].SetSlotToSearching();
                }
            }
        }
        else
        {
            playerItems[0].FillSlot(GameManager.Instance.playerSettings,0);
            for (int i = 1; i < playerItems.Length; i++)
            {
                playerItems[i].SetSlotToSearching();
            }
        }
    }
}
