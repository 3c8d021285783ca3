/*
 * Destroys the game object it is attached to seven seconds after it starts.
 */
using UnityEngine;
using System.Collections;

public class DestroyEffect : MonoBehaviour {
	void Start () {
		StartCoroutine(DestroyObject());
	}
	
	private IEnumerator DestroyObject() {
		yield return new WaitForSeconds(7.0f);
		Destroy(gameObject);
	}
}
