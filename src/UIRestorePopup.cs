/*
 * Popup that lets the player either restore the cloud save or start a new game, which opens the
 * cloud-saving popup before this one hides.
 */
using UnityEngine;

public class UIRestorePopup : MonoBehaviour
{
	public GameManager gm;
	public UILabel lastSaveLabel;

	public void Open ()
	{

	}

	public void Close()
	{
		NGUITools.SetActive(gameObject, false);
	}

	public void OnNewGameButton()
	{
		GameManager.Instance.cloudSavingPopup.Open();
		Close();
	}

	public void OnRestoreButton()
	{
		GameManager.Instance.prefs.cloud.RestoreGame();
		Close();
	}
}
