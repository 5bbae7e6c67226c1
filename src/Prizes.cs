/*
 * Awards hood stickers when the player's total wins hit a milestone, and converts a race's final
 * lap standing into track points. Both read the shared GameManager singleton.
 */
using TABS.Databases.Stickers;
using UnityEngine;

public static class Prizes
{
	static private GameManager gm
	{
		get { return GameManager.Instance; }
	}

	static private DriverInfo team
	{
		get { return GameManager.Instance.playerSettings; }
	}

	public static void CheckForWinPrizes()
	{
		int[] winMilestones = {
			1,
			5,
			10,
			15, 
			20, 
			25,
			30,
			35,
			40,
			45,
			50,
			55,
			60, 
			65, 
			70,
			75,
			80,
			85,
			90,
		};
	
		int totalWins = GameManager.Instance.playerSettings.totalWins;
		foreach( int milestone in winMilestones)
		{
			// A gift needs an exact match: with 10 wins a sticker is gifted, with 11 none is.
			if( milestone == totalWins )
			{
				//a prize is given!
				GiftRandomHoodSticker();
				break;
			}
		}
	}

	public static int GetPoints( System.Collections.Generic.List<int> lapStandings )
	{
		var points = 0;
		if( lapStandings.Count > 0 )
		{
			// The last entry is the finishing position and is 1-based, so position 1 reads
			// points[0]. An empty list scores 0.
			var finishingStanding = lapStandings[lapStandings.Count - 1];
			var trackId = GameManager.Instance.trackId;
			points = GameManager.Instance.tracks[trackId].points[finishingStanding - 1];
		}
		return points;
	}

	static void GiftRandomHoodSticker()
	{
		var sticker = StickerDatabase.Instance.RandomUnpurchasedHoodSticker();
		if (sticker == null) 
		{
			Debug.Log("ignoring request to gift random hood sticker because they are all already purchased");
			return;
		}

		// The sticker is marked and saved before the popup opens.
		sticker.purchased = true;
		GameManager.Instance.prefs.SaveGame();
		Debug.Log("Gifting player hood sticker - " + sticker.name);

		GameManager.Instance.giftPopup.Open(sticker);
	}
}
