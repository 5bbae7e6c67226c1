// Stand-in for Prime31's Play Game Services plug-in (PlayGameServices, GPGManager, GPGPlayerInfo), written for this project: signs in only the player the setting PLAYGAMES_PLAYER names; scores, achievements and leaderboard openings print as log lines.
using System;
using System.Text;
using UnityEngine;

namespace Prime31
{
	public class GPGPlayerInfo
	{
		public string playerId;
		public string name;
	}

	public static class GPGManager
	{
		public static event Action<string> authenticationSucceededEvent;
		public static event Action<string> authenticationFailedEvent;

		internal static void OnAuthentication(bool succeeded, string param)
		{
			Action<string> handler = succeeded ? authenticationSucceededEvent : authenticationFailedEvent;
			if (handler != null)
				handler(param);
		}
	}

	public static class PlayGameServices
	{
		static GPGPlayerInfo localPlayer;

		/// <summary>Signs in the player named by PLAYGAMES_PLAYER; the answer arrives as a GPGManager event on a later frame.</summary>
		public static void authenticate()
		{
			string name = Environment.GetEnvironmentVariable("PLAYGAMES_PLAYER");
			if (string.IsNullOrEmpty(name))
			{
				Debug.Log("PlayGameServices: authenticate: no player signed in on this device");
				PluginCallbacks.AfterFrames(1, () => GPGManager.OnAuthentication(false, "no Google account signed in"));
				return;
			}
			GPGPlayerInfo info = new GPGPlayerInfo { playerId = PlayerIdFor(name), name = name };
			PluginCallbacks.AfterFrames(1, () => {
				localPlayer = info;
				Debug.Log("PlayGameServices: authenticate: signed in as " + name);
				GPGManager.OnAuthentication(true, info.playerId);
			});
		}

		public static bool isSignedIn()
		{
			return localPlayer != null;
		}

		public static GPGPlayerInfo getLocalPlayerInfo()
		{
			return localPlayer;
		}

		public static void submitScore(string leaderboardId, long score, string scoreTag = "")
		{
			Debug.Log("PlayGameServices: submit score " + score + " to " + leaderboardId + NotSignedIn());
		}

		public static void unlockAchievement(string achievementId, bool showsCompletionNotification = true)
		{
			Debug.Log("PlayGameServices: unlock achievement " + achievementId + NotSignedIn());
		}

		public static void showLeaderboard(string leaderboardId)
		{
			Debug.Log("PlayGameServices: show leaderboard " + leaderboardId + NotSignedIn());
		}

		static string NotSignedIn()
		{
			return isSignedIn() ? "" : " (not signed in: nothing sent)";
		}

		// The same name always gives the same id, as the same account would (FNV-1a of the name).
		static string PlayerIdFor(string name)
		{
			uint hash = 2166136261;
			foreach (byte b in Encoding.UTF8.GetBytes(name))
				hash = (hash ^ b) * 16777619;
			return "g" + hash.ToString("D10");
		}
	}
}
