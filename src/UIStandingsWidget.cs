/*
 * Creates a standings icon under this widget for each registered car, and removes or clears those
 * icons. A running draw depth makes the icons stack in registration order.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIStandingsWidget : MonoBehaviour {
	
	public GameObject iconPrefab;
	public List<Transform> positions = new List<Transform>();
	[HideInInspector] public List<standingIcon> icons = new List<standingIcon>();
	private int lastDepth;
	
	public void registerCar(VehicleController vc) {		
		GameObject clone = GameObject.Instantiate(iconPrefab);
		clone.transform.parent = gameObject.transform;
		clone.transform.localScale = Vector3.one * 0.9f;
		clone.name = "icon car "+vc.racer.driver.cosmeticInfo.number.GetText();
		standingIcon thisIcon = clone.GetComponent<standingIcon>();
		icons.Add( thisIcon );
		thisIcon.setup(vc, positions);
		// Each icon takes two depths: the first car gets box 1 and number 2, the second box 3 and
		// number 4. Numbers therefore draw over their boxes, and later icons over earlier ones.
		thisIcon.boxSprite.depth = lastDepth + 1;
		lastDepth++;
		thisIcon.numberLabel.depth = lastDepth + 1;
		lastDepth++;
		
	}
	
	public void RemoveCar(int removeID) {
		foreach(standingIcon item in icons) {
			if (item.gridId == removeID) {
				// Leaving the loop right after Remove avoids changing the list while it is being
				// enumerated; only the first icon with that id is removed.
				icons.Remove(item);
				Destroy(item.gameObject);
				break;
			}
		}
	}
	
	public void ClearIcons() {
		foreach(standingIcon item in icons) {
			Destroy(item.gameObject);
		}
		icons.Clear();
		lastDepth = 0;
	}
}
