/*
 * Plays the game's audio through a few shared sources. Awake picks the background track, and Start
 * plays a random opening clip two seconds in. After that clip, a goat sound plays every 25 seconds
 * and the music returns to full volume. Each Play method assigns a clip to one source, mostly
 * hitSource for impacts and effects2Source for events, so a new call on a source cuts off what it
 * was playing.
 */
using UnityEngine;
using System.Collections;

public class SoundManager : MonoBehaviour
{

	/// <summary>
	/// Set to 0.4 at the end of Awake, then back to 0.4 when the opening clip ends, which lowers
	/// the music under that clip.
	/// </summary>
	public AudioSource backgroundSource;
	public AudioSource musicSource;
	public AudioSource effectsSource;
	public AudioSource hitSource;
	public AudioSource countDownSource;
	public AudioSource effects2Source;
	public AudioClip[] goatSounds;
	public AudioClip goatJumpClip;
	public AudioClip metalCollisionClip;
	public AudioClip treeSound;
	public AudioClip cheerSound;
	public AudioClip fallingLeavesClip;
	public AudioClip horseClip;
	public AudioClip[] startingClips;
	public AudioClip missionCompleteSound;
	public AudioClip[] explosionSounds;
	public AudioClip fenceClip;
	public AudioClip waterClip;
	public AudioClip boltClip;
	public AudioClip otherCollisionClip;
	public AudioClip barrelClip;
	public AudioClip benchClip;
	public AudioClip busStopClip;
	public AudioClip carClip;
	public AudioClip metalFenceClip;
	public AudioClip palletClip;
	public AudioClip roadBarrierClip;
	public AudioClip signboardClip;
	public AudioClip tireClip;
	public AudioClip trashClip;
	public AudioClip grillClip;
	public AudioClip pumpkinCarrotClip;
	public AudioClip containerClip;
	public AudioClip packClip;
	public AudioClip lightsOutClip;
	public AudioClip monsterClip;
	public AudioClip mailboxClip;
	public AudioClip powerboxClip;
	public AudioClip[] audienceSounds;
	public AudioClip[] femaleSounds;
	public AudioClip[] animalSounds;
	/// <summary>
	/// Indexed by the stored MusicKey, which alternates 0 and 1, so it needs at least two clips.
	/// </summary>
	public AudioClip[] backgroundMusics;
	public AudioClip[] missionClips;

	/// <summary>
	/// The first Awake wins; later instances still run but are not returned.
	/// </summary>
	private static SoundManager sharedInstance;

	void Awake()
	{
		if (sharedInstance == null)
		{
			sharedInstance = this;
		}

		hitSource.volume = 0.5f;

		if (Controller.SharedController())
		{
			// Mission mode picks a random mission clip and leaves MusicKey untouched.
			if (Controller.SharedController().isMissions)
			{
				int i = Random.Range(0, missionClips.Length);
				backgroundSource.volume = 0.4f;
				backgroundSource.clip = missionClips[i];
				backgroundSource.Play();
			}
			else
			{
				// GetInt returns 0 when the key is absent, so the first run plays
				// backgroundMusics[0] and stores 1, and the next load plays [1] and stores 0.
				int musicKey = PlayerPrefs.GetInt("MusicKey");
				backgroundSource.volume = 0.4f;
				backgroundSource.clip = backgroundMusics[musicKey];
				backgroundSource.Play();

				if (musicKey == 0)
				{
					musicKey = 1;
				}
				else
				{
					musicKey = 0;
				}

				PlayerPrefs.SetInt("MusicKey", musicKey);
				PlayerPrefs.Save();
			}
		}
		else
		{
			// Same alternation, used when no Controller instance exists.
			int musicKey = PlayerPrefs.GetInt("MusicKey");
			backgroundSource.volume = 0.4f;
			backgroundSource.clip = backgroundMusics[musicKey];
			backgroundSource.Play();

			if (musicKey == 0)
			{
				musicKey = 1;
			}
			else
			{
				musicKey = 0;
			}

			PlayerPrefs.SetInt("MusicKey", musicKey);
			PlayerPrefs.Save();
		}

		// Overrides the 0.4 set above.
		backgroundSource.volume = 0.2f;
	}

	// Use this for initialization
	void Start()
	{
		StartCoroutine(PlayStartingClip());
	}

	IEnumerator PlayStartingClip()
	{
		yield return new WaitForSeconds(2.0f);
		// Random.Range with ints excludes the maximum, so any entry can be chosen.
		effectsSource.clip = startingClips[Random.Range(0, startingClips.Length)];
		effectsSource.Play();
		// The first goat sound comes 25 s after this point, which is 27 s after Start.
		InvokeRepeating("PlayRandomSound", 25f, 25f);
		StartCoroutine(IncreaseVolume());
	}

	IEnumerator IncreaseVolume()
	{
		// Waits for the length of the opening clip chosen just before.
		yield return new WaitForSeconds(effectsSource.clip.length);
		backgroundSource.volume = 0.4f;
	}

	public void PlayGoatMove()
	{
	}

	public void PlayWaterSound()
	{
		effects2Source.clip = waterClip;
		effects2Source.Play();
	}

	public void PlayFenceSound()
	{
		hitSource.clip = fenceClip;
		hitSource.Play();
	}

	public void PlayBreathFireSound()
	{
		// Replays whatever clip effects2Source currently holds, the last one assigned by another
		// method or in the inspector.
		effects2Source.Play();
	}

	public void PlayBox1Sound()
	{
		// Replays the clip currently on hitSource.
		hitSource.Play();
	}

	public void PlayStrawSound()
	{
		hitSource.Play();
	}

	public void PlayPackSound()
	{
		hitSource.clip = packClip;
		hitSource.Play();
	}

