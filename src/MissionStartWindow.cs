using UnityEngine;

public class MissionStartWindow : MonoBehaviour {
	public UILabel titleLabel;
	public UILabel messageLabel;
	
	/// <summary>
	/// The start button's handler. The mission clock runs once the loading label is hidden.
	/// </summary>
	public void StartPressed() {
		gameObject.SetActive(false);
		GameController.SharedController().loadingLabel.gameObject.SetActive(false);
	}
}
