using System;
using System.Diagnostics;
using System.IO;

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
	}
}
