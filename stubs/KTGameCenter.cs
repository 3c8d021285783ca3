// Stand-in for the Game Center wrapper (not Game Center): logs each call and keeps the best score per board.
// Each board holds this player alone, so its rank is 1 once the player has a score on it, else 0.
using System.Collections.Generic;
using UnityEngine;

public class KTGameCenter : MonoBehaviour {
	private static KTGameCenter sharedInstance;
	private Dictionary<string, long> best = new Dictionary<string, long>();

	void Awake() {
		if (sharedInstance == null) {
			sharedInstance = this;
		}
	}

	public static KTGameCenter SharedCenter() {
		return sharedInstance;
	}

	public int killingsRank { get { return Rank(Controller.totalKillingsId); } }
	public int totalScoreRank { get { return Rank(Controller.totalScoreId); } }
	public int highScoreRank { get { return Rank(Controller.highScoreId); } }

	private int Rank(string board) {
		return best.ContainsKey(board) ? 1 : 0;
	}

	public void SubmitAchievement(int percent, string achievementId, bool showBanner) {
		Debug.Log("GameCenter.SubmitAchievement " + achievementId);
	}

	public void SubmitScore(long score, string board) {
		Debug.Log("GameCenter.SubmitScore " + board + " " + score);
		long old;
		if (!best.TryGetValue(board, out old) || score > old) {
			best[board] = score;
		}
	}

	public void SubmitKillsScore(long score, string board) {
		SubmitScore(score, board);
	}
}
