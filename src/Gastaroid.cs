/*
 * Once activated, plays its run animation and drives its rigidbody forward at 10 units per second.
 */
using UnityEngine;

public class Gastaroid : MonoBehaviour {	
	private bool shouldMove;
	
	void Start() {
		shouldMove = false;
	}
	
	void FixedUpdate() {
		if (shouldMove) {
			// Velocity is set again on every physics step, so it holds a steady speed along the
			// current facing.
			rigidbody.velocity = transform.forward * 10;
		}	
	}
	
	public void Activate() {
		// Repeated calls do not restart the animation.
		if (!shouldMove) {
			animation.Play("run");
			shouldMove = true;
		}
	}
}
