using UnityEngine;

/// <summary>
/// The prompt the Android back key opens on the bare main menu: confirm quits the game, cancel
/// closes the prompt.
/// </summary>
public class UIAndroidQuitPopup : MonoBehaviour
{
    public UILabel messageLabel;

    public void Open()
    {
        messageLabel.text = "DO YOU WANT TO QUIT THE GAME?";
        this.gameObject.SetActive(true);
    }

    public void Close()
    {
        this.gameObject.SetActive(false);
    }

    public void OnConfirm()
    {
        Application.Quit();
    }

    public void OnCancel()
    {
        Close();
    }
}
