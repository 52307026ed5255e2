// Stand-in for the Unity engine: Application (levels through the host's scene table, URLs,
// quitting, platform and language set by the host), Time, Debug, Resources, TextAsset, PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English,
		Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian,
		Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian,
		SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, Unknown
	}

	public sealed class Application
	{
		/// <summary>Queued to the end of the frame: every root object not kept is destroyed, then the scene is built.</summary>
		public static void LoadLevel(string name) { Host.RequestLoad(name, false); }

		public static void LoadLevelAdditive(string name) { Host.RequestLoad(name, true); }

		public static bool isLoadingLevel { get { return Host.isLoadingLevel; } }
		public static string loadedLevelName { get { return Host.loadedLevelName; } }
		public static bool isPlaying { get { return true; } }
		public static bool isEditor { get { return Host.isEditor; } }
		public static RuntimePlatform platform { get { return Host.platform; } }
		public static SystemLanguage systemLanguage { get { return Host.systemLanguage; } }
		public static string persistentDataPath { get { return Host.persistentDataPath; } }

		/// <summary>
		/// The URL is only printed through the host. Unity opens it in the device's browser.
		/// </summary>
		public static void OpenURL(string url) { Host.Print("url", url); }

		public static void Quit() { Host.Quit(); }
	}

	public sealed class Time
	{
		public static float deltaTime { get { return Host.FrameTime * timeScale; } }
		public static float time { get { return Host.time; } }
		public static float timeScale = 1f;
	}

	public sealed class Debug
	{
		public static void Log(object message) { Host.Print("log", message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Host.Print("error", message == null ? "Null" : message.ToString()); }
		/// <summary>
		/// Draws nothing, unlike Unity, which shows the ray in the editor's Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
	}

	public class TextAsset : Object
	{
		private readonly byte[] m_Bytes;

		internal TextAsset(byte[] bytes) { m_Bytes = bytes; }

		public string text { get { return new UTF8Encoding(false).GetString(m_Bytes).TrimStart('\uFEFF'); } }
		public byte[] bytes { get { return m_Bytes; } }
	}

	/// <summary>
	/// Objects the host registered under a path (prefabs built by the scene set-ups), else a file under
	/// the Resources folder: text and .bytes as TextAsset, images as Texture2D, sounds as AudioClip.
	/// </summary>
	public sealed class Resources
	{
		private static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
		private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

		internal static void Register(string path, GameObject prefab)
		{
			foreach (Transform t in prefab.transform.SelfAndDescendants()) t.gameObject.isAsset = true;
			registered[path] = prefab;
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			Object found;
			if (registered.TryGetValue(path, out found) && !found.destroyed && systemTypeInstance.IsInstanceOfType(found)) return found;
			if (!loaded.TryGetValue(path, out found))
			{
				found = LoadFile(path);
				if (found != null) loaded[path] = found;
			}
			return found != null && systemTypeInstance.IsInstanceOfType(found) ? found : null;
		}

		private static Object LoadFile(string path)
		{
			foreach (string leftOut in Host.leftOutResources)
			{
				if (string.Equals(path, leftOut, StringComparison.OrdinalIgnoreCase) || leftOut.EndsWith("/") && path.StartsWith(leftOut, StringComparison.OrdinalIgnoreCase)) return null;
			}
			string folder = Path.Combine(Host.resourcesFolder, Path.GetDirectoryName(path) ?? "");
			if (!Directory.Exists(folder)) return null;
			string name = Path.GetFileName(path);
			foreach (string file in Directory.GetFiles(folder))
			{
				if (!string.Equals(Path.GetFileNameWithoutExtension(file), name, StringComparison.OrdinalIgnoreCase)) continue;
				Object asset = AssetFromFile(file);
				if (asset != null)
				{
					asset.name = name;
					return asset;
				}
			}
			return null;
		}

		private static Object AssetFromFile(string file)
		{
			switch (Path.GetExtension(file).ToLowerInvariant())
			{
				case ".txt": case ".bytes": case ".xml": case ".json": case ".csv": case ".htm": case ".html":
					return new TextAsset(File.ReadAllBytes(file));
				case ".png": case ".jpg": case ".jpeg":
					Texture2D texture = new Texture2D(1, 1);
					return texture.LoadImage(File.ReadAllBytes(file)) ? texture : null;
				case ".wav": case ".ogg": case ".mp3":
					return AudioClip.FromBytes(File.ReadAllBytes(file));
				default:
					return null;
			}
		}
	}

	/// <summary>Saved to a file in the data folder at every change.</summary>
	public sealed class PlayerPrefs
	{
		private static Dictionary<string, string> values;
		private static string loadedFrom;

		private static string FilePath { get { return Path.Combine(Host.persistentDataPath, "PlayerPrefs.txt"); } }

		private static Dictionary<string, string> Values
		{
			get
			{
				if (values == null || loadedFrom != FilePath)
				{
					values = new Dictionary<string, string>();
					loadedFrom = FilePath;
					if (File.Exists(FilePath))
					{
						foreach (string line in File.ReadAllLines(FilePath))
						{
							int tab = line.IndexOf('\t');
							if (tab > 0) values[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
						}
					}
				}
				return values;
			}
		}

		/// <summary>
		/// Every SetString, SetFloat or successful DeleteKey rewrites the whole file at once. Unity
		/// keeps changes in memory and writes them on PlayerPrefs.Save or on quitting. Keys and
		/// values are escaped, so a tab or line break inside them cannot split a line of the file.
		/// </summary>
		private static void Save()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, string> pair in Values) sb.Append(Uri.EscapeDataString(pair.Key)).Append('\t').Append(Uri.EscapeDataString(pair.Value)).Append('\n');
			Directory.CreateDirectory(Host.persistentDataPath);
			File.WriteAllText(FilePath, sb.ToString());
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static void DeleteKey(string key)
		{
			if (Values.Remove(key)) Save();
		}

		public static string GetString(string key) { return GetString(key, ""); }

		public static string GetString(string key, string defaultValue)
		{
			string v;
			return Values.TryGetValue(key, out v) ? v : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value ?? "";
			Save();
		}

		public static float GetFloat(string key) { return GetFloat(key, 0f); }

		/// <summary>
		/// Any stored text that parses as an invariant-culture float is returned, including text
		/// saved with SetString, such as "1.5". Unity keeps each key's type, so there GetFloat on a
		/// string key gives the default.
		/// </summary>
		public static float GetFloat(string key, float defaultValue)
		{
			string v;
			float f;
			return Values.TryGetValue(key, out v) && float.TryParse(v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out f) ? f : defaultValue;
		}

		public static void SetFloat(string key, float value)
		{
			Values[key] = value.ToString("R", System.Globalization.CultureInfo.InvariantCulture);
			Save();
		}
	}
}
