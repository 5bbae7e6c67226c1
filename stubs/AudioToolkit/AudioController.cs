// Stand-in for ClockStone Audio Toolkit's AudioController (static API), written for this project: no sound; remembers what plays and prints each play and stop as a log line.
using System.Collections.Generic;
using UnityEngine;

public static class AudioController
{
	static List<string> playing;

	static List<string> Playing
	{
		get
		{
			if (playing == null)
				playing = new List<string>();
			return playing;
		}
	}

	public static void Play(string audioID)
	{
		Debug.Log("AudioController: play " + audioID);
		if (!Playing.Contains(audioID))
			Playing.Add(audioID);
	}

	public static bool Stop(string audioID)
	{
		Debug.Log("AudioController: stop " + audioID);
		return Playing.Remove(audioID);
	}

	public static void PlayMusicPlaylist()
	{
		Debug.Log("AudioController: play music playlist");
	}

	public static void StopMusic(float fadeOut)
	{
		Debug.Log("AudioController: stop music (fade out " + fadeOut + " s)");
	}
}
