/*
 * Unity component offering save and restore entry points plus a fixed status text.
 */
using UnityEngine;

public class CloudSaver:MonoBehaviour
{
	public bool isEnabled=true;


	/// <summary>
	/// Looked up through the GameManager singleton on every access, not cached.
	/// </summary>
	PlayerSettings playerSettings {
		get {
			return GameManager.Instance.playerSettings;
		}
	}

	public void Save ()
	{
	
	}

	public void RestoreGame ()
	{
		
	}


	public string lastSaveText {
		get {
			return "cloud-ssaving disabled";
		}
	}
}
