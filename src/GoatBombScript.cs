using UnityEngine;

/// <summary>
/// A placed bomb: StartCount is invoked every second and the bomb goes off at the end of the count.
/// </summary>
public class GoatBombScript : MonoBehaviour {
	private int count;
	
	public void Set() {
		count = 3;
	}
	
	void StartCount() {
		SoundManager.SharedController().PlayCountDownSound();
		count--;
		if (count == 0) {
			CancelInvoke("StartCount");
			foreach (Collider hit in Physics.OverlapSphere(transform.position, 10.0f)) {
				hit.gameObject.SendMessage("AddExplosionForce", transform.position, SendMessageOptions.DontRequireReceiver);
			}
			GameController.SharedController().PlayExplosion(gameObject);
			GameController.SharedController().TogglePlaceBomb();
		}
	}
}
