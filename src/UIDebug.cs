/*
 * Refreshes debug labels every 0.2 seconds. They show the room's open state, tier, track, role,
 * countdown and ping, or the connection state when not in a room, plus the championship round and
 * the Game Center ID. plusRound and minusRound step the round and wrap it within 1 to 5.
 */
using UnityEngine;

public class UIDebug : UIbaseclass {

    public UILabel label;
    public UILabel roundLabel;
    public UILabel gamecenterIDLabel;
    public UILabel CloudKeysLabel;

    void Start() {
        // InvokeRepeating finds the method by its string name, so renaming debugger would silently
        // stop the updates.
        InvokeRepeating("debugger", 0, 0.2f);
    }

    void debugger() {

        // Outside a room this stays empty, so the label starts with the tier text.
        string openclosed = string.Empty;

        if (PhotonNetwork.room != null) {
            if (PhotonNetwork.room.open) {
                openclosed = "OPEN";
            } else {
                openclosed = "CLOSED";
            }
        }

        if (PhotonNetwork.isMasterClient) {
            label.text = openclosed + " TIER-" + PhotonNetwork.room.getTier() + " TRACK-" + PhotonNetwork.room.getTrack() + " ROOM AS MASTER-CLIENT " + matchmaker.roomCountdown.ToString("0") + "SEC LEFT...\nPING: " + PhotonNetwork.GetPing();
        } else if (PhotonNetwork.isNonMasterClientInRoom) {
            label.text = openclosed + " TIER-" + PhotonNetwork.room.getTier() + " TRACK-" + PhotonNetwork.room.getTrack() + " ROOM AS A CLIENT " + matchmaker.roomCountdown.ToString("0") + "SEC LEFT...\nPING: " + PhotonNetwork.GetPing();
        } else {
            label.text = PhotonNetwork.connectionStateDetailed.ToString().ToUpper();
        }

        roundLabel.text = "ROUND " + GameManager.Instance.championship.round.ToString();



        string gamecenterid = GameManager.Instance.playerSettings.gameCenterId;
    
        string gamecenteridtext = "My Game Center ID: ---";
        // An empty ID shows dashes instead.
        if (gamecenterid != string.Empty)
         gamecenteridtext = "My Game Center ID: " + gamecenterid;

        gamecenterIDLabel.text = gamecenteridtext;

    }

    /// <summary>
    /// Steps past 5 wrap to 1, so from 5 the next call gives 1. minusRound wraps from 1 to 5 the
    /// same way.
    /// </summary>
    public void plusRound() {
        GameManager.Instance.championship.round++;
        if(GameManager.Instance.championship.round > 5) {
            GameManager.Instance.championship.round = 1;
        }
    }

    public void minusRound() {
        GameManager.Instance.championship.round--;
        if (GameManager.Instance.championship.round < 1) {
            GameManager.Instance.championship.round = 5;
        }
    }


}
