/*
 * Creates and tracks one standing icon per arena car under this transform, and passes the shared
 * list of position markers to each icon.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIWidget_arenaStandings : MonoBehaviour {
	
	public GameObject iconPrefab;
	public List<Transform> positions = new List<Transform>();
	
	List<arenaStandingIcon> icons = new List<arenaStandingIcon>();
	
	int lastDepth;

	public void registerCar(ArenaCarController car, DriverInfo driver) {
		GameObject go = Instantiate(iconPrefab);
		go.transform.parent = transform;
		go.transform.localScale = Vector3.one * .9f;
		go.name = "icon car " + driver.cosmeticInfo.number.GetText();
		arenaStandingIcon icon = go.GetComponent<arenaStandingIcon>();
		icons.Add(icon);
		icon.setup(driver, car, positions);
		// Each icon takes two consecutive depths above the previous icon, box first and then
		// number, so later icons draw over earlier ones and each label draws over its own box. For
		// example, the first icon gets box 1 and number 2.
		icon.boxSprite.depth = lastDepth + 1;
		lastDepth++;
		
		icon.numberLabel.depth = lastDepth + 1;
		lastDepth++;
	}

	public void RemoveCar(int removeID) {
		foreach (arenaStandingIcon icon in icons) {
			if (icon.team.gridId == removeID) {
				icons.Remove (icon);
				Destroy (icon.gameObject);
				break;
			}
		}
	}

	public void ClearIcons() {
		foreach (arenaStandingIcon icon in icons) {
			Destroy (icon.gameObject);
		}
		
		icons.Clear ();
		
		lastDepth = 0;
	}
}
