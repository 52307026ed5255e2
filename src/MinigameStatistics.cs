using UnityEngine;

/// <summary>
/// Follows the mini-game being played: begun when its scene has opened, cancelled when the player
/// goes back, counted when it is left without going back.
/// </summary>
public class MinigameStatistics {

	private static MinigameStatistics instance;

	private string currentGame;
	private bool cancelled;
	private int completedGames;

	private MinigameStatistics() {
	}

	public static MinigameStatistics GetInstance() {
		if (instance == null) {
			instance = new MinigameStatistics();
		}
		return instance;
	}

	/// <summary>
	/// Begins only for a mini-game scene, one whose name holds "minigame" in any case.
	/// </summary>
	public void TryBeginStatistics(string sceneName) {
		if (sceneName != null && sceneName.ToLower().IndexOf("minigame") > -1) {
			currentGame = sceneName;
			cancelled = false;
		}
	}

	public void OnBackButtonPressed() {
		cancelled = true;
	}

	public bool IsGameCancelled() {
		return cancelled;
	}

	public void OnMinigameCompleted() {
		completedGames++;
		Debug.Log("mini-game completed: " + currentGame + " (" + completedGames + " this session)");
	}
}
