// Stand-in for the Google Play expansion-file (OBB) downloader plug-in, a device and store service:
// the expansion folder is one the host sets, the main expansion file is found there by its Android
// name, and a download request is only recorded; the store is not rebuilt.
using System.IO;
using UnityEngine;

public class GooglePlayDownloader
{
	public static string LVLKey;
	public static string obb_package;
	public static int obb_version;

	/// <summary>Set by the host: the expansion folder on external storage; null when there is no storage.</summary>
	public static string expansionFolder;

	public static void Initialize() { }

	public static string GetExpansionFilePath() { return expansionFolder; }

	/// <summary>The main expansion file "main.VERSION.PACKAGE.obb" in that folder, or null when it is absent.</summary>
	public static string GetMainOBBPath(string expansionFilePath)
	{
		if (expansionFilePath == null) return null;
		string path = Path.Combine(expansionFilePath, "main." + obb_version + "." + obb_package + ".obb");
		return File.Exists(path) ? path : null;
	}

	public static void FetchOBB()
	{
		Host.Print("store", "expansion file download requested: main." + obb_version + "." + obb_package + ".obb");
	}
}
