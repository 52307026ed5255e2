using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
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
			return PlayInSteps(dataFolder, args, commands, null, "");
		}

		/// <summary>
		/// Plays the first commands, then, once the Player has done them, runs "between" (such as a
		/// file that appears meanwhile on the device), then plays the rest.
		/// </summary>
		public static string PlayInSteps(string dataFolder, string[] args, string first, Action between, string then)
		{
			using (Process p = Start("Player.dll", new[] { "--data", dataFolder }.Concat(args).ToArray()))
			{
				StringBuilder output = new StringBuilder();
				if (between != null)
				{
					p.StandardInput.Write(first.Replace(";", "\n") + "\nfind step-done\n");
					p.StandardInput.Flush();
					string line;
					while ((line = p.StandardOutput.ReadLine()) != null && line != "step-done: none") output.AppendLine(line);
					between();
					first = "";
				}
				p.StandardInput.Write((first + ";" + then).Replace(";", "\n") + "\n");
				p.StandardInput.Close();
				System.Threading.Tasks.Task<string> error = p.StandardError.ReadToEndAsync();
				output.Append(p.StandardOutput.ReadToEnd());
				if (!p.WaitForExit(120000)) { p.Kill(); throw new TimeoutException(output.ToString()); }
				return output + error.Result;
			}
		}

		/// <summary>Starts a program of the test's output folder with its standard streams redirected.</summary>
		private static Process Start(string program, params string[] args)
		{
			ProcessStartInfo start = new ProcessStartInfo("dotnet")
			{
				RedirectStandardInput = true,
				RedirectStandardOutput = true,
				RedirectStandardError = true,
				UseShellExecute = false,
			};
			start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, program));
			foreach (string a in args) start.ArgumentList.Add(a);
			return Process.Start(start);
		}

		/// <summary>
		/// Runs the stand-in game server on a free port of this machine while "play" runs with the
		/// server's address; "requests" is what the server printed.
		/// </summary>
		public static string WithServer(Func<string, string> play, out string requests)
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			string address = "127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			using (Process server = Start("GameServer.dll", "--server", address))
			{
				server.StandardOutput.ReadLine();
				try { return play(address); }
				finally
				{
					server.Kill();
					requests = server.StandardOutput.ReadToEnd();
				}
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

		/// <summary>The position that a find answer "at (x, y, z)..." gives.</summary>
		public static float[] At(string found)
		{
			return found.Substring(4, found.IndexOf(')') - 4).Split(',').Select(v => float.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
		}

		/// <summary>How far apart two positions are on the screen (x and y).</summary>
		public static float Distance(float[] a, float[] b)
		{
			return (float)Math.Sqrt((a[0] - b[0]) * (a[0] - b[0]) + (a[1] - b[1]) * (a[1] - b[1]));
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

		/// <summary>
		/// How many taps the lock asks for after these commands: the game is played the same way once
		/// to read the number word, as a parent reads it, since the runs are alike up to there.
		/// </summary>
		public static int TapsAsked(string folder, string commands, params string[] args)
		{
			string word = Found(PlayIn(folder, commands + "wait 1; find TextTapNumber", args), "TextTapNumber").Single();
			string[] words = { "two", "three", "four", "five" };
			return Array.FindIndex(words, w => word.EndsWith("\"" + w + "\"")) + 2;
		}

		/// <summary>Opens the lock with the button and taps the number it asks for, in a copy of the data folder so both runs start alike.</summary>
		public static string Unlock(string folder, string before, string button, string after, params string[] args)
		{
			string trial = NewDataFolder();
			foreach (string file in Directory.GetFiles(folder)) File.Copy(file, Path.Combine(trial, Path.GetFileName(file)));
			int taps = TapsAsked(trial, before + "tap " + button + ";", args);
			return PlayIn(folder, before + "tap " + button + "; wait 1; repeat " + taps + " tap TapArea; wait 1.5;" + after, args);
		}
	}
}
