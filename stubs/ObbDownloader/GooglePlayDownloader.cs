// Stand-in for Unity's Google Play OBB downloader plug-in (GooglePlayDownloader), written for this project: the device's storage is the folder named by the setting OBB_DIR (default: the obb folder beside the build); there is no download service.
using System;
using System.IO;
using UnityEngine;

public static class GooglePlayDownloader
{
	/// <summary>The expansion-file folder, or null when it can't be used (missing, or not a folder).</summary>
	public static string GetExpansionFilePath()
	{
		string path = Environment.GetEnvironmentVariable("OBB_DIR");
		if (string.IsNullOrEmpty(path))
			path = Path.Combine(AppContext.BaseDirectory, "obb");
		return Directory.Exists(path) ? path : null;
	}

	/// <summary>The main expansion file (main.*.obb) in that folder, or null when there is none.</summary>
	public static string GetMainOBBPath(string expansionFilePath)
	{
		string[] files = Directory.GetFiles(expansionFilePath, "main.*.obb");
		if (files.Length == 0)
			return null;
		Array.Sort(files, StringComparer.Ordinal);
		return files[0];
	}

	public static void FetchOBB()
	{
		Debug.Log("GooglePlayDownloader: no download service here; nothing fetched");
	}
}
