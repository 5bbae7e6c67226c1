/*
 * Shows the results of an arena match. Init sets the winner or non-winner heading and the level
 * text. Open fades in the level-up overlay and fills one slot per car in the arena's car list,
 * matched by index, with points taken from the same index of the arena track's points table.
 * Continue restarts the music after half a second and plays the main tween, and exit hands control
 * to the arena's Exit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIArenaResults : UIbaseclass {

	public TweenAlpha tween;
	public UIPanel panel;
	public TweenAlpha levelUpScreen;
	
	public UIplayerSlot[] slots;
	public UILabel checkeredFlagLevelLabel;
	public UILabel checkeredFlagMessageLabel;
	public UITexture checkeredFlag;
	public UITexture trophy;

	RaceManager raceManager;

	public GameObject watchAdsBanner;
		
	public void Init(int level, bool isWinner) {

		if (isWinner == true) {
			checkeredFlagMessageLabel.text = "WINNER";
			checkeredFlag.color = Color.clear;
			trophy.color = Color.white;
		} else {
			
			checkeredFlagMessageLabel.text = string.Empty;
			checkeredFlag.color = Color.white;
			trophy.color = Color.clear;
		}

		checkeredFlagLevelLabel.text = "LEVEL "+level;

	}
	
	public override void Open() {
		
		watchAdsBanner.SetActive(true);
		
		NGUITools.SetActive (gameObject, true);
		NGUITools.SetActive (levelUpScreen.gameObject, true);
		panel.alpha = 0;
		levelUpScreen.value = 0;
		levelUpScreen.Play (true);
		
		List<ArenaCarController> cars = GameManager.Instance.arena.cars;
		
		// Clears the slots from the car count up to index 7.
		for (int i = cars.Count; i < 8; i ++) {
			slots[i].Clear ();
		}
		
		for (int i = 0; i < cars.Count; i++) {
			
			DriverInfo info = cars[i].driver;
			
			// A damage value of exactly 1 marks a wrecked car, which is shown as wrecked with its
			// time and points; a surviving player car shows its prize; any other car leaves its
			// slot empty.
			if (cars[i].damage == 1) {
				slots[i].FillSlot (info, i);
				
				float time = cars[i].driver.ET;
				int points = GameManager.Instance.ArenaTrack.points[i];
				
				slots[i].SetToArenaWrecked (time, points);
				
			} else if (cars[i].mode == VehicleMode.arenaPlayer) {

				slots[i].FillSlot (info, i);

				float time = cars[i].driver.ET;
				int points = GameManager.Instance.ArenaTrack.points[i];
				
				slots[i].setArenaPrize(time, points);

				
			} else {
				slots[i].SetEmpty();
			}
		}
	}
	
	public override void Close() {
		
		tween.ResetToBeginning ();
		NGUITools.SetActive (gameObject, false);
		NGUITools.SetActive (levelUpScreen.gameObject, false);
	}
	
	IEnumerator doAudioSequence() {
		yield return new WaitForSeconds(0.5f);
		GameManager.Instance.PlayMusic();
	}
	
	public void onContinueButton() {

		StartCoroutine ("doAudioSequence");
		
		levelUpScreen.Play(false);
		
		tween.Play (true);
		
		GameManager.Instance.header.Refresh();

	}
	
	public void onExitButton() {

		GameManager.Instance.arena.Exit ();
	
	}
	
}
