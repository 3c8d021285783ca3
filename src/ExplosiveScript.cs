/*
 * On contact with the player, sets off the shared explosion at this object and reports a hit to
 * the goat.
 */
using UnityEngine;

public class ExplosiveScript : MonoBehaviour {

	void Start () {
	
	}
	
	void OnCollisionEnter(Collision other) {
		if (other.gameObject.CompareTag("Player")) {
			// PlayExplosion also destroys this object one second later.
			GameController.SharedController().PlayExplosion(gameObject);	
			GoatController.SharedController().Hit(gameObject, false);
		}
	}
}
