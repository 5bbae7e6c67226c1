// Stand-in for the native side of the device plug-ins (Prime31 Play Games and billing, Unity Ads, Photon's network thread), written for this project: a hidden object that delivers their answers later on the frame loop, never inside the call that asked.
using System;
using System.Collections.Generic;
using UnityEngine;

internal class PluginCallbacks : MonoBehaviour
{
	class Pending
	{
		public int frames;
		public float time;
		public Action action;
	}

	static PluginCallbacks instance;

	List<Pending> pending = new List<Pending>();

	static PluginCallbacks Get()
	{
		if (instance == null)
		{
			GameObject go = new GameObject("PluginCallbacks");
			DontDestroyOnLoad(go);
			instance = go.AddComponent<PluginCallbacks>();
		}
		return instance;
	}

	/// <summary>Runs the action on a later frame (1 = the runner's next update).</summary>
	public static void AfterFrames(int frames, Action action)
	{
		Get().pending.Add(new Pending { frames = frames, time = float.MinValue, action = action });
	}

	/// <summary>Runs the action once that many seconds of game time (Time.time) have passed.</summary>
	public static void AfterSeconds(float seconds, Action action)
	{
		Get().pending.Add(new Pending { frames = 1, time = Time.time + seconds, action = action });
	}

	void Update()
	{
		List<Pending> due = new List<Pending>();
		foreach (Pending p in pending)
		{
			p.frames--;
			if (p.frames <= 0 && Time.time >= p.time)
				due.Add(p);
		}
		foreach (Pending p in due)
		{
			pending.Remove(p);
			p.action();
		}
	}
}
