/*
 * Asks how to proceed when the next race's track is locked: open writes the track name into the
 * message and shows the popup, and each of the three buttons passes its choice to callback, which
 * must be set, then hides it.
 */
using UnityEngine;

public class UIChampTrackPopup : MonoBehaviour {
    public Callback callback;

    public enum selectionType
    {
        cancel = 0,
        qualify = 1,
        restart = 2
    }
    public UILabel message;

    public void open(string trackName)
    {
        // Example: a trackName of "harbor" shows "UNLOCK HARBOR TO ENTER NEXT RACE".
        message.text = "UNLOCK " + trackName.ToUpper() + " TO ENTER NEXT RACE";
        NGUITools.SetActive(this.gameObject, true);
    }

    public void close()
    {
        NGUITools.SetActive(this.gameObject, false);
    }

    void OnCancelButton()
    {
        callback(selectionType.cancel);
        close();
    }

    void OnQualifyButton()
    {
        callback(selectionType.qualify);
        close();
    }

    void OnRestartButton()
    {
        callback(selectionType.restart);
        close();
    }

    public delegate void Callback(selectionType button);
}
