// The host program: sets the stand-in engine up, starts the game at its first scene, reads the
// player's commands (standard input or a file, one a line), runs frames between them and prints
// what a player would notice.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;

namespace Player
{
	public static class Program
	{
		private const string Usage =
			"usage: dotnet run --project Player -- [--scene NAME] [--platform NAME] [--language NAME]\n" +
			"       [--data FOLDER] [--seed N] [--input FILE] [--server ADDRESS]\n" +
			"       [--expansion FOLDER|none] [--build other|android|googleplay]";

		/// <summary>The package name of the app on the device (the Google Play build's ObbDownloader names it too).</summary>
		public const string AppPackage = "com.example.restaurant";

		/// <summary>The app's version code, which names its expansion file as well.</summary>
		public const int AppVersion = 1;

		/// <summary>The game server's addresses as the game names them (its live and its test server).</summary>
		private static readonly string[] GameServer = { "gt.gamehouse.example:8080", "192.168.0.88:8080" };

		public static int Main(string[] args)
		{
			string scene = SceneTable.First;
			string input = null;
			string server = "127.0.0.1:8080";
			string expansion = null;
			string build = "other";
			string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "restaurant-game");
			for (int i = 0; i < args.Length; i++)
			{
				string value = i + 1 < args.Length ? args[i + 1] : null;
				switch (args[i])
				{
					case "--scene": scene = value; i++; break;
					case "--platform": Host.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), value, true); i++; break;
					case "--language": Host.systemLanguage = (SystemLanguage)Enum.Parse(typeof(SystemLanguage), value, true); i++; break;
					case "--data": data = value; i++; break;
					case "--seed": UnityEngine.Random.seed = int.Parse(value); i++; break;
					case "--input": input = value; i++; break;
					case "--server": server = value; i++; break;
					case "--expansion": expansion = value; i++; break;
					case "--build": build = value; i++; break;
					default:
						Console.Error.WriteLine(Usage);
						return 2;
				}
			}

			Directory.CreateDirectory(data);
			Host.persistentDataPath = Path.GetFullPath(data);
			if (expansion == null) expansion = Path.Combine(Host.persistentDataPath, "obb");
			if (expansion != "none") Directory.CreateDirectory(expansion);
			GooglePlayDownloader.expansionFolder = expansion == "none" ? null : Path.GetFullPath(expansion);
			Host.resourcesFolder = Path.Combine(AppContext.BaseDirectory, "Resources");
			// A build ships the version file of its own store only; PlatformChecker finds the build by it.
			string[] builds = Array.ConvertAll(Enum.GetNames(typeof(DeploymentPlatform)), b => b.ToLowerInvariant());
			if (Array.IndexOf(builds, build) < 0)
			{
				Console.Error.WriteLine(Usage);
				return 2;
			}
			foreach (string other in builds)
			{
				if (other != build) Host.leftOutResources.Add(other);
			}
			// The Android build ships its texture atlases in the expansion file, not in Resources.
			if (build == "android") Host.leftOutResources.AddRange(new[] { "Binary Atlases/", "binaryatlases/" });
			// The app's own package name and version code, as the device knows them: they name its expansion file.
			GooglePlayDownloader.obb_package = AppPackage;
			GooglePlayDownloader.obb_version = AppVersion;
			Host.Output = Printer.Print;
			foreach (string address in GameServer) Host.MapServer(address, server);
			SceneTable.Register();

			Session session = new Session();
			Host.Start(scene);
			using (TextReader reader = input == null ? Console.In : new StreamReader(input))
			{
				string line;
				while (!Host.HasQuit && (line = reader.ReadLine()) != null)
				{
					line = line.Trim();
					if (line.Length == 0 || line.StartsWith("#")) continue;
					Printer.Line("> " + line);
					if (!session.Run(line)) break;
				}
			}
			Host.Broadcast("OnApplicationQuit", null);
			Printer.Flush();
			return 0;
		}
	}

	/// <summary>Prints what happened; a log line that repeats the one before is counted, not printed again.</summary>
	public static class Printer
	{
		private static string last;
		private static int repeats;

		public static void Print(string kind, string text)
		{
			string line = kind + ": " + text;
			if (kind == "log" && line == last) { repeats++; return; }
			Flush();
			last = line;
			Console.WriteLine(line);
		}

		/// <summary>A line of the Player's own (a command, an answer to it).</summary>
		public static void Line(string text)
		{
			Flush();
			Console.WriteLine(text);
		}

		/// <summary>Tells how often the last log line repeated; called before anything else is printed.</summary>
		public static void Flush()
		{
			if (repeats > 0) Console.WriteLine("log: (the line above " + repeats + " times more)");
			repeats = 0;
			last = null;
		}
	}

	/// <summary>Runs the commands: frames, and what the player does between them.</summary>
	public class Session
	{
		private readonly Dictionary<string, DateTime> saved = new Dictionary<string, DateTime>();

		public Session() { WatchSaves(false); }

		/// <summary>False when the run should end.</summary>
		public bool Run(string line)
		{
			string[] words = line.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
			string arg = words.Length > 1 ? words[1].Trim() : "";
			try
			{
				switch (words[0].ToLowerInvariant())
				{
					case "wait": Frames(Seconds(arg)); break;
					case "frames": Frames(int.Parse(arg)); break;
					case "find": Find(arg); break;
					case "look": Look(); break;
					case "tap": if (Press(arg)) Release(); break;
					case "press": Press(arg); break;
					case "move": Move(arg); break;
					case "release": Release(); break;
					case "drag": Drag(arg); break;
					case "hold": Frames(Seconds(arg)); break;
					case "key": Key(arg); break;
					case "repeat": Repeat(arg); break;
					case "type": TypeText(arg); break;
					case "pause": Host.Broadcast("OnApplicationPause", true); Frames(1); break;
					case "resume": Host.Broadcast("OnApplicationPause", false); Frames(1); break;
					case "quit": return false;
					default: Printer.Line("unknown command: " + words[0]); break;
				}
			}
			catch (FormatException)
			{
				Printer.Line("bad number in: " + line);
			}
			return !Host.HasQuit;
		}

		private static int Seconds(string text)
		{
			return (int)Math.Ceiling(Number(text) / Host.FrameTime - 1e-3);
		}

		public void Frames(int count)
		{
			for (int i = 0; i < count && !Host.HasQuit; i++)
			{
				Host.Frame();
				WatchSaves(true);
			}
		}

		/// <summary>Puts the finger down on the object (its collider's middle, seen through the camera that shows it).</summary>
		private bool Press(string target)
		{
			Vector3? point = Aim(target);
			if (point == null) return false;
			Host.SetPointer(point.Value, true);
			Frames(1);
			return true;
		}

		/// <summary>Slides the finger to the object over a third of a second.</summary>
		private void Move(string target)
		{
			Vector3? point = Aim(target);
			if (point == null) return;
			Vector3 start = Host.PointerPosition;
			const int steps = 10;
			for (int i = 1; i <= steps; i++)
			{
				Host.SetPointer(start + (point.Value - start) * ((float)i / steps), Host.PointerPressed);
				Frames(1);
			}
		}

		private void Release()
		{
			Host.SetPointer(Host.PointerPosition, false);
			Frames(1);
		}

		private void Drag(string targets)
		{
			string[] names = targets.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (names.Length != 2) { Printer.Line("drag needs two objects"); return; }
			if (!Press(names[0])) return;
			Move(names[1]);
			Release();
		}

		private void Key(string name)
		{
			if (name.ToLowerInvariant() != "escape") { Printer.Line("unknown key: " + name); return; }
			Host.SetEscapeKey(true);
			Frames(1);
			Host.SetEscapeKey(false);
			Frames(1);
		}

		/// <summary>Types into the touch-screen keyboard, then presses its "done" key.</summary>
		private void TypeText(string text)
		{
			if (!Host.Type(text)) { Printer.Line("no keyboard is open"); return; }
			Frames(1);
			Host.CloseKeyboard();
			Frames(1);
		}

		/// <summary>"repeat N COMMAND | COMMAND...": the commands N times, e.g. a stroke back and forth.</summary>
		private void Repeat(string arg)
		{
			string[] parts = arg.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
			int times = int.Parse(parts[0]);
			for (int i = 0; i < times && !Host.HasQuit; i++)
			{
				foreach (string command in parts[1].Split('|')) Run(command.Trim());
			}
		}

		/// <summary>
		/// The screen point of "NAME" or "NAME@dx,dy" (an offset in world units): the middle of the
		/// object's collider, else its position, through the main camera or the first other camera
		/// that shows it.
		/// </summary>
		private static Vector3? Aim(string target)
		{
			string[] parts = target.Split('@');
			GameObject go = Named(parts[0]);
			if (go == null) { Printer.Line(parts[0] + ": none"); return null; }
			Vector3 offset = Vector3.zero;
			if (parts.Length > 1)
			{
				string[] xy = parts[1].Split(',');
				offset = new Vector3(Number(xy[0]), Number(xy[1]), 0);
			}
			Vector3? point = ScreenPoint(go, offset);
			if (point == null) Printer.Line(parts[0] + ": not on the screen");
			return point;
		}

		private static Vector3? ScreenPoint(GameObject go, Vector3 offset)
		{
			Collider collider = go.GetComponent<Collider>();
			Vector3 world = (collider != null && collider.enabled ? collider.bounds.center : go.transform.position) + offset;
			List<Camera> cameras = new List<Camera>();
			if (Camera.main != null) cameras.Add(Camera.main);
			foreach (Camera c in (Camera[])UnityEngine.Object.FindObjectsOfType(typeof(Camera)))
			{
				if (c.enabled && !cameras.Contains(c)) cameras.Add(c);
			}
			foreach (Camera c in cameras)
			{
				Vector3 p = c.WorldToScreenPoint(world);
				if (p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height && p.z > 0) return new Vector3(p.x, p.y, 0);
			}
			return null;
		}

		private static float Number(string text)
		{
			return float.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
		}

		/// <summary>Prints the objects that can be touched where the cameras look: those with an enabled collider.</summary>
		private static void Look()
		{
			SortedSet<string> names = new SortedSet<string>();
			foreach (Collider c in (Collider[])UnityEngine.Object.FindObjectsOfType(typeof(Collider)))
			{
				if (c.enabled && ScreenPoint(c.gameObject, Vector3.zero) != null) names.Add(c.gameObject.name);
			}
			Printer.Line("on the screen: " + string.Join(", ", names));
		}

		/// <summary>
		/// GameObject.Find for a path; else the first object of that name, or with a "*" in the name
		/// the first whose name fits the pattern, preferring one on the screen, as a player would.
		/// </summary>
		private static GameObject Named(string name)
		{
			if (name.Contains("/")) return GameObject.Find(name);
			Regex pattern = new Regex("^" + Regex.Escape(name).Replace("\\*", ".*") + "$");
			GameObject first = null;
			foreach (GameObject go in (GameObject[])UnityEngine.Object.FindObjectsOfType(typeof(GameObject)))
			{
				if (!pattern.IsMatch(go.name)) continue;
				if (ScreenPoint(go, Vector3.zero) != null) return go;
				if (first == null) first = go;
			}
			return first;
		}

		/// <summary>Where the object is, whether it is shown, the size of its texture, which sprite animation and frame it shows, and its text.</summary>
		private static void Find(string name)
		{
			GameObject go = Named(name);
			if (go == null) { Printer.Line(name + ": none"); return; }
			string text = go.name + ": at " + go.transform.position;
			if (go.renderer != null && !go.renderer.enabled) text += ", hidden";
			Texture texture = go.renderer != null && go.renderer.sharedMaterial != null ? go.renderer.sharedMaterial.mainTexture : null;
			if (texture != null) text += ", texture " + texture.width + "x" + texture.height;
			PackedSprite sprite = go.GetComponent<PackedSprite>();
			if (sprite != null && sprite.GetCurAnim() != null) text += ", showing " + sprite.GetCurAnim().name + " frame " + sprite.GetCurAnim().GetCurPosition();
			string words = go.GetComponent<TextMesh>() != null ? go.GetComponent<TextMesh>().text : go.GetComponent<tk2dTextMesh>() != null ? go.GetComponent<tk2dTextMesh>().text
				: go.GetComponent<tk2dMultiFontTextMesh>() != null ? go.GetComponent<tk2dMultiFontTextMesh>().text : null;
			if (words != null) text += ", text \"" + words.Replace("\n", "\\n") + "\"";
			Printer.Line(text);
		}

		/// <summary>Prints each file in the data folder that was written since the last look.</summary>
		private void WatchSaves(bool print)
		{
			foreach (string file in Directory.GetFiles(Host.persistentDataPath))
			{
				DateTime written = File.GetLastWriteTimeUtc(file);
				DateTime before;
				if (saved.TryGetValue(file, out before) && before == written) continue;
				saved[file] = written;
				if (print) Printer.Line("saved: " + Path.GetFileName(file));
			}
		}
	}
}
