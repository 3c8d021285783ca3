using UnityEngine;

/// <summary>
/// The heli on a static pallet: its rotor runs while the player stands there.
/// </summary>
public class Huey : MonoBehaviour {
	public void Activate() {
		animation.Play();
		audio.Play();
	}
	
	public void Deactivate() {
		animation.Stop();
		audio.Stop();
	}
}
