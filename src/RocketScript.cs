/*
 * Launches an object straight up. The first Activate call makes the body dynamic, shows the
 * particle and plays audio. FixedUpdate then pushes it up by 1400 each step, and Update destroys
 * it above height 100.
 */
using UnityEngine;

public class RocketScript : MonoBehaviour
{
	public GameObject particle;
	private bool isActivated;


	// Use this for initialization
	void Start()
	{
		isActivated = false;
	}

	void FixedUpdate()
	{
		if (isActivated)
		{
			rigidbody.AddForce(Vector3.up * 1400f);
		}
	}

	void Update()
	{
		if (isActivated)
		{
			if (transform.position.y > 100f)
			{
				Destroy(gameObject);
			}
		}
	}

	public void Activate()
	{
		if (!isActivated)
		{
			isActivated = true;
			particle.SetActive(true);
			rigidbody.isKinematic = false;
			// Only the Y position is left free.
			rigidbody.constraints = RigidbodyConstraints.FreezePositionX |
				RigidbodyConstraints.FreezePositionZ |
				RigidbodyConstraints.FreezeRotationX |
				RigidbodyConstraints.FreezeRotationY |
				RigidbodyConstraints.FreezeRotationZ;

			if (gameObject.GetComponent<AudioSource>())
			{
				gameObject.GetComponent<AudioSource>().Play();
			}
		}
	}
}
