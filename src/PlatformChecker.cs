/*
 * Works out the deployment platform and build version once. It uses whichever Resources text file
 * is named after a DeploymentPlatform value in lower case.
 */
using UnityEngine;

public class PlatformChecker
{
	private static DeploymentPlatform platform = DeploymentPlatform.Other;
	private static bool platformDetermined = false;
	private static string version;
	
	private static string GetVersionFromFile(string name)
	{
		string returnValue = null;
		var textAsset = Resources.Load(name) as TextAsset;
		if (textAsset != null)
		{
			returnValue = textAsset.text;
		}
		return returnValue;
	}
	
	public static string GetVersion()
	{
		Determine();
		return version;
	}

	public static DeploymentPlatform GetPlatform()
	{
		Determine();
		return platform;
	}

	private static void Determine()
	{
		if (!platformDetermined)
		{
			var values = System.Enum.GetValues(typeof(DeploymentPlatform));
			foreach(DeploymentPlatform value in values)
			{
				// For example, GooglePlay looks for "googleplay", and that file's text becomes the
				// version.
				string v = GetVersionFromFile(value.ToString().ToLower());
				if (v != null)
				{
					// A later enum value overrides an earlier match. With no match, the platform
					// stays Other and the version stays null.
					platform = value;
					version = v;
				}
			}
			platformDetermined = true;
		}
	}
}