	public void PlayArrowRainSound()
	{
		effects2Source.Play();
	}

	public void PlayFallingLeavesClip()
	{
		effects2Source.clip = fallingLeavesClip;
		effects2Source.Play();
	}

	public void PlayShroomSound()
	{
		effects2Source.Play();
	}

	public void PlayPumpkinCarrotSound()
	{
		hitSource.clip = pumpkinCarrotClip;
		hitSource.Play();
	}

	public void PlayMetalSound()
	{
		hitSource.clip = metalCollisionClip;
		hitSource.Play();
	}

	public void PlayWoodSound()
	{
		hitSource.clip = otherCollisionClip;
		hitSource.Play();
	}
	public void PlayTreeSound()
	{
		hitSource.clip = treeSound;
		hitSource.Play();
	}

	public void PlayCheerSound()
	{
		hitSource.clip = cheerSound;
		hitSource.Play();
	}

	public void PlayExplosionSound()
	{
		effects2Source.clip = explosionSounds[Random.Range(0, explosionSounds.Length)];
		effects2Source.Play();
	}

	public void PlayAudienceSound()
	{
		hitSource.clip = audienceSounds[Random.Range(0, audienceSounds.Length)];
		hitSource.Play();
	}

	public void PlayCountDownSound()
	{
		countDownSource.Play();
	}

	public void PlayContainerSound()
	{
		hitSource.clip = containerClip;
		hitSource.Play();
	}

	public void StopGoatMove()
	{
	}

	public void PlayBoltClip()
	{
	}

	public void PlayTimeIncrementSound()
	{
	}

	public void PlayGrillSound()
	{
		hitSource.clip = grillClip;
		hitSource.Play();
	}

	void PlayRandomSound()
	{
		// The stored index alternates between 1 and 0, so goatSounds needs at least two entries.
		int soundIndex = PlayerPrefs.GetInt("RandomSoundKey");
		soundIndex++;
		// Example: a stored 0 becomes 1 and plays goatSounds[1]; a stored 1 becomes 2, wraps to 0
		// and plays goatSounds[0]. The value persists across sessions.
		if (soundIndex > 1)
		{
			soundIndex = 0;
		}
		PlayerPrefs.SetInt("RandomSoundKey", soundIndex);
		PlayerPrefs.Save();

		effectsSource.clip = goatSounds[soundIndex];
		effectsSource.Play();
	}

	public void PlayCowSound()
	{
	}

	public void PlayHorseSound()
	{
		hitSource.clip = horseClip;
		hitSource.Play();
	}

	public void PlayNeighSound()
	{
	}

	public void PlayBucketSound()
	{
	}

	public void PlayBrazierSound()
	{
	}

	public void PlayBarrel1Sound()
	{
	}

	public void PlayBarrel2Sound()
	{
	}

	public void PlayTableSound()
	{
	}

	public void PlayCrateSound()
	{
	}

	public void PlayCoinSound()
	{
	}

	public void PlayCartSound()
	{
	}

	public void PlayFlowerSound()
	{
	}

	public void PlayWallSound()
	{
	}

	public void PlayMissionCompleteSound()
	{
		effects2Source.clip = missionCompleteSound;
		effects2Source.Play();
	}

	public void PlayFemaleSound()
	{
		hitSource.clip = femaleSounds[Random.Range(0, femaleSounds.Length)];
		hitSource.Play();
	}

	public void PlayAnimalSound()
	{
		hitSource.clip = animalSounds[Random.Range(0, animalSounds.Length)];
		hitSource.Play();
	}

	public void PlayCarHitClip()
	{
		hitSource.clip = carClip;
		hitSource.Play();
	}

	public void PlaySharkSound()
	{
	}

	public void PlayAnimals20Sound()
	{
	}

	public void PlayAnimals60Sound()
	{
	}

	public void PlayGameOverSound()
	{
	}

	public void PlayHeartSound()
	{
	}

	public void PlayPoopSound()
	{
	}

	public void PlayBoltSound()
	{
		effects2Source.clip = boltClip;
		effects2Source.Play();
	}

	public void PlayBarrelClip()
	{
		hitSource.clip = barrelClip;
		hitSource.Play();
	}

	public void PlayBenchClip()
	{
		hitSource.clip = benchClip;
		hitSource.Play();
	}

	public void PlayBusStopClip()
	{
		hitSource.clip = busStopClip;
		hitSource.Play();
	}

	public void PlayMetalFence()
	{
		hitSource.clip = metalFenceClip;
		hitSource.Play();
	}

	public void PlayPalletClip()
	{
		hitSource.clip = palletClip;
		hitSource.Play();
	}

	public void PlayRoadBarrierClip()
	{
		hitSource.clip = roadBarrierClip;
		hitSource.Play();
	}

	public void PlaySignboardClip()
	{
		hitSource.clip = signboardClip;
		hitSource.Play();
	}

	public void PlayTireClip()
	{
		hitSource.clip = tireClip;
		hitSource.Play();
	}

	public void PlayTrashClip()
	{
		hitSource.clip = trashClip;
		hitSource.Play();
	}

	public void PlayGoatJumpSound()
	{
		effects2Source.clip = goatJumpClip;
		effects2Source.Play();
	}

	public void PlayMonsterSound()
	{
		hitSource.clip = monsterClip;
		hitSource.Play();
	}

	public void PlayMailboxSound()
	{
		hitSource.clip = mailboxClip;
		hitSource.Play();
	}

	public void PlayPowerBoxSound()
	{
		hitSource.clip = powerboxClip;
		hitSource.Play();
	}

	/// <summary>
	/// Returns null until some instance has run Awake.
	/// </summary>
	public static SoundManager SharedController()
	{
		return sharedInstance;
	}
}
