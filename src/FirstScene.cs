/*
 * Waits a tenth of a second after the scene starts, then loads the main menu scene.
 */
using System.Collections;
using UnityEngine;

public class FirstScene : MonoBehaviour {
	void Start() {
		StartCoroutine(ShowMainMenu());
	}
	
	IEnumerator ShowMainMenu() {
		yield return new WaitForSeconds(0.1f);
		Application.LoadLevel("MainMenuScene");
	}
}
