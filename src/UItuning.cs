/*
 * Runs the tuning screen: three buyable upgrade rows (indices 0 to 2), a row that unlocks or
 * resets advanced tuning, and the advanced slider items. Open copies the vehicle's saved slider
 * pairs into the sliders, and Close copies them back and saves. Each button clears the shared
 * popup callback before attaching one handler; that handler clears it again, acts only on the
 * button it checks, and calls Refresh to redraw the rows and save.
 */
using UnityEngine;

public class UItuning : UIbaseclass 
{
	public UIupgradeDescription description;
	public UIScrollView slidingMenu;
	public UIupgradeItem[] upgradeButtons;	
	public UIadvancedItem[] advancedButtons;

	void OnEnable()
	{
		// The demo race camera is off while this screen is enabled and back on when it is
		// disabled.
		DemoRace.SetCameraActive(false);
	}

	void OnDisable()
	{
		DemoRace.SetCameraActive(true);
	}


	void Update()
	{
		// Escape works like the home button unless the buy-cash popup is showing.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			//Check if one of the popup is currently opened
			bool buyCashIsActive = GameManager.Instance.buyCash.gameObject.activeInHierarchy;
			if(!buyCashIsActive) {
				OnHomeButton();
			}
		}
	}

	public override void Open()
	{
		GameManager.Instance.header.Refresh();
		GameManager.Instance.menuCar.OpenAsRepairs();
		NGUITools.SetActive(gameObject, true);
		Refresh();

		// Item i reads element i of advTuningSlidersValues: x goes to the upper slider and y to
		// the lower one, so the array needs at least as many entries as advancedButtons.
		for(int i = 0; i < advancedButtons.Length; i++)
		{
			advancedButtons[i].upperSlider.value = GameManager.Instance.playerSettings.vehicle.advTuningSlidersValues[i].x;
			advancedButtons[i].lowerSlider.value = GameManager.Instance.playerSettings.vehicle.advTuningSlidersValues[i].y;
		}

		slidingMenu.ResetPosition();
	}

	public override void Close()
	{
		GameManager.Instance.menuCar.Close();
		gameObject.SetActive(false);

		VehicleData vehicle = GameManager.Instance.playerSettings.vehicle;
		// Here the loop runs over the saved array, so advancedButtons needs at least that many
		// items.
		for(int i = 0; i < vehicle.advTuningSlidersValues.Length; i++)
		{
			vehicle.advTuningSlidersValues[i].x = advancedButtons[i].upperSlider.value;
			vehicle.advTuningSlidersValues[i].y = advancedButtons[i].lowerSlider.value;
		}

		GameManager.Instance.prefs.SaveGame();
	}	

	public void Refresh()
	{
		VehicleData vehicle = GameManager.Instance.playerSettings.vehicle;
		// Rows 0 to 2 show upgrades 0 to 2; row 3 is the advanced tuning unlock or reset row.
		upgradeButtons[0].Refresh(vehicle.upgrades[0]);
		upgradeButtons[1].Refresh(vehicle.upgrades[1]);
		upgradeButtons[2].Refresh(vehicle.upgrades[2]);
		upgradeButtons[3].RefreshAsAdvancedTuning();

		// Every advanced item is opened once unlocked and disabled before that.
		if(GameManager.Instance.advancedTuningUnlocked)
		{
			foreach(UIadvancedItem ui in advancedButtons )
				ui.open();
		}
		else
		{
			foreach(UIadvancedItem ui in advancedButtons )
				ui.disable();
		}

		GameManager.Instance.header.Refresh();
		GameManager.Instance.prefs.SaveGame();
	}			

	#region Input

	/// <summary>
	/// The main menu opens first, then Close writes the slider values back and saves.
	/// </summary>
	public void OnHomeButton()
	{
		GameManager.Instance.mainmenu.Open();
		Close();
	}

	public void OnEngineButton()
	{
		VehicleData vehicle = GameManager.Instance.playerSettings.vehicle;
		Upgrade upgrade = vehicle.upgrades[0];

		// A maxed upgrade ignores the press. Nulling the callback before adding means only
		// purchaseEngineStage answers this popup, which gets the next stage price and whether it
		// is affordable.
		if (!upgrade.isMaxed())
		{
			GameManager.Instance.popup.callback = null;
			GameManager.Instance.popup.callback += new UIpopup.Callback(purchaseEngineStage);
			GameManager.Instance.popup.OpenPopup("CONFIRM", "BUY THIS UPGRADE?" , upgrade.nextStagePrice, upgrade.nextStagePrice.isAffordable());
		}		
	}

	public void OnTireButton()
	{
		VehicleData vehicle = GameManager.Instance.playerSettings.vehicle;
		Upgrade upgrade = vehicle.upgrades[1];

		// Same flow as the engine button, for upgrade 1.
		if (!upgrade.isMaxed())
		{
			GameManager.Instance.popup.callback = null;
			GameManager.Instance.popup.callback += new UIpopup.Callback(purchaseTireStage);
			GameManager.Instance.popup.OpenPopup("CONFIRM", "BUY THIS UPGRADE?" , upgrade.nextStagePrice, upgrade.nextStagePrice.isAffordable());
		}		
	}

	public void OnWeightButton()
	{
		VehicleData vehicle = GameManager.Instance.playerSettings.vehicle;
		Upgrade upgrade = vehicle.upgrades[2];

		// Same flow for upgrade 2.
		if (!upgrade.isMaxed())
		{
			GameManager.Instance.popup.callback = null;
			GameManager.Instance.popup.callback += new UIpopup.Callback(purchaseWeightStage);
			GameManager.Instance.popup.OpenPopup("CONFIRM", "BUY THIS UPGRADE?" , upgrade.nextStagePrice, upgrade.nextStagePrice.isAffordable());
		}		
	}

	public void OnAdvancedButton()
	{
		GameManager.Instance.popup.callback = null;

		// Once unlocked, this row offers a reset at price 0, passed as affordable; before that, it
		// offers the unlock at advancedTuningPrice.
		if (GameManager.Instance.advancedTuningUnlocked)
		{
			GameManager.Instance.popup.callback += new UIpopup.Callback(resetAdvanced);
			GameManager.Instance.popup.OpenPopup("CONFIRM", "RESET ADVANCED SETTINGS?" , 0, true);
		}
		else
		{
			GameManager.Instance.popup.callback += new UIpopup.Callback(purchaseAdvanced);
			
			int price = GameManager.Instance.advancedTuningPrice;

			GameManager.Instance.popup.OpenPopup("CONFIRM", "UNLOCK ADVANCED?" , price, price.isAffordable());
		}		
	}

	#endregion

	#region Refresh Desc
    /// <summary>
    /// Each description button passes a fixed index: upgrade rows 0 to 3 and advanced items 0 to 9.
    /// </summary>
    public void onItemDescBtn_upgrade00()
    {
        description.OpenAsUpgrade(0);
    }

    public void onItemDescBtn_upgrade01()
    {
        description.OpenAsUpgrade(1);
    }

    public void onItemDescBtn_upgrade02()
    {
        description.OpenAsUpgrade(2);
    }

    public void onItemDescBtn_upgrade03()
    {
        description.OpenAsUpgrade(3);
    }

    public void onItemDescBtn_advUpgrade00()
    {
        description.OpenAsAdvUpgrade(0);
    }

    public void onItemDescBtn_advUpgrade01()
    {
        description.OpenAsAdvUpgrade(1);
    }

    public void onItemDescBtn_advUpgrade02()
    {
        description.OpenAsAdvUpgrade(2);
    }

    public void onItemDescBtn_advUpgrade03()
    {
        description.OpenAsAdvUpgrade(3);
    }

    public void onItemDescBtn_advUpgrade04()
    {
        description.OpenAsAdvUpgrade(4);
    }

    public void onItemDescBtn_advUpgrade05()
    {
        description.OpenAsAdvUpgrade(5);
    }

    public void onItemDescBtn_advUpgrade06()
    {
        description.OpenAsAdvUpgrade(6);
    }

    public void onItemDescBtn_advUpgrade07()
    {
        description.OpenAsAdvUpgrade(7);
    }

    public void onItemDescBtn_advUpgrade08()
    {
        description.OpenAsAdvUpgrade(8);
    }

    public void onItemDescBtn_advUpgrade09()
    {
        description.OpenAsAdvUpgrade(9);
    }
	#endregion

	#region Callback

	/// <summary>
	/// The price is subtracted before stage is raised, so the charge is the price of the stage
	/// being bought; Refresh then redraws and saves.
	/// </summary>
	void purchaseEngineStage(popupBtn button, int callbackID)
	{
		VehicleData vehicle = GameManager.Instance.playerSettings.vehicle;
		
		GameManager.Instance.popup.callback = null;	        
		if(button == popupBtn.buy)
		{			
			GameManager.credits -= vehicle.upgrades[0].nextStagePrice;
			vehicle.upgrades[0].stage++;
			Refresh();
		}
	}

	/// <summary>
	/// Same as the engine handler, for upgrade 1.
	/// </summary>
	void purchaseTireStage(popupBtn button, int callbackID)
	{
		VehicleData vehicle = GameManager.Instance.playerSettings.vehicle;
		
		GameManager.Instance.popup.callback = null;	        
		if(button == popupBtn.buy)
		{			
			GameManager.credits -= vehicle.upgrades[1].nextStagePrice;
			vehicle.upgrades[1].stage++;
			Refresh();
		}
	}

	/// <summary>
	/// Same for upgrade 2.
	/// </summary>
	void purchaseWeightStage(popupBtn button, int callbackID)
	{
		VehicleData vehicle = GameManager.Instance.playerSettings.vehicle;
		
		GameManager.Instance.popup.callback = null;	        
		if(button == popupBtn.buy)
		{			
			GameManager.credits -= vehicle.upgrades[2].nextStagePrice;
			vehicle.upgrades[2].stage++;
			Refresh();
		}
	}	

	/// <summary>
	/// On buy, charges advancedTuningPrice, sets the unlock flag, and lets Refresh open the
	/// advanced items and save.
	/// </summary>
	void purchaseAdvanced(popupBtn button, int callbackID)
	{
		GameManager.Instance.popup.callback = null;
		
		if(button == popupBtn.buy)
		{			
			GameManager.credits -= GameManager.Instance.advancedTuningPrice;
			GameManager.Instance.advancedTuningUnlocked = true;
			Refresh();
		}
	}

	/// <summary>
	/// Buy resets each advanced item; buyCash only logs, as the cancel choice. Reset values reach
	/// the saved vehicle when Close copies the sliders back.
	/// </summary>
	void resetAdvanced(popupBtn button, int callbackID)
	{
		GameManager.Instance.popup.callback = null;
		
		if(button == popupBtn.buy)
		{			
			Debug.Log("resetting advanced settings...");

            foreach (UIadvancedItem ui in advancedButtons)
                ui.reset();
        }
		
		if(button == popupBtn.buyCash) 
		{			
            Debug.Log("cannceled reset advanced settings.");
			//cancel clicked
		}		
	}

	#endregion


}
