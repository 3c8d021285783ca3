/*
 * Runs a prop that starts its hoMove path one second after Start. A player trigger reports the
 * hit, drops the prop under gravity and pushes it from the player's position for two seconds. Five
 * seconds after the hit, Reset puts it back at its starting pose and restarts the path.
 * canCheckForHit blocks further hits from the first contact until Reset reopens it.
 */
using UnityEngine;
using System.Collections;

public class PlaneScript : MonoBehaviour
{
	private bool isBeingHit;
	private bool isExploding;
	private Vector3 explosionPosition;
	private Vector3 startingPosition;
	private float force;

	private bool canCheckForHit = true;

	// Use this for initialization
	void Start()
	{
		startingPosition = transform.position;
		StartCoroutine(StartPlane(1.0f));
	}

	void FixedUpdate()
	{
		if (isExploding)
		{
			if (rigidbody)
			{
				rigidbody.AddExplosionForce(force, explosionPosition, 10f);
			}
		}
	}
		
	void OnTriggerEnter(Collider other)
	{

		if (other.gameObject.CompareTag("Player") && canCheckForHit)
		{
			canCheckForHit = false;
			GoatController.SharedController().Hit(gameObject, false);
			isBeingHit = true;

			if (gameObject.GetComponent<hoMove>())
			{
				gameObject.GetComponent<hoMove>().Stop();
				rigidbody.useGravity = true;
				collider.isTrigger = false;
			}

			AddExplosionForce(other.transform.position);
			StartCoroutine(Reset());
		}
	}

	/// <summary>
	/// If a hit arrives during the delay, the path does not start here; Reset restarts it later.
	/// </summary>
	IEnumerator StartPlane(float delay)
	{
		yield return new WaitForSeconds(delay);
		if (!isBeingHit)
		{
			gameObject.GetComponent<hoMove>().StartMove();
		}
	}

	public void PlaySound()
	{
		if (gameObject.GetComponent<AudioSource>())
		{
			gameObject.GetComponent<AudioSource>().Play();
		}
	}

	/// <summary>
	/// The force is 150, much weaker than the 3000 used for props.
	/// </summary>
	void AddExplosionForce(Vector3 pos)
	{
		force = 150f;
		isExploding = true;
		explosionPosition = pos;
		StartCoroutine(ToggleExplosion());

	}

	IEnumerator Reset()
	{

		yield return new WaitForSeconds(5.0f);
		rigidbody.velocity = Vector3.zero;
		transform.position = startingPosition;
		isBeingHit = false;
		canCheckForHit = true;
		isExploding = false;
		rigidbody.useGravity = false;
		collider.isTrigger = true;
		transform.eulerAngles = new Vector3(0, 0, 0);

		// isBeingHit is cleared above, so the path always restarts here.
		if (!isBeingHit)
		{
			gameObject.GetComponent<hoMove>().StartMove();
		}
	}

	IEnumerator ToggleExplosion()
	{
		yield return new WaitForSeconds(2.0f);
		isExploding = false;
	}

	IEnumerator ToggleHit()
	{
		yield return new WaitForSeconds(1.0f);
		canCheckForHit = true;
	}
}
