using UnityEngine;
using System.Collections;

/// <summary>
/// Walks continually until the player touches it, then attacks for 3 seconds and walks on.
/// </summary>
public class SpiderScript : MonoBehaviour
{
	private bool isHit;

	// Use this for initialization
	void Start()
	{
		isHit = false;
	}

	void Update()
	{
		if (!isHit)
		{
			// Translate uses local space by default while transform.forward is a world direction,
			// so the path follows their mix.
			transform.Translate(-transform.forward * Time.deltaTime * 4f);
		}
	}

	void OnCollisionEnter(Collision other)
	{

		if (other.gameObject.tag == "Player")
		{
			isHit = true;

			animation.Stop();
			animation.Play("attack");
			StartCoroutine(ToggleHit());

			// Each touch is reported, since no flag blocks repeat hits during the attack.
			GoatController.SharedController().Hit(gameObject, false);
		}
	}

	IEnumerator ToggleHit()
	{
		yield return new WaitForSeconds(3.0f);
		isHit = false;
		animation.Play("walk");
	}
}
