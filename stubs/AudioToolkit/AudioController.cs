// Stand-in for ClockStone Audio Toolkit's AudioController (static API), written for this project: no sound; prints each play and stop as a log line, and no play line while the global volume is 0.
using UnityEngine;

public static class AudioController
{
	static float globalVolume = 1f;

	public static void Play(string audioID)
	{
		if (globalVolume > 0f)
			Debug.Log("AudioController: play " + audioID);
	}

	public static void Stop(string audioID)
	{
		Debug.Log("AudioController: stop " + audioID);
	}

	public static void PlayMusicPlaylist()
	{
		if (globalVolume > 0f)
			Debug.Log("AudioController: play music playlist");
	}

	public static void StopMusic(float fadeOut)
	{
		Debug.Log("AudioController: stop music (fade out " + fadeOut + " s)");
	}

	public static void SetGlobalVolume(float volume)
	{
		globalVolume = volume;
		Debug.Log("AudioController: global volume " + volume);
	}
}
