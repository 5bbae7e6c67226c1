using UnityEngine;

/// <summary>
/// Per-panel damage display (HUD and repair shop): one sprite per body panel, in the order of the
/// car's damageSettings, coloured from healthy to wrecked.
/// </summary>
public class UIDamageMeter : MonoBehaviour {

	public UIPanel panel;
	public UISprite[] panels;
	public Color healthyColor = Color.green;
	public Color wreckedColor = Color.red;

	/// <summary>
	/// Shows the meter with the player's car as it stands.
	/// </summary>
	public void Open() {
		NGUITools.SetActive(gameObject, true);

		var damageSettings = GameManager.Instance.playerSettings.vehicle.damageSettings;
		for (int i = 0; i < damageSettings.Count; i++) {
			SetPanel(i, damageSettings[i].cachedHealth, damageSettings[i].maxHealth);
		}
	}

	public void Close() {
		NGUITools.SetActive(gameObject, false);
	}

	public void SetPanel(int panelIndex, float health, float maxHealth) {
		float fraction = Mathf.InverseLerp(0f, maxHealth, health);
		panels[panelIndex].color = Color.Lerp(wreckedColor, healthyColor, fraction);
	}
}
