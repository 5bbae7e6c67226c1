/*
 * Shows the car's damage panel by panel, prices a repair of one selected panel or of every panel,
 * and takes the price from the player's credits once a confirmation popup is accepted. Open clears
 * any selection and calls Refresh. Refresh redraws each item from the damage entry at the same
 * index, then sets up the repair button from getCost. OnSelect runs on an item tap; it marks that
 * item and points the menu car at its panel. OnRepairsButton opens the popup with purchaseRepairs
 * as its handler, and a null selectedItem means "repair all" throughout.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using UnityEngine;

public class UIRepairShop : MonoBehaviour {
	public GameManager gm;
	public UIDamageMeter damageMeter;
	
	public UILabel priceLabel;
	public UILabel buttonTitleLabel;
	public UIRepairshopItem[] items;
	public Transform repairButton;
	public Color greenColor;
	public Color redColor;
	private UIRepairshopItem selectedItem;

	/// <summary>
	/// Item i in items is paired with entry i in this list, so the list needs at least as many
	/// entries as items has.
	/// </summary>
	private List<VehicleData.DamageInfo> damageSettings { get { return GameManager.Instance.playerSettings.vehicle.damageSettings; } }

	private void OnEnable() {
		DemoRace.SetCameraActive(false);
	}

	private void OnDisable() {
		DemoRace.SetCameraActive(true);
	}

	private void Update() {
		// Escape goes home unless the buy-cash panel is active in the hierarchy.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			bool buyCashIsActive = GameManager.Instance.buyCash.gameObject.activeInHierarchy;
			if (buyCashIsActive == false) OnHomeButton();
		}
	}

	public void Open() {
		GameManager.Instance.header.Refresh();
		GameManager.Instance.menuCar.OpenAsRepairs();
		NGUITools.SetActive(this.gameObject, true);		
		foreach(UIRepairshopItem item in items) item.Deselect();
		selectedItem = null;
		Refresh();
	}

	public void Close() {
		GameManager.Instance.menuCar.Close();
		this.gameObject.SetActive(false);
	}

	private void Refresh() {
		for (int i=0; i<items.Length; i++ ) {
			var panelMax = damageSettings[i].maxHealth;
			var panelHealth = damageSettings[i].cachedHealth;
			// InverseLerp clamps to 0..1, so health above max still reads as full; below a quarter
			// of max the bar turns red.
			var displayVal = Mathf.InverseLerp(0f, panelMax, panelHealth);
			items[i].damageSlider.foregroundWidget.GetComponent<UISprite>().color = displayVal < 0.25f ? redColor : greenColor;
			items[i].damageSlider.value = displayVal;

			RefreshDamageMeter();
			
			items[i].tickSprite.color = panelHealth >= panelMax ? Color.white : Color.clear;
			
			float deltaVal = 0f;
			string labelVal = string.Empty;
			if (panelHealth < panelMax) {
				// Lost speed scales with missing health: with maxMphLost 10 and displayVal 0.4, 10
				// * 0.6 rounds to 6 and the label reads "-6 MPH"; a result of zero leaves the
				// label empty.
				deltaVal = Mathf.RoundToInt(damageSettings[i].maxMphLost * (1f - displayVal));
			}
			if (deltaVal > 0f) labelVal = "-" + deltaVal.ToString("0") + " MPH";
			items[i].speedLabel.text = labelVal;
		}

		int cost = getCost(selectedItem);
		// With nothing to pay, the button is hidden and priceLabel keeps its previous text.
		if (cost == 0) {
			repairButton.gameObject.SetActive(false);
		} else {
			repairButton.gameObject.SetActive(true);
			priceLabel.text = "$" + cost.ToString("N0");
		}

		buttonTitleLabel.text = selectedItem == null ? "REPAIR ALL" : "REPAIR PANEL";
		GameManager.Instance.menuCar.Reload();
	}

	private UIRepairshopItem getFirstDamagedPanel() {
		int index = 0;
		for (int i=0; i<damageSettings.Count; i++) {
			if (damageSettings[i].cachedHealth < damageSettings[i].maxHealth) {
				index = i;
				break;
			}
		}
		return items[index];
	}

	public void OnSelect(UIRepairshopItem selection) {
		for (int i=0; i<items.Length; i++) {
			if (selection == items[i] ){
				SelectItem(items[i]);
				GameManager.Instance.menuCar.SetViewToPanel(i);
			}
			else items[i].Deselect();
		}

		Refresh();
	}

	private void SelectItem(UIRepairshopItem item) {
		item.Select();
		selectedItem = item;
	}

	/// <summary>
	/// Returns the entry at the index of the matching item, or entry 0 when no item matches.
	/// </summary>
	private VehicleData.DamageInfo getPanel(UIRepairshopItem item) {
		int index = 0;
		for (int i=0; i<items.Length; i++) {
			if (items[i] == item) index = i;
		}
		return damageSettings[index];
	}

	private int getRepairCost(UIRepairshopItem item) {
		VehicleData.DamageInfo panel = getPanel(item);
		// Cost grows with the share of health lost: maxHealth 100, cachedHealth 40 and maxCost 500
		// give a ratio of 0.6 and a cost of 300, truncated to int.
		float repairRatio = (panel.maxHealth - panel.cachedHealth)/ panel.maxHealth;
		float cost = Mathf.Lerp(0f, (float)panel.maxCost, repairRatio);
		return (int)cost;
	}

	private int getRepairAllCost() {
		int repairAllCost = 0;
		foreach (var item in items) {
			repairAllCost += getRepairCost(item);
		}
		return repairAllCost;
	}

	private int getCost(UIRepairshopItem item) {
		return item == null ? getRepairAllCost() : getRepairCost(item);
	}

	private void RefreshDamageMeter() {
		for (int i=0; i<items.Length; i++) {
			damageMeter.SetPanel( i, damageSettings[i].cachedHealth, damageSettings[i].maxHealth );
		}
	}

	public void OnHomeButton() {
		GameManager.Instance.mainmenu.Open();
		GameManager.Instance.header.Refresh();
		this.gameObject.SetActive(false);
	}

	public void OnRepairsButton() {
		// Clearing first leaves purchaseRepairs as the popup's only handler.
		GameManager.Instance.popup.callback = null;
		GameManager.Instance.popup.callback += purchaseRepairs;
		var message = "REPAIR PANEL?";
		if (selectedItem == null) message = "REPAIR ALL?";
		var cost = getCost(selectedItem);
		GameManager.Instance.popup.OpenPopup("CONFIRM", message, cost, cost.isAffordable() );
	}

	private void purchaseRepairs(popupBtn button, int callbackID) {
		GameManager.Instance.popup.callback = null;
		if (button == popupBtn.CONFIRM) {
			// The price is worked out again from the current selection at confirm time, not taken
			// from the popup.
			var cost = getCost(selectedItem);
			GameManager.credits -= cost;
			if (selectedItem == null)
				foreach (var item in damageSettings) {
					item.Reset();
				} else getPanel(selectedItem).Reset();

			GameManager.Instance.prefs.SaveGame();
			GameManager.Instance.header.Refresh();
			Refresh();
		}
	}
}
