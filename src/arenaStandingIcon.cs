/*
 * Marks one driver's place in the standings. setup colours the icon from the driver's cosmetic
 * info and places it at the marker for its grid id, then a coroutine checks the car's standing
 * every four to five seconds and tweens the icon to the matching marker when the standing changes.
 * The icon hides itself when that driver's bot is reported wrecked.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Prime31.ZestKit;

public class arenaStandingIcon : MonoBehaviour {
	
	public UILabel numberLabel;
	public UISprite boxSprite;
	
	public DriverInfo team;

	Transform t;
	int currentStanding;
	List<Transform> positions = new List<Transform>();
	
	float timeout = 0;
	
	ArenaCarController car;

	
	void Awake() {
		t = transform;
	}

	void OnEnable() { 
		ArenaCarController.OnBotWrecked += OnBotWrecked;
	}

	void OnDisable () {
		ArenaCarController.OnBotWrecked -= OnBotWrecked;
	}

	void OnBotWrecked(DriverInfo sender) {
		if (sender == team) {
			gameObject.SetActive(false);
		}
	}
	
	public void setup(DriverInfo driver, ArenaCarController Car, List<Transform> Positions) {
		
		team = driver;	
		car = Car;
		positions = Positions;
		
		numberLabel.text 			= driver.cosmeticInfo.number.GetText();
		numberLabel.color 		= driver.cosmeticInfo.number.fillColor;
		numberLabel.effectColor 	= driver.cosmeticInfo.number.innerColor;
		boxSprite.color 			= driver.cosmeticInfo.bodyColor;
		
		StartCoroutine ("Refresh");
		
		moveTo (driver.gridId, false);
	}
	
	IEnumerator Refresh() {
		
		while (enabled) {
			
			int newStanding = car.standing;
			
			if (currentStanding != newStanding) {
				moveTo (newStanding, true);
				currentStanding = newStanding;
			}
			
			yield return new WaitForSeconds (Random.Range (4f, 5f));
		}
	}
	
	public void moveTo(int standing, bool animated) {
		
		// Standings are 1-based and only 1 to 8 are drawn, mapping to positions[standing - 1]; any
		// other value leaves the icon in place.
		if (standing > 0 && standing < 9) {
			Vector3 destination = positions[standing-1].position;
			destination.y-=.1f;
			if (animated) {
				transform.ZKpositionTo(destination, 1).start();
			} else {
				t.position = destination;
			}
		}
	}
	
}
