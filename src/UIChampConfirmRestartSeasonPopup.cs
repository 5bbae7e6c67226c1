/*
 * Confirmation popup for restarting a season: Open shows it, and each button reports cancelled or
 * confirmed through callback before hiding it, so callback must be set before either button is
 * pressed.
 */
using UnityEngine;

public class UIChampConfirmRestartSeasonPopup : MonoBehaviour {
    public Callback callback;

    public enum selectionType
    {
        cancelled = 0,
        confirmed = 1
    }

    public void Open()
    {
        NGUITools.SetActive(this.gameObject, true);
    }

    void OnCancelButton()
    {
        callback(selectionType.cancelled);
        close();
    }

    void OnConfirmButton()
    {
        callback(selectionType.confirmed);
        close();
    }

    public void close()
    {
        NGUITools.SetActive(this.gameObject, false);
        Debug.Log("closing popup...");
    }
    public delegate void Callback(selectionType button);
}
