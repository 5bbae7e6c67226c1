/*
 * Holds a purchase item's button and writes its price text to a label.
 */
using UnityEngine;

public class UIIAPitem : MonoBehaviour {

	public UILabel priceLabel;
	public UIButton btn;

	public void setPrice(string price)
	{
		priceLabel.text = price;
	}
}
