/*
 * Handles how a scene prop reacts to the player and to blasts. Start sets up the rigidbody, and
 * both collision and trigger contacts go through Hit. Hit reports the prop to GoatController,
 * strips hoMove, runs a name-based effect, then either destroys the prop or reopens the hit gate.
 * FixedUpdate pushes the body while isExploding or bringDown is set, and coroutines clear or set
 * these flags after fixed delays.
 */
using UnityEngine;
using System.Collections;

public class ObjectScript : MonoBehaviour
{
	/// <summary>
	/// Marks a falling prop: FixedUpdate then uses the fixed falling forces, and animated props
	/// ignore player hits until hitWater is set.
	/// </summary>
	public bool fallingObject;
	/// <summary>
	/// Set only when a falling prop touches a TerrainTag object on layer 9, and never cleared in
	/// this class.
	/// </summary>
	private bool hitWater;
	private Renderer renderer;
	private bool isExploding;
	private bool bringDown;
	private Vector3 explosionPosition;
	private float force;

	/// <summary>
	/// Gate against repeated hit reports; Hit closes it, and ToggleHit reopens it one second later.
	/// </summary>
	private bool canCheckForHit = true;

	// Use this for initialization
	void Start()
	{

		if (animation && transform.FindChild("Audience"))
		{
			renderer = transform.FindChild("Audience").renderer;
		}

		// Props moved by hoMove start without gravity; Hit turns gravity back on when it removes
		// hoMove.
		if (gameObject.GetComponent<hoMove>())
		{
			rigidbody.useGravity = false;
		}

		// Contains is case-sensitive, so each capitalization is listed. The freeze holds until a
		// player hit or an explosion sets constraints back to None.
		if (transform.name.Contains("tree") || transform.name.Contains("Tree") || transform.name.Contains("fence") || transform.name.Contains("wall") || transform.name.Contains("Fence") || transform.name.Contains("Fance") || transform.name.Contains("Gas_Banner") || transform.name.Contains("Male") || transform.name.Contains("Female"))
		{
			if (rigidbody)
			{
				rigidbody.constraints = RigidbodyConstraints.FreezeAll;
			}
		}

	}

	void FixedUpdate()
	{
		if (isExploding && !fallingObject)
		{
			if (rigidbody)
			{
				rigidbody.AddExplosionForce(force, explosionPosition, 10f);
			}
		}
		else if (fallingObject)
		{
			// Falling props get a fixed 5000 force within radius 5 while the flag from
			// SetupForFall is on, otherwise a steady downward pull once bringDown is set.
			if (isExploding)
			{
				rigidbody.AddExplosionForce(5000f, explosionPosition, 5f);
			}
			else if (bringDown)
			{
				rigidbody.AddForce(Vector3.down * 1000f);
			}
		}
	}

	void OnCollisionEnter(Collision other)
	{
		Hit(other.gameObject);
	}

	void OnTriggerEnter(Collider other)
	{
		Hit(other.gameObject);
	}

