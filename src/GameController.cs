/*
 * Runs one round of play. A single shared instance counts down the round clock and keeps the
 * score, kill, bomb and hydrant tallies. It also turns keyboard, joystick and button input into
 * calls on GoatController. Start reads the mode and purchases from the Controller, when one
 * exists, to set the clock and the bomb allowance. Update then moves the clock each frame until it
 * passes zero. At that point the game-over box or a failed-mission window appears and results go
 * to Controller and the leaderboards. Other scripts feed it through UpdateScore, the Increase
 * methods, PlayExplosion and EndMissions, and coroutines hide labels and effects after fixed
 * delays.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameController : MonoBehaviour {
	/// <summary>
	/// True while a joystick touch or move is under way; cleared when the move ends or the touch is
	/// lifted.
	/// </summary>
	[HideInInspector]
	public bool isUsingControls;
	/// <summary>
	/// The first instance to wake, which SharedController returns.
	/// </summary>
	private static GameController sharedInstance;
	
	/// <summary>
	/// Lights that fade down to an intensity of 0.25 once SwitchLights has run.
	/// </summary>
	public Light[] mainLight;
	/// <summary>
	/// Parent whose children, named Energy1, Energy2 and so on, UpdateEnergy shows or hides as
	/// energy bars.
	/// </summary>
	public GameObject energyGroup;
	public UILabel scoreLabel;
	public UILabel timeLabel;
	public UILabel msgLabel;
	public UILabel bonusLabel;
	public UILabel cheerLabel;
	public UILabel loadingLabel;
	public UILabel countingLabel;
	public UILabel killsLabel;
	public UILabel bombsLabel;
	public GameObject explosionEffect;
	public GameObject goatBomb;
	public GameObject trainGroup;
	public GameObject coinsSprite;
	public GameObject pausePanel;
	public Gastaroid gastroid;
	public MissionStartWindow missionStartWindow;
	public MissionEnd missionEndWindow;
	public GameObject gameOverBox;
	public RocketScript rocket;
	public AudioClip successTone;
	public AudioClip failTone;
	public AudioClip lastMinClip;
	public Material nightSkybox;
	
	/// <summary>
	/// Captured from RenderSettings in Start so HideFireRainEffect can put it back.
	/// </summary>
	[HideInInspector]
	public Material daySkybox;
	
	/// <summary>
	/// Seconds left in the round: 180 by default, 240 with the pro version or unlimited dynamite,
	/// or the mission's own time in mission mode.
	/// </summary>
	private float time;
	private int score;
	/// <summary>
	/// Bombs still left this round rather than a fixed cap: PlaceBomb counts it down and the label
	/// shows it.
	/// </summary>
	private int maxBombCount;
	private int rocketCount;
	private int totalKillings;
	private int totalHydrants;
	private int totalPlanes;
	/// <summary>
	/// Cleared when a bomb is placed and set again only by TogglePlaceBomb, so one bomb is out at a
	/// time.
	/// </summary>
	private bool canPlaceBomb;
	private bool isRocketLaunched;
	private bool switchLight;
	private bool isLastMinSoundPlayed;
	
	/// <summary>
	/// Once true, UpdateTime stops the clock, so a finished mission cannot then time out as failed.
	/// </summary>
	[HideInInspector]
	public bool areMissionCompleted;
	
	[HideInInspector]
	public bool createNewTrain;
	
	/// <summary>
	/// Unity treats a destroyed instance as equal to null, so a controller in a newly loaded scene
	/// takes over from a destroyed one. A second live instance does not.
	/// </summary>
	void Awake () {
		if (sharedInstance == null) {
			sharedInstance = this;	
		}
	}
	
	void Start() {
		// Saved before anything can swap in the night skybox.
		daySkybox = RenderSettings.skybox;
		
		missionEndWindow.gameObject.SetActive(false);
		missionStartWindow.gameObject.SetActive(false);
		pausePanel.SetActive(false);
		isRocketLaunched = false;
		createNewTrain = false;
		isUsingControls = false;
		canPlaceBomb = true;
		time = 180.0f;
		maxBombCount = 4;
		rocketCount = 10;
		isLastMinSoundPlayed = false;
		switchLight = false;
		areMissionCompleted = false;
		// Everything in this block depends on the Controller, so without it the round uses the
		// defaults above and shows no mission window.
		if (Controller.SharedController()) {
			UpdateEnergy();
			Controller.SharedController().source.enabled = false;
			Controller.SharedController().listener.enabled = false;
		
			int energy = Controller.SharedController().GetEnergyCount();
			// Energy is also read here, and the mission name is chosen below from missionNumber
			// and envNumber. Environments 1 and 3 share one naming table and the others another.
			float factor = energy / 8.0f;
			
			int mNumber = Controller.SharedController().missionNumber;
			string mName = string.Empty;
			
			if (Controller.SharedController().envNumber == 1 ||
				Controller.SharedController().envNumber == 3) {
				switch (mNumber) {
				case 1:
					mName = "Shrooms";
					break;
				case 2:
					mName = "Barrel";
					break;
				case 3:
					mName = "Horses";
					break;
				case 4:
					mName = "People";
					break;
				case 5:
					mName = "Knights";
					break;
				case 6:
					mName = "Boxes";
					break;
				default:
					break;
				}
			}
			else {
				switch (mNumber) {
				case 1:
					mName = "Crates";
					break;
				case 2:
					mName = "Lamps";
					break;
				case 3:
					mName = "Horses";
					break;
				case 4:
					mName = "People";
					break;
				case 5:
					mName = "Knights";
					break;
				case 6:
					mName = "Boxes";
					break;
				default:
					break;
				}
			}
			
			// Runs before the mission branch, so in mission mode the 240 seconds is replaced by
			// the mission time while the eight bombs remain.
			if (Controller.SharedController().IsUnlimitedDynamitePurchased() || Controller.SharedController().isProVersion) {
				time = 240.0f;
				maxBombCount = 8;
			}
			
			// Only free play sets loading text. The removal step further down acts only on a
			// non-empty label, so in mission mode it leaves the label as it is.
			if (!Controller.SharedController().isMissions) {
				loadingLabel.text = "Loading...";
			}
			else {
				time = Controller.SharedController().GetMissionTime();
				loadingLabel.text = string.Empty;
				missionStartWindow.titleLabel.text = "Mission: " + Controller.SharedController().missionNumber;
				missionStartWindow.messageLabel.text = Controller.SharedController().GetMissionInfo();
				missionStartWindow.gameObject.SetActive(true);
			}
		}
		
		if (explosionEffect) {
			explosionEffect.SetActive(false);	
		}
		
		// Formats the clock as mm:ss. For example, 240 gives 04:00, and a mission time of 95.7
		// truncates to 95, which gives 01:35.
		int minute = ((int)time)/60;
		int second = ((int)time)%60;
		
		string mins = minute.ToString("00");
		string secs = second.ToString("00");
		
		timeLabel.text = string.Empty + mins + ":" + secs;
		
		score = 0;
		msgLabel.gameObject.SetActive(false);
		bonusLabel.gameObject.SetActive(false);
		cheerLabel.gameObject.SetActive(false);
		// On phones the label stays up for seven seconds. Elsewhere it is hidden at once, which
		// lets Update start the clock straight away.
		if (loadingLabel.gameObject.activeSelf && !loadingLabel.text.Equals(string.Empty)) {
			if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) {
				StartCoroutine(RemoveLoadingLabel());
			}
			else {
				loadingLabel.gameObject.SetActive(false);
			}
		}
		
		
		countingLabel.text = string.Empty;
		
		if (AdManager.SharedController()) {
		}
		
		totalKillings = 0;
		bombsLabel.text = maxBombCount.ToString();
		killsLabel.text = totalKillings.ToString();
	}
	
	/// <summary>
	/// Shows a full eight bars when no Controller exists. Bars 1 to energy are shown and the rest
	/// hidden, all red when energy is 3 or less. For example, energy 5 with eight children shows
	/// five green bars, and energy 2 shows two red ones.
	/// </summary>
	public void UpdateEnergy() {
		int energy = 8;
			
		if (Controller.SharedController()) {
			energy = Controller.SharedController().GetEnergyCount();	
		}
		
		bool lowEnergy = false;
		if (energy <= 3) {
			lowEnergy = true;	
		}
		
		for (int i = 0; i < energyGroup.transform.childCount; i++) {
			// Looks up each child by name, so every index from 1 to childCount needs a child
			// called EnergyN.
			GameObject obj = energyGroup.transform.FindChild("Energy" + (i+1)).gameObject;
			if (i+1 <= energy) {
				if (lowEnergy) {
					obj.GetComponent<UISprite>().spriteName = "RedBar";
				}
				else {
					obj.GetComponent<UISprite>().spriteName = "GreenBar";
				}
				obj.SetActive(true);
			}
			else {
				obj.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// The arrow keys mirror the on-screen buttons but are ignored while the goat is exploding,
	/// dying or dead. B places a bomb with no state check.
	/// </summary>
	void Update() {
		// Keyboard input
		if (Input.GetKeyDown(KeyCode.UpArrow) &&
			GoatController.SharedController().State != GoatController.GoatState.kGoatStateExploding &&
			GoatController.SharedController().State != GoatController.GoatState.kGoatStateExplodingDown &&
			GoatController.SharedController().State != GoatController.GoatState.kGoatStateDeath &&
			GoatController.SharedController().State != GoatController.GoatState.kGoatStateDying &&
			!GoatController.SharedController().hasDied) {
			GoatController.SharedController().Jump();
		}
		if (Input.GetKeyDown(KeyCode.DownArrow) &&
			GoatController.SharedController().State != GoatController.GoatState.kGoatStateExploding &&
			GoatController.SharedController().State != GoatController.GoatState.kGoatStateExplodingDown &&
			GoatController.SharedController().State != GoatController.GoatState.kGoatStateDeath &&
			GoatController.SharedController().State != GoatController.GoatState.kGoatStateDying &&
			!GoatController.SharedController().hasDied) {
			GoatController.SharedController().Jump2();
		}
		if (Input.GetKeyDown(KeyCode.RightArrow) &&
			GoatController.SharedController().State != GoatController.GoatState.kGoatStateExploding &&
			GoatController.SharedController().State != GoatController.GoatState.kGoatStateExplodingDown &&
			GoatController.SharedController().State != GoatController.GoatState.kGoatStateDeath &&
			GoatController.SharedController().State != GoatController.GoatState.kGoatStateDying &&
			!GoatController.SharedController().hasDied) {
			GoatController.SharedController().Attack();
		}
		if (Input.GetKeyDown(KeyCode.B)) {
			PlaceBomb();
		}
		
		// The round clock does not run while the loading label is active.
		if (!loadingLabel.gameObject.activeSelf) {
			UpdateTime();
		}
		
		// Ambient light eases toward a dark grey, and each main light loses 0.25 intensity per
		// second down to a floor of 0.25. A light at 1.0 reaches the floor after three seconds.
		if (switchLight) {
			RenderSettings.ambientLight = Color.Lerp(RenderSettings.ambientLight, new Color(0.09803922f, 0.09803922f, 0.09803922f), Time.deltaTime * 0.5f);
			
			for (int i = 0; i < mainLight.Length; i++) {
				mainLight[i].intensity -= Time.deltaTime * 0.25f;
				if (mainLight[i].intensity < 0.25f) {
					mainLight[i].intensity = 0.25f;	
				}
			}	
		}
	}
	
	public static GameController SharedController() {
		return sharedInstance;	
	}
	
	/// <summary>
	/// Ignored once the clock has run out or for non-positive values. Names containing "coin" are
	/// shown without the points.
	/// </summary>
	public void UpdateScore(int val, string name) {
		if (time > 0 && val > 0) {
			if (name.Contains("coin")) {
				bonusLabel.text = name;
			}
			else {
				bonusLabel.text = name + " +" + val;
			}
			score += val;
			
			// The achievements fire whenever the new total lands in a 100-point window. A total
			// that jumps past the window, for example from 1990 to 2110, triggers nothing.
			if (score >= 3000 && score <= 3100) {
				KTGameCenter.SharedCenter().SubmitAchievement(100, "grp.com.alien.simulator.3000points", true);
				PlayGameServices.unlockAchievement("CgkIxI_gwNoLEAIQCw", true);	
			}
			else if (score >= 2000 && score <= 2100) {
				KTGameCenter.SharedCenter().SubmitAchievement(100, "grp.com.alien.simulator.2000points", true);
				PlayGameServices.unlockAchievement("CgkIxI_gwNoLEAIQCg", true);	
			}
			
			scoreLabel.text = string.Empty + score;
			
			// An empty name adds to the score without showing the bonus label.
			if (!name.Equals(string.Empty)) {
				bonusLabel.gameObject.SetActive(true);
			}
			
			StartCoroutine(HideBonus());
		}
	}
	
	/// <summary>
	/// Adds 15 seconds. The label is switched off and on so it is re-enabled even if it is already
	/// showing.
	/// </summary>
	public void IncreaseTime() {
		time += 15.0f;
		msgLabel.text = "Time Extended";
		msgLabel.gameObject.SetActive(false);
		msgLabel.gameObject.SetActive(true);
		// Despite its name, this coroutine hides msgLabel after one second.
		StartCoroutine(HideLoadingLabel());
		
		SoundManager.SharedController().PlayTimeIncrementSound();
	}
	
	public void DecreaseTime() {
		// Takes off 10 seconds, floored at zero. With 6 seconds left the clock becomes 0, and the
		// next UpdateTime takes it below zero, which ends the round.
		time -= 10.0f;
		if (time < 0) {
			time = 0;	
		}
		msgLabel.text = "Time Reduced";
		msgLabel.gameObject.SetActive(false);
		msgLabel.gameObject.SetActive(true);
		StartCoroutine(HideLoadingLabel());
		
		SoundManager.SharedController().PlayTimeIncrementSound();
	}
	
	public void IncreaseKillings() {
		totalKillings++;
		killsLabel.text = totalKillings.ToString();
	}
	
	public void IncreaseHydrants() {
		totalHydrants++;
		// Rain starts only on exactly the twentieth hydrant and stops 20 seconds later. Because
		// the count only grows, this happens once per round.
		if (totalHydrants == 20) {
			GoatController.SharedController().rainEffect.SetActive(true);
			StartCoroutine(HideRain());
		}
		
		// The running total is passed to the Controller on every call, not just at 20.
		if (Controller.SharedController()) {
			Controller.SharedController().SetTotalRainmaker(totalHydrants);
		}
	}
	
	private IEnumerator HideRain() {
		yield return new WaitForSeconds(20.0f);
		GoatController.SharedController().rainEffect.SetActive(false);
	}
	
	public void IncreasePlanes() {
		totalPlanes++;
		if (Controller.SharedController()) {
			Controller.SharedController().SetTotalSnowman(totalPlanes);
		}
	}
	
	/// <summary>
	/// The flag stays set and rocketCount is not reset, so the countdown can run only once per
	/// scene load.
	/// </summary>
	private void LaunchRocket() {
		if (!isRocketLaunched) {
			isRocketLaunched = true;
			countingLabel.gameObject.SetActive(true);
			countingLabel.text = string.Empty + rocketCount;	
			// Calls StartRocketCount every second starting one second from now, so the rocket goes
			// off ten seconds after launch.
			InvokeRepeating("StartRocketCount", 1.0f, 1.0f);	
		}
	}
	
	private void StartRocketCount() {
		rocketCount--;
		countingLabel.text = string.Empty + rocketCount;
		
		// Cancelling here stops the repeating call at zero, so the count never goes negative.
		if (rocketCount == 0) {
			CancelInvoke("StartRocketCount");
			countingLabel.gameObject.SetActive(false);
			ActivateRocket();
		}
	}
	
	public void ActivateRocket() {
		if (rocket) {
			rocket.Activate();
		}
	}
	
	private IEnumerator HideLoadingLabel() {
		yield return new WaitForSeconds(1.0f);
		msgLabel.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Hides the label after seven seconds unless it is already gone. This is what starts the clock
	/// on phones.
	/// </summary>
	private IEnumerator RemoveLoadingLabel() {
		yield return new WaitForSeconds(7.0f);
		if (loadingLabel.gameObject.activeSelf) {
			loadingLabel.gameObject.SetActive(false);	
		}
	}
	
	private IEnumerator HideBonus() {
		yield return new WaitForSeconds(1.0f);
		bonusLabel.gameObject.SetActive(false);
	}
	
	void On_JoystickTouchStart(MovingJoystick move) {
		isUsingControls = true;
	}
	
	/// <summary>
	/// The clock is frozen after EndMissions. While time is non-negative it only updates the label.
	/// Once it goes below zero it ends the round.
	/// </summary>
	private void UpdateTime() {
		if (areMissionCompleted) return;
		
		time -= Time.deltaTime;
		
		if (time >= 0.0f) {
			int minute = ((int)time)/60;
			int second = ((int)time)%60;
			
			string mins = minute.ToString("00");
			string secs = second.ToString("00");
			
			timeLabel.text = string.Empty + mins + ":" + secs;
			
			// The flag plays the warning once, even though the whole second of 60.x passes this
			// test on many frames.
			if (((int)time) == 60 && !isLastMinSoundPlayed) {
				isLastMinSoundPlayed = true;
				// A temporary AudioSource is added to the goat and removed after the clip's
				// length.
				AudioSource source = GoatController.SharedController().gameObject.AddComponent<AudioSource>();
				source.volume = 1.0f;	
				source.playOnAwake = false;
				source.clip = lastMinClip;
				source.rolloffMode = AudioRolloffMode.Linear;
				source.Play();
				Destroy(source, source.clip.length);
			}
		}
		else {
			if (Controller.SharedController()) {
				if (Controller.SharedController().isMissions) {
					// UpdateTime keeps running every frame after expiry. The active checks on the
					// window and the game-over box make the ending steps happen once.
					if (!missionEndWindow.gameObject.activeSelf) {
						ShowMissionEndWindow(0);
						GoatController.SharedController().BecomeIdle();
						GoatController.SharedController().CreateRagdoll();
						
						if (Controller.SharedController()) {
							CalculateAndSubmitScore();
						}
					}
				}
				else {
					if (!gameOverBox.activeSelf) {
						gameOverBox.SetActive(true);
						GoatController.SharedController().BecomeIdle();
						GoatController.SharedController().CreateRagdoll();
						
						if (Controller.SharedController()) {
							CalculateAndSubmitScore();
						}
					}
				}
			}
			else {
				// With no Controller there is no such guard, so the goat is sent idle and
				// ragdolled on every frame after expiry.
				GoatController.SharedController().BecomeIdle();
				GoatController.SharedController().CreateRagdoll();
			}
		}
	}
	
	/// <summary>
	/// Zero stars means failure. Any other value shows all three stars with the success tone.
	/// </summary>
	private void ShowMissionEndWindow(int stars) {
		missionEndWindow.gameObject.SetActive(true);
		AudioSource source = GoatController.SharedController().gameObject.AddComponent<AudioSource>();
		source.playOnAwake = false;
		source.volume = 1.0f;
		source.rolloffMode = AudioRolloffMode.Linear;
		if (stars == 0) {
			missionEndWindow.titleLabel.text = "Mission\nFailed";
			missionEndWindow.middleStar.SetActive(false);
			missionEndWindow.leftStar.SetActive(false);
			missionEndWindow.rightStar.SetActive(false);
			source.clip = failTone;
		}
		else {
			missionEndWindow.titleLabel.text = "Mission\nCompleted";
			missionEndWindow.middleStar.SetActive(true);
			missionEndWindow.leftStar.SetActive(true);
			missionEndWindow.rightStar.SetActive(true);
			source.clip = successTone;
		}
		
		source.Play();
		Destroy(source, source.clip.length);
		// The stars are passed to the Controller unchanged, so a failure records 0 stars.
		Controller.SharedController().SetStars(stars);
		
		missionEndWindow.killedLabel.text = "People: " + totalKillings.ToString();
		// Objects is the score less 15 per person killed. For example, a score of 500 with 10
		// kills shows 350.
		missionEndWindow.objectsLabel.text = "Objects: " + (score-(totalKillings*15));
		missionEndWindow.scoreLabel.text = "Total Score: " + score;
		missionEndWindow.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// SetHighScore reports whether this score is a new best, and that picks the cheer or the
	/// game-over sound outside missions. Leaderboards get nothing for a score of zero.
	/// </summary>
	public void CalculateAndSubmitScore() {
		bool highScore = Controller.SharedController().SetHighScore(score);
		Controller.SharedController().SetTotalScore(score);
		Controller.SharedController().SetTotalKills(totalKillings);
		if (!Controller.SharedController().isMissions) {
			if (highScore) {
				SoundManager.SharedController().PlayCheerSound();	
			}
			else {
				SoundManager.SharedController().PlayGameOverSound();	
			}
		}
		
		if (score > 0) {
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
				KTGameCenter.SharedCenter().SubmitScore(score, Controller.highScoreId);
				KTGameCenter.SharedCenter().SubmitKillsScore(totalKillings, Controller.totalKillingsId);
				KTGameCenter.SharedCenter().SubmitKillsScore(score, Controller.totalScoreId);
			}
			else if (Application.platform == RuntimePlatform.Android) {
				// On Android the results are also left in Controller's static fields, and the
				// high-score board is loaded after submitting.
				Controller.shouldAdd = true;	
				Controller.killingsScore = totalKillings;
				Controller.totalScore = score;
				
				print ("killings= " + totalKillings);
				print ("totalScore= " + score);
				
				PlayGameServices.submitScore(Controller.androidHighScoreKey, score);
				Controller.currentLeaderboardId = Controller.androidHighScoreKey;
				PlayGameServices.loadScoresForLeaderboard(Controller.androidHighScoreKey, GPGLeaderboardTimeScope.ALL_TIME, false, false);
			}
		}
		
		// This check passes only when the clock has run out, not when EndMissions calls in early.
		if (AdManager.SharedController() && time <= 0.0f) {
			Controller.SharedController().CheckForChartboostVideo();
		}
	}
	
	/// <summary>
	/// Completes the current mission. It plays this object's own AudioSource if one exists and
	/// unlocks the next mission. It then freezes the clock and shows a three-star end window.
	/// </summary>
	public void EndMissions(bool playSound) {
		if (gameObject.GetComponent<AudioSource>()) {
			gameObject.GetComponent<AudioSource>().mute = false;
			gameObject.GetComponent<AudioSource>().Play();
		}
		int mNumber = Controller.SharedController().missionNumber;
		int eNumber = Controller.SharedController().envNumber;
		
		Controller.SharedController().UnlockMission(mNumber+1);
		
		// Set before the window appears so UpdateTime can no longer show a failed result.
		areMissionCompleted = true;
		// Clearing mission 12 in environments 1 to 4 unlocks a separate achievement for each
		// environment.
		if (mNumber == 12 && eNumber == 1) {
			KTGameCenter.SharedCenter().SubmitAchievement(100, "grp.com.alien.simulator.area51", true);
			PlayGameServices.unlockAchievement("CgkIxI_gwNoLEAIQDw", true);
		}
		else if (mNumber == 12 && eNumber == 2) {
			KTGameCenter.SharedCenter().SubmitAchievement(100, "grp.com.alien.simulator.letseat", true);
			PlayGameServices.unlockAchievement("CgkIxI_gwNoLEAIQCA", true);	
		}
		else if (mNumber == 12 && eNumber == 3) {
			KTGameCenter.SharedCenter().SubmitAchievement(100, "grp.com.alien.simulator.citysmash", true);
			PlayGameServices.unlockAchievement("CgkIxI_gwNoLEAIQCQ", true);	
		}
		else if (mNumber == 12 && eNumber == 4) {
			KTGameCenter.SharedCenter().SubmitAchievement(100, "grp.com.alien.simulator.finalchaos", true);
			PlayGameServices.unlockAchievement("CgkIxI_gwNoLEAIQDA", true);
		}
		ShowMissionEndWindow(3);
		GoatController.SharedController().BecomeIdle();
		GoatController.SharedController().CreateRagdoll();
		
		// Scores are recorded here only when an AdManager exists.
		if (AdManager.SharedController()) {
			Controller.SharedController().CheckForChartboostVideo();
			CalculateAndSubmitScore();
		}
	}
	
	void On_JoystickMoveStart(MovingJoystick move) {
		ApplyWalkOrRunAnimation(move);
		isUsingControls = true;
	}
	
	void On_JoystickMove(MovingJoystick move) {
		ApplyWalkOrRunAnimation(move);
		isUsingControls = true;
	}
	
	/// <summary>
	/// The idle call is skipped while the goat is exploding or dead, so releasing the stick does
	/// not cut those states short.
	/// </summary>
	void On_JoystickMoveEnd(MovingJoystick move) {
		if (GoatController.SharedController().State != GoatController.GoatState.kGoatStateExploding &&
			GoatController.SharedController().State != GoatController.GoatState.kGoatStateExplodingDown &&
			GoatController.SharedController().State != GoatController.GoatState.kGoatStateDeath) {
			GoatController.SharedController().BecomeIdle();	
		}
		isUsingControls = false;
	}
	
	void On_JoystickTap(MovingJoystick move) {
	}
	
	void On_JoystickDoubleTap(MovingJoystick move) {
	}
	
	void On_JoystickTouchUp(MovingJoystick move) {
		isUsingControls = false;
	}
	
	/// <summary>
	/// Guards run in order: dying or elevating, the camera's opening rotation, the pause panel,
	/// then the loading label unless the goat is exploding or dead. Only the jump buttons also
	/// check the exploding and death states.
	/// </summary>
	void On_ButtonDown(string buttonName) {		
		if(GoatController.SharedController().State == GoatController.GoatState.kGoatStateDying || GoatController.SharedController().isElevating) {
			return;
		}
									
		if (Camera.main.GetComponent<CameraScript>().startingRotation) {
			return;
		}
		
		if (SharedController().pausePanel.activeSelf) {
			return;
		}
		
		if (loadingLabel.gameObject.activeSelf && GoatController.SharedController().State != GoatController.GoatState.kGoatStateExploding &&
				GoatController.SharedController().State != GoatController.GoatState.kGoatStateExplodingDown &&
				GoatController.SharedController().State != GoatController.GoatState.kGoatStateDeath) {
			return;
		}
		
		if (buttonName.Equals("JumpButton") &&
			GoatController.SharedController().State != GoatController.GoatState.kGoatStateExploding &&
			GoatController.SharedController().State != GoatController.GoatState.kGoatStateExplodingDown &&
			GoatController.SharedController().State != GoatController.GoatState.kGoatStateDeath) {
			GoatController.SharedController().Jump();
		}
		else if (buttonName.Equals("JumpButton2") &&
			GoatController.SharedController().State != GoatController.GoatState.kGoatStateExploding &&
			GoatController.SharedController().State != GoatController.GoatState.kGoatStateExplodingDown &&
			GoatController.SharedController().State != GoatController.GoatState.kGoatStateDeath) {
			GoatController.SharedController().Jump2();
		}
		else if (buttonName.Equals("BombButton")) {
			PlaceBomb();
		}
		else if (buttonName.Equals("FireButton")) {
			GoatController.SharedController().BreathFire();	
		}
		else if (buttonName.Equals("AttackButton")) {
			GoatController.SharedController().Attack();
		}
	}
	
	/// <summary>
	/// Input is dropped while paused, dying, elevating, dead, during the camera's opening rotation,
	/// or while the loading label shows, unless the goat is exploding.
	/// </summary>
	private void ApplyWalkOrRunAnimation(MovingJoystick stick) {
		if (SharedController().pausePanel.activeSelf) {
			return;
		}
		if (GoatController.SharedController().State == GoatController.GoatState.kGoatStateDying || GoatController.SharedController().isElevating || GoatController.SharedController().hasDied) {
			return;
		}
		
		if (Camera.main.GetComponent<CameraScript>().startingRotation) {
			return;
		}				
		
		if (loadingLabel.gameObject.activeSelf && GoatController.SharedController().State != GoatController.GoatState.kGoatStateExploding &&
				GoatController.SharedController().State != GoatController.GoatState.kGoatStateExplodingDown) {
			return;
		}
		// A stick pushed at least halfway up runs, and anything lower walks. For example, y 0.7
		// calls Run and y 0.3 calls Walk, both with the stick's value.
		if (stick.joystickAxis.y >= 0.5f) {
			GoatController.SharedController().Run(stick.joystickValue);	
		}
		else {
			GoatController.SharedController().Walk(stick.joystickValue);
		}
	}
	
	/// <summary>
	/// One shared effect object is moved to the hit object and restarted by switching it off and
	/// on. Stopping the pending RemoveExplosion first keeps an earlier timer from hiding the reused
	/// effect early. The hit object is destroyed after one second.
	/// </summary>
	public void PlayExplosion(GameObject obj) {
		StopCoroutine("RemoveExplosion");
		StopCoroutine("RemoveExplosive");
		GoatController.SharedController().Explode();
		explosionEffect.SetActive(false);
		explosionEffect.transform.position = obj.transform.position;
		explosionEffect.SetActive(true);
		StartCoroutine("RemoveExplosion", 3.0f);
		StartCoroutine(RemoveExplosive(obj, 1.0f));
	}
	
	private IEnumerator RemoveExplosion(float delay) {
		yield return new WaitForSeconds(delay);
		explosionEffect.SetActive(false);	
	}
	
	private IEnumerator RemoveExplosive(GameObject obj, float delay) {
		yield return new WaitForSeconds(delay);
		Destroy(obj);	
	}
	
	/// <summary>
	/// Only one bomb is placed per press, and only while none is pending. With bombs used up, a
	/// message appears for one second instead.
	/// </summary>
	private void PlaceBomb() {
		if (canPlaceBomb && maxBombCount > 0) {
			maxBombCount--;
			bombsLabel.text = string.Empty + maxBombCount;
			canPlaceBomb = false;
			// Spawned one unit above the goat's position, using the prefab's own rotation.
			GameObject obj = Instantiate(goatBomb, 
				new Vector3(GoatController.SharedController().transform.position.x, GoatController.SharedController().transform.position.y + 1.0f, GoatController.SharedController().transform.position.z), 
				goatBomb.transform.rotation) as GameObject;
			
			obj.GetComponent<GoatBombScript>().Set();
			// Starts the bomb's StartCount every second, one second from now.
			obj.GetComponent<GoatBombScript>().InvokeRepeating("StartCount", 1.0f, 1.0f);
		}
		else if (canPlaceBomb) {
			countingLabel.text = "Sorry, you only get\n 4 per round";
			// The message says 8 only for the pro version.
			if (Controller.SharedController().isProVersion) {
				countingLabel.text = "Sorry, you only get\n 8 per round";
			}
			StartCoroutine(RemoveMsg());
		}
	}
	
	private IEnumerator RemoveMsg() {
		yield return new WaitForSeconds(1.0f);
		countingLabel.text = string.Empty;
	}
	
	public void TogglePlaceBomb() {
		canPlaceBomb = true;	
	}
	
	/// <summary>
	/// Swaps in the night skybox at once. The ambient and light fade then runs in Update.
	/// </summary>
	public void SwitchLights() {
		RenderSettings.skybox = SharedController().nightSkybox;
		switchLight = true;
	}
	
	/// <summary>
	/// Twenty seconds later, restores the day skybox saved in Start and hides the goat's fire rain
	/// effect.
	/// </summary>
	private IEnumerator HideFireRainEffect() {
		yield return new WaitForSeconds(20.0f);
		RenderSettings.skybox = SharedController().daySkybox;
		GoatController.SharedController().fireRainEffect.SetActive(false);	
	}
}
