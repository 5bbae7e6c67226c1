/*
 * One row of the repair shop: it shows its two name strings on Awake and shows or hides its
 * selection sprite; on tap it hands itself to the owning shop, which handles selection.
 */
using UnityEngine;

public class UIRepairshopItem : MonoBehaviour {
	public UIRepairShop repairshop;

	public UISlider damageSlider;
	public UISprite tickSprite;
	public UILabel speedLabel;
	public UISprite selectedSprite;
	public UILabel name1Label;
	public UILabel name2Label;

	public string name1;
	public string name2;

	public void Awake() {
		name1Label.text = name1;
		name2Label.text = name2;
	}

	public void Select() {
		selectedSprite.color = Color.white;
	}

	public void Deselect() {
		selectedSprite.color = Color.clear;
	}

	public void OnTap() {
		repairshop.OnSelect(this);
	}
}
