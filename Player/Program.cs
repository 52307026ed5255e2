// The host program: sets the stand-in engine up, starts the game at its first scene, reads the
// player's commands (standard input or a file, one a line), runs frames between them and prints
// what a player would notice.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Player
{
	public static class Program
	{
		private const string Usage =
			"usage: dotnet run --project Player -- [--scene NAME] [--platform NAME] [--language NAME]\n" +
			"       [--data FOLDER] [--seed N] [--input FILE]";

		public static int Main(string[] args)
		{
			string scene = SceneTable.First;
			string input = null;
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
					default:
						Console.Error.WriteLine(Usage);
						return 2;
				}
			}

			Directory.CreateDirectory(data);
			Host.persistentDataPath = Path.GetFullPath(data);
			Host.resourcesFolder = Path.Combine(AppContext.BaseDirectory, "Resources");
			Host.Output = (kind, text) => Console.WriteLine(kind + ": " + text);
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
					Console.WriteLine("> " + line);
					if (!session.Run(line)) break;
				}
			}
			return 0;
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
					case "quit": return false;
					default: Console.WriteLine("unknown command: " + words[0]); break;
				}
			}
			catch (FormatException)
			{
				Console.WriteLine("bad number in: " + line);
			}
			return !Host.HasQuit;
		}

		private static int Seconds(string text)
		{
			return (int)Math.Ceiling(float.Parse(text, System.Globalization.CultureInfo.InvariantCulture) / Host.FrameTime - 1e-3);
		}

		public void Frames(int count)
		{
			for (int i = 0; i < count && !Host.HasQuit; i++)
			{
				Host.Frame();
				WatchSaves(true);
			}
		}

		private static void Find(string name)
		{
			GameObject go = GameObject.Find(name);
			Console.WriteLine(go == null ? name + ": none" : name + ": at " + go.transform.position);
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
				if (print) Console.WriteLine("saved: " + Path.GetFileName(file));
			}
		}
	}
}
