// Stand-in for CodeStage Anti-Cheat Toolkit's ObscuredPrefs, written for this project: stores plainly through UnityEngine.PlayerPrefs under the same key (no encryption; bools as int 0/1).
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public static class ObscuredPrefs
	{
		public static bool HasKey(string key)
		{
			return PlayerPrefs.HasKey(key);
		}

		public static int GetInt(string key)
		{
			return PlayerPrefs.GetInt(key);
		}

		public static void SetInt(string key, int value)
		{
			PlayerPrefs.SetInt(key, value);
		}

		public static float GetFloat(string key)
		{
			return PlayerPrefs.GetFloat(key);
		}

		public static void SetFloat(string key, float value)
		{
			PlayerPrefs.SetFloat(key, value);
		}

		public static bool GetBool(string key)
		{
			return PlayerPrefs.GetInt(key) == 1;
		}

		public static void SetBool(string key, bool value)
		{
			PlayerPrefs.SetInt(key, value ? 1 : 0);
		}
	}
}
