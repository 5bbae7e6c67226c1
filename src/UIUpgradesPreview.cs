/*
 * Shows the first three upgrades of a vehicle and offers the upgrade button only for a purchased
 * vehicle; the button swaps the cars menu for the tuning menu.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIUpgradesPreview : MonoBehaviour {

	public List<UIUpgradesPreviewItem> items;
	public GameObject 	upgradeBtn;
	
	public void Refresh(VehicleData vehicle) {
		upgradeBtn.SetActive(vehicle.purchased);

		// Fixed at three, so both items and vehicle.upgrades need at least three entries.
		for (int i=0; i<3; i++) {
			items[i].Refresh( vehicle.upgrades[i] );
		}
	}

	public void OnUpgradeBtn() {
		GameManager.Instance.carsMenu.Close();
		GameManager.Instance.tuning.Open();
	}
}
