using UnityEngine;

/// <summary>
/// A scene light's settings per graphics quality level (intensity, shadows on or off); Refresh
/// applies the current level's, as the settings menu does after a quality change.
/// </summary>
public class LightSettings : MonoBehaviour {

	[System.Serializable]
	public class levelSettings {
		public float intensity = 1;
		public bool shadows = true;
	}

	/// <summary>
	/// One entry per quality level, lowest first.
	/// </summary>
	public levelSettings[] perQualityLevel = new levelSettings[0];

	void Start() {
		Refresh();
	}

	public void Refresh() {
		int level = QualitySettings.GetQualityLevel();
		Light lightComponent = GetComponent<Light>();

		lightComponent.intensity = perQualityLevel[level].intensity;
		lightComponent.shadows = perQualityLevel[level].shadows ? LightShadows.Soft : LightShadows.None;
	}
}
