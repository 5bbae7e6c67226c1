/*
 * Minimap marker for one vehicle, named and coloured from its race number and body colour.
 */
using UnityEngine;

public class minimapIcon : MonoBehaviour 
{
	public UILabel numberLabel;
	public UISprite boxSprite;
	
	public int gridId;
	
	[System.NonSerialized]
	public VehicleController vc;

	public void Setup(VehicleController _vc, int lastDepth)
	{
		vc = _vc;

		name = "icon car " + vc.racer.driver.cosmeticInfo.number.GetText();

		transform.localScale = Vector3.one * .75f;
		transform.localPosition = Vector3.zero;
		gridId = vc.racer.driver.gridId;
		// With lastDepth d, the label gets d-1 and the box d-2, so the box draws under the label;
		// the decrement stays local.
		numberLabel.depth = lastDepth - 1;
		lastDepth--;
		boxSprite.depth = lastDepth - 1;

        CosmeticData data = vc.racer.driver.cosmeticInfo;

		numberLabel.text = data.number.GetText();
        numberLabel.color = data.number.fillColor;
        numberLabel.effectColor = data.number.innerColor;
        boxSprite.color = data.bodyColor;
	}
}