	void Hit(GameObject obj)
	{
		if (obj.CompareTag("Player") && canCheckForHit)
		{
			if (rigidbody && rigidbody.constraints == RigidbodyConstraints.FreezeAll)
			{
				rigidbody.constraints = RigidbodyConstraints.None;
			}

			// An animated falling prop counts only after it has reached water; before that, a hit
			// just closes the gate for one second and returns.
			if (fallingObject && rigidbody)
			{
				if (animation)
				{
					canCheckForHit = false;
					StartCoroutine(ToggleHit());
					if (!hitWater)
					{
						return;
					}
				}
				else if (gameObject.GetComponent<Animator>())
				{
					canCheckForHit = false;
					StartCoroutine(ToggleHit());
					if (!hitWater)
					{
						return;
					}
				}
			}


			canCheckForHit = false;

			GoatController.SharedController().Hit(gameObject, false);

			if (gameObject.GetComponent<hoMove>())
			{
				gameObject.GetComponent<hoMove>().Stop();
				rigidbody.useGravity = true;
				collider.isTrigger = false;
				Destroy(gameObject.GetComponent<hoMove>());
			}


			// Appending 1 changes the name, so the sound and child effect run once per prop;
			// HideWater removes the child 3.5 seconds later.
			if (transform.name == "Hydrant" || transform.name.Equals("Grill"))
			{
				transform.name = transform.name + "1";
				if (gameObject.audio)
				{
					gameObject.audio.Play();
				}
				if (transform.GetChild(0))
				{
					transform.GetChild(0).gameObject.SetActive(true);
					StartCoroutine(HideWater(transform.GetChild(0).gameObject));
				}
			}
			else if (transform.name.Contains("Plane"))
			{
				GameObject expl = Instantiate(Resources.Load("explosion05")) as GameObject;
				expl.transform.position = transform.position;
				Destroy(gameObject, 1.0f);
			}
			else if (transform.name == "Barrel6")
			{
				transform.name = "Barrel7";
				if (transform.GetChild(0))
				{
					transform.GetChild(0).gameObject.SetActive(true);
				}
			}

			// If an animated prop is neither playing nor falling, no branch here reopens the gate.
			if (animation)
			{
				if (animation.isPlaying ||
				    fallingObject)
				{
					Destroy(gameObject);
				}
			}
			else if (transform.name.Contains("Shrooms"))
			{
				Destroy(gameObject);
			}
			else if (gameObject.GetComponent<Animator>())
			{
				Animator anim = gameObject.GetComponent<Animator>();

				if (anim.runtimeAnimatorController != null || fallingObject)
				{
					Destroy(gameObject);
				}
			}
			else
			{
				StartCoroutine(ToggleHit());
			}
		}
		else if (obj.CompareTag("TerrainTag") && obj.layer == 9)
		{
			if (fallingObject)
			{
				hitWater = true;
			}
		}
	}


	IEnumerator HideWater(GameObject obj)
	{
		yield return new WaitForSeconds(3.5f);
		Destroy(obj);
	}

	void AddRigidbody(Collision other)
	{
		if (!gameObject.GetComponent<Rigidbody>())
		{
			Rigidbody body = gameObject.AddComponent<Rigidbody>();
			body.useGravity = true;
		}
	}

	/// <summary>
	/// Destroy waits for the end of the frame, so the rest still runs and starts a two-second blast
	/// of force 3000 within radius 10 from pos.
	/// </summary>
	void AddExplosionForce(Vector3 pos)
	{
		if (animation)
		{
			if (animation.isPlaying)
			{
				Destroy(gameObject);
				animation.Stop();
			}
		}
		else if (gameObject.GetComponent<Animator>() && gameObject.GetComponent<Animator>().runtimeAnimatorController != null)
		{
			collider.isTrigger = true;
			Destroy(gameObject);
		}

		if (gameObject.GetComponent<hoMove>())
		{
			Destroy(gameObject.GetComponent<hoMove>());
		}

		if (rigidbody && rigidbody.constraints == RigidbodyConstraints.FreezeAll)
		{
			rigidbody.constraints = RigidbodyConstraints.None;
		}

		this.force = 3000f;
		isExploding = true;
		explosionPosition = pos;
		StartCoroutine(ToggleExplosion());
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

	/// <summary>
	/// Only falling props get a rigidbody of mass 40 with drag 1, a box collider thinned to depth
	/// 0.2, and the falling blast from pos.
	/// </summary>
	public void SetupForFall(Vector3 pos)
	{
		if (fallingObject)
		{
			explosionPosition = pos;
			gameObject.AddComponent<Rigidbody>();
			rigidbody.mass = 40;
			rigidbody.angularDrag = 1f;
			rigidbody.drag = 1f;
			BoxCollider box = collider as BoxCollider;
			box.size = new Vector3(box.size.x, box.size.y, 0.2f);
			isExploding = true;
		}
	}

	IEnumerator ToggleBringDown()
	{
		yield return new WaitForSeconds(1.0f);
		bringDown = true;
	}
}
