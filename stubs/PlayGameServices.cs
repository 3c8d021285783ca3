// Stand-in for the Play Games plug-in (not the plug-in): logs each call.
using UnityEngine;

public enum GPGLeaderboardTimeScope { ALL_TIME }

public static class PlayGameServices {
	public static void unlockAchievement(string achievementId, bool showsCompletionNotification) {
		Debug.Log("PlayGameServices.unlockAchievement " + achievementId);
	}

	/// <summary>
	/// Only logs here; the real plug-in submits the score to Google Play Games.
	/// </summary>
	public static void submitScore(string leaderboardId, long score) {
		Debug.Log("PlayGameServices.submitScore " + leaderboardId + " " + score);
	}

	public static void loadScoresForLeaderboard(string leaderboardId, GPGLeaderboardTimeScope timeScope, bool isSocial, bool personalCenteredScores) {
		Debug.Log("PlayGameServices.loadScoresForLeaderboard " + leaderboardId + " " + timeScope);
	}
}
