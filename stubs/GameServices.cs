// Stand-in for the Android plugin's game services: sign-in succeeds at once, and leaderboards are kept in memory.
using System;
using System.Collections.Generic;

public class GooglePlayConnection
{
	public static GooglePlayConnection instance = new GooglePlayConnection();
	public static GPConnectionState state = GPConnectionState.STATE_DISCONNECTED;
	public static Action<GooglePlayConnectionResult> ActionConnectionResultReceived = delegate {};

	public void connect()
	{
		state = GPConnectionState.STATE_CONNECTED;
		ActionConnectionResultReceived(new GooglePlayConnectionResult { State = state });
	}
}

public class GooglePlayConnectionResult
{
	public GPConnectionState State;

	public override string ToString() { return "Game services: " + State; }
}

public class GooglePlayManager
{
	public static GooglePlayManager instance = new GooglePlayManager();
	readonly Dictionary<string, int> bestScores = new Dictionary<string, int>();

	public void SubmitScoreById(string leaderboardId, int score)
	{
		bestScores[leaderboardId] = Math.Max(score, bestScores.GetValueOrDefault(leaderboardId, score));
	}

	/// <summary>
	/// Prints the in-memory best score per board to the console instead of opening the Play Games
	/// leaderboard screen.
	/// </summary>
	public void ShowLeaderBoardsUI()
	{
		Console.WriteLine("Leaderboards: " + (bestScores.Count == 0 ? "no scores yet" : ""));
		foreach (var board in bestScores)
			Console.WriteLine("  " + board.Key + ": " + board.Value);
	}
}
