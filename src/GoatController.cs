/*
 * Moves and animates the player in response to calls from other scripts, and scores whatever it is
 * told it hit. Walking and running write the transform directly and play a clip; jumps and
 * explosions set only the rigidbody's vertical velocity. Explode starts a coroutine that steps
 * State through exploding and falling back to idle. The hasDied flag, set when dying, stops that
 * return. Hit picks one effect by checking name substrings in a fixed order, adds points through
 * GameController and, during a mission, counts toward the mission target.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// The player: moves, jumps, attacks, breathes fire and explodes, and reports each thing it touches.
/// </summary>
public class GoatController : MonoBehaviour {
	public enum GoatState {
		kGoatStateIdle,
		kGoatStateExploding,
		kGoatStateExplodingDown,
		kGoatStateDying,
		kGoatStateDeath
	}
	
	public GameObject rainEffect;
	public GameObject fireRainEffect;
	public float walkSpeed = 3.0f;
	public float runSpeed = 6.0f;
	public float jumpSpeed = 6.0f;
	public float jump2Speed = 9.0f;
	
	[HideInInspector]
	public bool hasDied;
	[HideInInspector]
	public bool isElevating;
	
	private static GoatController sharedInstance;
	/// <summary>
	/// Counts hits on the mission object. It is compared for equality, so the mission ends once, on
	/// the hit that reaches the count.
	/// </summary>
	private int missionCount;
	
	public GoatState State { get; private set; }
	
	void Awake () {
		if (sharedInstance == null) {
			sharedInstance = this;
		}
	}
	
	public static GoatController SharedController() {
		return sharedInstance;
	}
	
	/// <summary>
	/// The stick's x moves along x and its y along z.
	/// </summary>
	public void Walk(Vector2 stick) {
		Move(stick, walkSpeed, "walk");
	}
	
	public void Run(Vector2 stick) {
		Move(stick, runSpeed, "run");
	}
	
	private void Move(Vector2 stick, float speed, string clip) {
		// Example: stick (1, 0) walking for one 0.02 s frame moves 3 × 0.02 = 0.06 along x. The
		// stick is not normalised, so a longer stick moves faster.
		transform.position += new Vector3(stick.x, 0, stick.y) * speed * Time.deltaTime;
		animation.Play(clip);
	}
	
	public void BecomeIdle() {
		animation.Play("idle");
	}
	
	public void Jump() {
		Leap(jumpSpeed);
	}
	
	public void Jump2() {
		Leap(jump2Speed);
	}
	
	private void Leap(float speed) {
		// Keeps the horizontal velocity and replaces only the vertical part.
		rigidbody.velocity = new Vector3(rigidbody.velocity.x, speed, rigidbody.velocity.z);
		SoundManager.SharedController().PlayGoatJumpSound();
	}
	
	public void Attack() {
		animation.Play("attack");
	}
	
	public void BreathFire() {
		fireRainEffect.SetActive(true);
		RenderSettings.skybox = GameController.SharedController().nightSkybox;
		SoundManager.SharedController().PlayBreathFireSound();
		GameController.SharedController().StartCoroutine("HideFireRainEffect");
	}
	
	/// <summary>
	/// Thrown up; falling after one second, and idle again a second later unless dead.
	/// </summary>
	public void Explode() {
		State = GoatState.kGoatStateExploding;
		rigidbody.velocity = Vector3.up * jump2Speed;
		SoundManager.SharedController().PlayExplosionSound();
		// Stopping first makes a second explosion restart the two-second sequence instead of
		// running two at once.
		StopCoroutine("FallDown");
		StartCoroutine("FallDown");
	}
	
	private IEnumerator FallDown() {
		yield return new WaitForSeconds(1.0f);
		State = GoatState.kGoatStateExplodingDown;
		yield return new WaitForSeconds(1.0f);
		// A goat that died meanwhile keeps the death state.
		if (!hasDied) {
			State = GoatState.kGoatStateIdle;
			BecomeIdle();
		}
	}
	
	public void CreateRagdoll() {
		hasDied = true;
		State = GoatState.kGoatStateDeath;
	}
	
	/// <summary>
	/// Scores a touched thing: 10 points, a person 15 and a kill, a creature none but 10 seconds.
	/// In a mission, hits on the mission's object count toward its end.
	/// </summary>
	public void Hit(GameObject obj, bool silent) {
		GameController game = GameController.SharedController();
		// A silent hit uses a null SoundManager, so every sound below is skipped.
		SoundManager sound = silent ? null : SoundManager.SharedController();
		string objName = obj.name;
		int points = 10;
		// Matched as a substring anywhere in the name, for example "Male2".
		bool person = objName.Contains("Male") || objName.Contains("Female");
		
		if (person) {
			points = 15;
			game.IncreaseKillings();
			if (sound) {
				sound.PlayFemaleSound();
			}
		}
		else if (objName.Contains("Hydrant")) {
			if (sound) {
				sound.PlayWaterSound();
			}
			game.IncreaseHydrants();
		}
		else if (objName.Contains("Plane")) {
			game.IncreasePlanes();
		}
		else if (objName.Contains("PowerBox")) {
			if (sound) {
				sound.PlayPowerBoxSound();
			}
			game.SwitchLights();
		}
		else if (objName.Contains("Clock")) {
			game.IncreaseTime();
		}
		else if (objName.Contains("Gas_Banner")) {
			game.gastroid.Activate();
		}
		else if (objName.Contains("Rocket")) {
			game.SendMessage("LaunchRocket");
		}
		else if (obj.GetComponent<DinosourScript>() || obj.GetComponent<SpiderScript>()) {
			points = 0;
			if (sound) {
				sound.PlayMonsterSound();
			}
			game.DecreaseTime();
		}
		else if (sound) {
			PlayHitSound(sound, objName);
		}
		
		// Runs for every kind of object, passing 0 points for creatures.
		game.UpdateScore(points, objName);
		
		Controller controller = Controller.SharedController();
		if (controller && controller.isMissions && !hasDied) {
			string target = controller.GetMissionObject();
			// A People target matches persons; any other target matches by substring, so target
			// Barrel counts Barrel6.
			if (target.Equals("People") ? person : objName.Contains(target)) {
				missionCount++;
				// Example: mission 2 ends on the 10th hit, since GetMissionCount returns 5 × 2.
				if (missionCount == controller.GetMissionCount()) {
					game.EndMissions(true);
				}
			}
		}
	}
	
	private void PlayHitSound(SoundManager sound, string objName) {
		if (objName.Contains("Barrel")) {
			sound.PlayBarrelClip();
		}
		else if (objName.Contains("Grill")) {
			sound.PlayGrillSound();
		}
		else if (objName.Contains("tree") || objName.Contains("Tree")) {
			sound.PlayTreeSound();
		}
		else if (objName.Contains("fence") || objName.Contains("Fence")) {
			sound.PlayFenceSound();
		}
		else if (objName.Contains("Horse")) {
			sound.PlayHorseSound();
		}
		else if (objName.Contains("Shrooms")) {
			sound.PlayShroomSound();
		}
		else {
			sound.PlayWoodSound();
		}
	}
}
