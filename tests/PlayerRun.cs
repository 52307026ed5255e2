using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Xunit;

namespace Tests
{
	/// <summary>Plays the game through the Player program, as the README starts it, and returns what it printed.</summary>
	public static class PlayerRun
	{
		public static string NewDataFolder()
		{
			string folder = Path.Combine(Path.GetTempPath(), "restaurant-test-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			return folder;
		}

		public static string Play(string commands, params string[] args)
		{
			return PlayIn(NewDataFolder(), commands, args);
		}

		public static string PlayIn(string dataFolder, string commands, params string[] args)
		{
			ProcessStartInfo start = new ProcessStartInfo("dotnet")
			{
				RedirectStandardInput = true,
				RedirectStandardOutput = true,
				RedirectStandardError = true,
				UseShellExecute = false,
			};
			start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Player.dll"));
			start.ArgumentList.Add("--data");
			start.ArgumentList.Add(dataFolder);
			foreach (string a in args) start.ArgumentList.Add(a);
			using (Process p = Process.Start(start))
			{
				p.StandardInput.Write(commands.Replace(";", "\n") + "\n");
				p.StandardInput.Close();
				System.Threading.Tasks.Task<string> error = p.StandardError.ReadToEndAsync();
				string output = p.StandardOutput.ReadToEnd();
				if (!p.WaitForExit(120000)) { p.Kill(); throw new TimeoutException(output); }
				return output + error.Result;
			}
		}
			/// <summary>The save file in the data folder.</summary>
		public static XDocument Save(string folder)
		{
			return XDocument.Load(Path.Combine(folder, "gameData.xml"));
		}

		/// <summary>What the lines "NAME: ..." say, in order (the answers of find and look).</summary>
		public static string[] Found(string output, string name)
		{
			return Regex.Matches(output, "^" + Regex.Escape(name) + ": (.*)$", RegexOptions.Multiline).Select(m => m.Groups[1].Value.Trim()).ToArray();
		}

		public static void InOrder(string output, params string[] lines)
		{
			int at = 0;
			foreach (string line in lines)
			{
				int next = output.IndexOf(line, at);
				Assert.True(next >= 0, "missing in order: " + line + "\n" + output);
				at = next + line.Length;
			}
		}

		/// <summary>A save file as the game writes it.</summary>
		public static string SaveFile(string seats, string chairs, int floor, string plates)
		{
			return "<GameData><UserStatistics what_what=\"no_no\" /><onSit>" + seats + "</onSit><inChair>" + chairs
				+ "</inChair><lastFloorIndex floor=\"" + floor + "\" /><dirtyPlates>" + plates + "</dirtyPlates></GameData>";
		}

		public static string Guest(int index, string animal, string game, int client, int sit, int chair)
		{
			return "<Animal" + index + " type=\"" + animal + "\" gameType=\"" + game + "\" clientId=\"" + client + "\" sitId=\"" + sit + "\" chairId=\"" + chair + "\" />";
		}

		/// <summary>A data folder whose save file has one guest at chair 1 (floor 1) waiting for that game.</summary>
		public static string GuestWaitingFor(string game)
		{
			string folder = NewDataFolder();
			File.WriteAllText(Path.Combine(folder, "gameData.xml"), SaveFile("", Guest(0, "Cow", game, 0, 1, 1), 0, ""));
			return folder;
		}

		/// <summary>From the start: the intro, then a tap on the guest at its table, which starts its mini-game.</summary>
		public const string ToTheGuestsGame = "wait 6; tap PlayButton; wait 6; tap *Table(Clone); wait 4;";
	}
}
