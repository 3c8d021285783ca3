/*
 * Moves a pallet the player stands on. A moving pallet rises 0.1 per frame after Elevate while
 * moveUp stays set, and sinks back to height 0 once the player steps off. A fixed pallet calls
 * Activate and Deactivate on heli as the player lands and leaves.
 */
using UnityEngine;

public class PalletScript : MonoBehaviour
{
	public bool movingPallet;
	public Huey heli;

	private bool shouldMove;
	private bool moveUp;
	private float standTime;

	// Use this for initialization
	void Start()
	{
		standTime = 0f;
		shouldMove = false;
		moveUp = false;
	}
	
	// Update is called once per frame
	void Update()
	{

		if (!movingPallet)
		{
			return;
		}

		if (shouldMove)
		{
			if (moveUp)
			{
				transform.position = new Vector3(transform.position.x, transform.position.y + 0.1f, transform.position.z);
			}
		}
		else
		{
			// Sinks 0.6 per frame and clamps at 0; for example, from y 1.0 it goes to 0.4, then
			// -0.2, which is clamped to 0.
			if (transform.position.y > 0)
			{
				transform.position = new Vector3(transform.position.x, transform.position.y - 0.6f, transform.position.z);

				if (transform.position.y < 0)
				{
					transform.position = new Vector3(transform.position.x, 0, transform.position.z);
				}
			}
		}
	}

	void OnCollisionEnter(Collision other)
	{
		if (other.gameObject.tag == "Player")
		{
			if (movingPallet)
			{
			}
			else
			{
				heli.Activate();
			}
		}
	}

	void OnCollisionExit(Collision other)
	{
		if (other.gameObject.tag == "Player")
		{
			if (movingPallet)
			{
				shouldMove = false;
				moveUp = false;
				standTime = 0f;
			}
			else
			{
				heli.Deactivate();
			}
		}
	}

	public void Elevate()
	{
		// Calls made while already moving are ignored. After StopElevate, shouldMove stays true,
		// so the pallet holds its height instead of sinking.
		if (!shouldMove)
		{
			shouldMove = true;
			moveUp = true;
		}
	}



	public void StopElevate()
	{
		moveUp = false;
	}
}
