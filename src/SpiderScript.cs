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
			// transform.forward is a world direction, so it is translated in world space.
			transform.Translate(-transform.forward * Time.deltaTime * 4f, Space.World);
		}
	}

	void OnCollisionEnter(Collision other)
	{

		if (other.gameObject.tag == "Player")
		{
			isHit = true;

			animation.Stop();
			animation.Play("attack");
			StopCoroutine("ToggleHit");
			StartCoroutine("ToggleHit");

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
