// Stand-in for the ad network (not the network): logs each video request; no ad is shown.
using UnityEngine;

public class AdManager : MonoBehaviour {
	private static AdManager sharedInstance;

	void Awake() {
		if (sharedInstance == null) {
			sharedInstance = this;
		}
	}

	public static AdManager SharedController() {
		return sharedInstance;
	}

	public void ShowVideo() {
		Debug.Log("AdManager.ShowVideo requested");
	}
}
