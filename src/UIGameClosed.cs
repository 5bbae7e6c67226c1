/*
 * Closes the pause menu if it is open when this screen appears. The exit button closes the
 * multiplayer results and leaves the current race.
 */
using UnityEngine;

public class UIGameClosed : UIbaseclass {

    void OnEnable() {
        if (GameManager.Instance.pauseMenu.gameObject.activeInHierarchy) {
            GameManager.Instance.pauseMenu.Close();
        }
    }

    public void onExitButton() {

        if (GameManager.Instance.multiplayerResults.gameObject.activeInHierarchy) {
            GameManager.Instance.multiplayerResults.Close();
        }

        // Qualify races leave through the solo path, and every other mode leaves through the
        // multiplayer object.
        if (GameManager.Instance.raceMode == RaceMode.qualify) {
            GameManager.Instance.LeaveSoloRace();
        } else {
            GameManager.Instance.multiplayer.LeaveRace();
        }


        

    }


}
