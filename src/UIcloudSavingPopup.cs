/*
 * Popup that offers to turn off cloud saving or continue without change.
 */
using UnityEngine;

public class UIcloudSavingPopup : MonoBehaviour 
{
	public GameManager gm;
	
	public void Open()
	{
		NGUITools.SetActive(gameObject, true);
	}

	public void Close()
	{
		NGUITools.SetActive(gameObject, false);
	}

	public void OnDisableCloudButton()
	{
		GameManager.Instance.prefs.cloud.isEnabled = false;
		// Saving right away keeps the disabled flag after the game restarts.
		GameManager.Instance.prefs.SaveGame();
		Close();
	}

	public void OnContinueButton()
	{
		Close();
	}
}
