/*
 * Walks a dinosaur sideways at a fixed speed until it collides with the player. A collision
 * freezes it, plays an attack animation and reports the hit to GoatController. A three-second
 * coroutine then sends it walking again.
 */
using UnityEngine;
using System.Collections;

public class DinosourScript : MonoBehaviour {
	public enum DinosourType {
		kDinosour1,
		kDinosour2
	}
	public DinosourType type;
	private bool isHit;
	
	void Start () {
		isHit = false;
	}
	
	void Update () {
		if (!isHit) {
			// The left or right is in the dinosaur's local frame, but Translate uses Space.World,
			// so the world-space direction is used as is. Speed is 4 units per second whatever the
			// frame rate.
			Vector3 dir = transform.TransformDirection(Vector3.left);
			if (type == DinosourType.kDinosour2) {
				dir = transform.TransformDirection(Vector3.right);	
			}
			transform.Translate(dir * Time.deltaTime * 4, Space.World);
		}
	}
	
	void OnCollisionEnter (Collision other) {
		if (other.gameObject.CompareTag("Player")) {
			isHit = true;
			animation.Stop();
			if (type == DinosourType.kDinosour2) {
				animation.Play("attack");
			}
			else {
				animation.Play("bite");	
			}
			
			// Each player collision restarts the three seconds.
			StopCoroutine("ToggleHit");
			// The string overload is used so that StopCoroutine("ToggleHit") just above can cancel
			// a pending timer.
			StartCoroutine("ToggleHit");
			GoatController.SharedController().Hit(gameObject, false);
		}
	}
	
	private IEnumerator ToggleHit() {
		yield return new WaitForSeconds(3.0f);
		isHit = false;
		animation.Play("walk");
	}
}
