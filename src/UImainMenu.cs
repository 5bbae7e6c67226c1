/*
 * Shows the main menu, and returns the game to it, through the shared GameManager. Open sets both
 * race and menu modes to inactive, refreshes the header, plays music, closes the menu car, calls
 * GameServices.Submit, then shows itself. Most buttons open another screen and hide this one.
 * Escape opens the quit popup.
 */
using UnityEngine;

public class UImainMenu : MonoBehaviour 
{
	public void Open()
    {
      
        GameManager.Instance.raceMode = RaceMode.inactive;
        GameManager.Instance.menuMode = RaceMode.inactive;

        GameManager.Instance.SwitchManager(RaceMode.inactive);
        GameManager.Instance.header.Refresh();
        GameManager.Instance.PlayMusic();
        GameManager.Instance.menuCar.Close();
        GameServices.Instance.Submit();
         this.gameObject.SetActive(true);
	}
	
	public void Close()
    {
        this.gameObject.SetActive(false);
	}

    void Update()
    {
        if (Input.GetKeyDown (KeyCode.Escape)) {
                    
                        bool settingsOpen = GameManager.Instance.settingsMenu.gameObject.activeInHierarchy;
                        bool buyCashOpen = GameManager.Instance.buyCash.gameObject.activeInHierarchy;
            
                        // Escape does nothing while the settings or buy-cash screen is active in
                        // the hierarchy.
                        if(!settingsOpen && !buyCashOpen){
                            GameManager.Instance.quitPopup.Open();
                        }
        }
    }

    public void OnRaceBtn()
    {
        GameManager.Instance.modeMenu.Open();
        this.Close();
    }

    public void OnSettingsButton()
    {
        // Settings opens on top without closing this menu, so Update keeps running and relies on
        // the check above.
        GameManager.Instance.settingsMenu.Open();
    }

    public void OnRepairsBtn()
    {
        GameManager.Instance.repairshop.Open();
        this.Close();
    }

    public void OnMyCarsButton()
    {
        GameManager.Instance.carsMenu.Open();
        this.Close();
    }

    public void OnUpgradesMenu()
    {
        GameManager.Instance.tuning.Open();
        this.Close();
    }

    public void OnPaintshopBtn()
    {
        // This button closes the menu before opening the next screen, unlike the others.
        this.Close();
        GameManager.Instance.paintshop.Open();
    }

    public void OnRankingsButton()
    {
			GameServices.Instance.ShowLeaderboard ();
    }
}
