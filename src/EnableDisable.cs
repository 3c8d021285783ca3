/*
 * Switches off all child renderers and the collider when the object leaves view, and switches them
 * back on when it returns. An exit is confirmed only if the renderer is still not visible half a
 * second later.
 */
using UnityEngine;
using System.Collections;

public class EnableDisable : MonoBehaviour {
	private bool isVisible = true;
	
	void Start () {
	
	}
	
	void OnBecameVisible() {
		ChangeVisibility(true);
	}
	
	void OnBecameInvisible() { 
		StartCoroutine(ConfirmChangeVisibility());
	}
	
	IEnumerator ConfirmChangeVisibility() {
		yield return new WaitForSeconds(0.5f);
		if (!renderer.isVisible) {
			ChangeVisibility(false);
		}
	}
	
	void ChangeVisibility(bool visible) {
		// The flag skips the child loop when the state is unchanged.
		if (isVisible != visible) {
			isVisible = visible;
			
			Renderer[] renderers = gameObject.GetComponentsInChildren<Renderer>();
			foreach (Renderer r in renderers) {
				r.enabled = visible;	
			}
			collider.enabled = visible;
		}
		// The object's own renderer is turned back on after the loop, so Unity can still report
		// when it becomes visible again.
		renderer.enabled = true;
	}
}
