/*
 * Restores the saved graphics quality level at startup, or falls back to a fixed device default.
 * Every level it applies is also stored.
 */
using UnityEngine;

public static class QualityManager {

	const string SAVE_KEY = "qualityLevel";
	const int DEFAULT_LEVEL = 2;

	public static void Init() 
	{
		int level = UnityEngine.PlayerPrefs.HasKey(SAVE_KEY) ? UnityEngine.PlayerPrefs.GetInt(SAVE_KEY) : GetDeviceGraphicsLevel();

		SetQualityLevel(level);
	}

	public static void SetQualityLevel(int level) {
		UnityEngine.PlayerPrefs.SetInt (SAVE_KEY, level);
		UnityEngine.QualitySettings.SetQualityLevel (level, true);
	}

	public static int GetDeviceGraphicsLevel()
	{
		// Level 2 is returned whatever the device.
		return DEFAULT_LEVEL;
	}

}
