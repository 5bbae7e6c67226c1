/*
 * Shows the pre-match lobby for the arena. Open resets every bot's vehicle, switches the game
 * manager to arena mode and starts a countdown, while a parallel coroutine picks distinct random
 * bot drivers and reveals them slot by slot. When the countdown ends, a loading screen opens, and
 * its callback closes the menu and loads the arena scene. Escape or the home button returns to the
 * main menu unless the cash dialog or the loading screen is showing.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class UIArenaMenu : UIbaseclass {
	
	public ArenaManager arena;
	public UILabel headingLabel;
	public UILabel countdownLabel;
	
	public UIplayerSlot[] playerItems;
	
	int currentTime;
	
	void Update() {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			bool hasOpenDialog = GameManager.Instance.buyCash.gameObject.activeInHierarchy;
			bool isLoading = GameManager.Instance.raceLoading.gameObject.activeInHierarchy;
			
			if (!hasOpenDialog && !isLoading) {
				OnHomeButton ();
			}
			
		}
	}
		
	public override void Open() {

		//RESET BOTS
		foreach (BotInfo bot in GameManager.Instance.bots) {
			bot.vehicleId = bot.defaultVehicleId;
		}

		GameManager.Instance.header.Refresh ();
		NGUITools.SetActive (gameObject, true);
		headingLabel.text = "DEMOLITION ARENA";
		countdownLabel.text = "10";
		
		GameManager.Instance.SwitchManager(RaceMode.arena);
		StartCoroutine ("LoadSequence");

	}

	IEnumerator LoadSequence() {
		StartCoroutine ("LoadBotsSequence");
		// The countdown starts at 35 to 39 seconds; LoadBotsSequence sets currentTime to 6 after
		// the last bot appears, which shortens the remaining wait.
		currentTime = UnityEngine.Random.Range (35, 40);
		
		while (currentTime > 1) {
			currentTime --;
			countdownLabel.text = currentTime.ToString();
			yield return new WaitForSeconds(1);
		}
		
		GameManager.Instance.raceLoading.Open (true, 0, delegate() {
			Close ();
			arena.LoadScene();
		});
		
	}
	
	DriverInfo randomBot {
		get {
			return GameManager.Instance.bots[UnityEngine.Random.Range(0, GameManager.Instance.bots.Count)];
		}
	}
	
	IEnumerator LoadBotsSequence() {

		playerItems[0].FillSlot (GameManager.Instance.playerSettings, 0);
		
		for (int i = 1; i < playerItems.Length; i++) {
			playerItems[i].SetSlotToSearching ();
		}

		arena.botTeams.Clear ();

		for (int i = 0; i < arena.botCount + 1; i++) {

			DriverInfo team = randomBot;

			// Redraws, one frame per retry, until the driver is not already in botTeams, so each
			// grid slot gets a distinct driver.
			while (arena.botTeams.Contains (team) ) {
				team = randomBot;
				yield return null;
			}

			team.gridId = i+1;

			arena.botTeams.Add (team);
		}
		
		for (int i = arena.botCount + 1; i < 8; i++) {
			playerItems[i].Clear ();
		}

		for (int i = 1; i < arena.botCount + 1; i++) {
			
			yield return new WaitForSeconds(UnityEngine.Random.Range(0.2f,3));
			playerItems[i].FillSlot (arena.botTeams[i], i);
		}
		
		GameManager.Instance.StopMusic(6f);
		
		currentTime = 6;
	}
	
	public void OnHomeButton() {

		GameManager.Instance.raceLoading.Open (true, 0, delegate() {
			Close();
			arena.close();
			GameManager.Instance.mainmenu.Open();
			GameManager.Instance.raceLoading.Close (0);
		});

	}
}
