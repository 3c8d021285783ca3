using UnityEngine;

/// <summary>
/// Kept across scenes: the player's totals, levels and missions, stored in PlayerPrefs.
/// </summary>
public class Controller : MonoBehaviour {
	public static string highScoreId = "HighScore";
	public static string totalKillingsId = "TotalKillings";
	public static string totalScoreId = "TotalScore";
	public static string androidHighScoreKey = "AndroidHighScore";
	public static string currentLeaderboardId = string.Empty;
	public static bool shouldAdd;
	public static int killingsScore;
	public static int totalScore;
	
	private static Controller sharedInstance;
	
	public AudioSource source;
	public AudioListener listener;
	[HideInInspector]
	public bool isProVersion;
	[HideInInspector]
	public bool isMissions;
	[HideInInspector]
	public int missionNumber;
	[HideInInspector]
	public int envNumber;
	
	/// <summary>
	/// Only the first instance becomes the shared one and is kept across scenes.
	/// </summary>
	void Awake () {
		if (sharedInstance == null) {
			sharedInstance = this;
			DontDestroyOnLoad(gameObject);
		}
	}
	
	public static Controller SharedController() {
		return sharedInstance;
	}
	
	/// <summary>
	/// Stores the score and returns true only when it beats the stored high score.
	/// </summary>
	public bool SetHighScore(int score) {
		if (score > GetHighScore()) {
			PlayerPrefs.SetInt("HighScore", score);
			PlayerPrefs.Save();
			return true;
		}
		return false;
	}
	
	public int GetHighScore() {
		return PlayerPrefs.GetInt("HighScore");
	}
	
	public void SetTotalScore(int score) {
		PlayerPrefs.SetInt("TotalScore", GetTotalScore() + score);
		PlayerPrefs.Save();
	}
	
	public int GetTotalScore() {
		return PlayerPrefs.GetInt("TotalScore");
	}
	
	public void SetTotalKills(int kills) {
		PlayerPrefs.SetInt("TotalKills", GetTotalKills() + kills);
		PlayerPrefs.Save();
	}
	
	public int GetTotalKills() {
		return PlayerPrefs.GetInt("TotalKills");
	}
	
	/// <summary>
	/// One level for every 1000 points of total score, starting at 1.
	/// </summary>
	public int GetLevel() {
		return 1 + GetTotalScore() / 1000;
	}
	
	public int GetEnergyCount() {
		int level = GetLevel();
		return level > 8 ? 8 : level;
	}
	
	/// <summary>
	/// Only the store writes this purchase record.
	/// </summary>
	public bool IsUnlimitedDynamitePurchased() {
		return PlayerPrefs.GetInt("UnlimitedDynamitePurchased") == 1;
	}
	
	public int GetMissionTime() {
		return 60 + 10 * missionNumber;
	}
	
	/// <summary>
	/// Missions 7 to 12 repeat the objects of missions 1 to 6.
	/// </summary>
	public string GetMissionObject() {
		string[] objects = new string[] { "Crate", "Lamp", "Horse", "People", "Knight", "Box" };
		if (envNumber == 1 || envNumber == 3) {
			objects = new string[] { "Shrooms", "Barrel", "Horse", "People", "Knight", "Box" };
		}
		return objects[(missionNumber - 1) % 6];
	}
	
	public int GetMissionCount() {
		return 5 * missionNumber;
	}
	
	public string GetMissionInfo() {
		return "Smash " + GetMissionCount() + " " + GetMissionObject();
	}
	
	public void UnlockMission(int mission) {
		if (mission > PlayerPrefs.GetInt("UnlockedMission" + envNumber)) {
			PlayerPrefs.SetInt("UnlockedMission" + envNumber, mission);
			PlayerPrefs.Save();
		}
	}
	
	public void SetStars(int stars) {
		PlayerPrefs.SetInt("Stars" + envNumber + "_" + missionNumber, stars);
		PlayerPrefs.Save();
	}
	
	public void SetTotalRainmaker(int hydrants) {
		PlayerPrefs.SetInt("TotalRainmaker", hydrants);
		PlayerPrefs.Save();
	}
	
	public void SetTotalSnowman(int planes) {
		PlayerPrefs.SetInt("TotalSnowman", planes);
		PlayerPrefs.Save();
	}
	
	public void CheckForChartboostVideo() {
		if (AdManager.SharedController()) {
			AdManager.SharedController().ShowVideo();
		}
	}
}
