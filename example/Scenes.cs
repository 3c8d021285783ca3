using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds the game's three scenes as the editor would have them. The art is missing: every clip a
/// script plays is a blank placeholder of 1 s named after its field.
/// </summary>
public static class Scenes {
	/// <summary>
	/// The one scene name other files use; Program loads it for both play and mission.
	/// </summary>
	public const string Game = "GameScene";

	public static void Register() {
		// FirstScene is a single object carrying the FirstScene script.
		Engine.Register("FirstScene", () => new GameObject("FirstScene").AddComponent<FirstScene>());
		Engine.Register("MainMenuScene", MainMenu);
		Engine.Register(Game, GameScene);
	}

	static void MainMenu() {
		// Controller's Awake keeps this object across later loads, but only on the first menu
		// load, since only the first Controller becomes shared. The game-center and ad stubs live
		// on the same object.
		GameObject kept = new GameObject("Controller");
		Controller controller = kept.AddComponent<Controller>();
		controller.source = kept.AddComponent<AudioSource>();
		controller.listener = kept.AddComponent<AudioListener>();
		kept.AddComponent<KTGameCenter>();
		kept.AddComponent<AdManager>();

		ProfileScript profile = Fill(new GameObject("Profile").AddComponent<ProfileScript>());
		profile.totalKillsLabel = Label("TotalKillsLabel");
		profile.totalKillsWorldRankLabel = Label("TotalKillsWorldRankLabel");
		profile.totalScoreLabel = Label("TotalScoreLabel");
		profile.totalScoreWorldRankLabel = Label("TotalScoreWorldRankLabel");
		profile.highScoreLabel = Label("HighScoreLabel");
		profile.highScoreWorldRankLabel = Label("HighScoreWorldRankLabel");
		profile.goatLevelLabel = Label("GoatLevelLabel");
		GameObject preview = new GameObject("GoatPreview");
		preview.AddComponent<AudioSource>();
		// The first name given, idle, becomes the preview's default clip.
		profile.goatAnim = Animate(preview, "idle", "roar", "getHit", "standBiteAttack", "tailAttackCombo");

		new GameObject("ShareController").AddComponent<ShareController>();
	}

	static void GameScene() {
		// The goat starts at the origin; everything else is placed around it at distances of 15 to
		// 125 units.
		GameObject goat = Body("Goat", 0, 0, 0);
		goat.tag = "Player";
		Animate(goat, "idle", "walk", "run", "attack");
		GoatController player = goat.AddComponent<GoatController>();
		// Both effects start inactive. BreathFire switches on the fire one.
		player.rainEffect = Child("Rain", goat, false);
		player.fireRainEffect = Child("FireRain", goat, false);

		GameObject view = new GameObject("Main Camera");
		view.tag = "MainCamera";
		view.AddComponent<Camera>();
		view.AddComponent<CameraScript>();
		// DaySky is the starting skybox; BreathFire swaps in the NightSky material set just below.
		RenderSettings.skybox = new Material { name = "DaySky" };
		RenderSettings.ambientLight = Color.white;

		GameController game = Fill(new GameObject("GameController").AddComponent<GameController>());
		game.mainLight = new[] { new GameObject("Light").AddComponent<Light>() };
		game.nightSkybox = new Material { name = "NightSky" };
		game.scoreLabel = Label("ScoreLabel");
		game.timeLabel = Label("TimeLabel");
		game.msgLabel = Label("MsgLabel");
		game.bonusLabel = Label("BonusLabel");
		game.cheerLabel = Label("CheerLabel");
		game.loadingLabel = Label("LoadingLabel");
		game.countingLabel = Label("CountingLabel");
		game.killsLabel = Label("KillsLabel");
		game.bombsLabel = Label("BombsLabel");
		game.energyGroup = new GameObject("Energy");
		// Eight sprites, matching the cap of 8 in Controller.GetEnergyCount.
		for (int i = 1; i <= 8; i++) {
			Child("Energy" + i, game.energyGroup, true).AddComponent<UISprite>();
		}
		game.explosionEffect = new GameObject("ExplosionEffect");
		game.goatBomb = Body("Bomb", 0, 0, 0);
		game.goatBomb.AddComponent<GoatBombScript>();
		// The bomb starts hidden and is only shown when placed.
		game.goatBomb.SetActive(false);
		game.pausePanel = new GameObject("PausePanel");
		game.gameOverBox = new GameObject("GameOverBox");
		game.gameOverBox.SetActive(false);

		GameObject start = new GameObject("MissionStartWindow");
		game.missionStartWindow = start.AddComponent<MissionStartWindow>();
		game.missionStartWindow.titleLabel = Label("MissionTitleLabel", start);
		game.missionStartWindow.messageLabel = Label("MissionMessageLabel", start);
		GameObject end = new GameObject("MissionEndWindow");
		// One assignment sets both the field and the local used to fill the window's parts.
		MissionEnd missionEnd = game.missionEndWindow = end.AddComponent<MissionEnd>();
		missionEnd.titleLabel = Label("MissionEndTitleLabel", end);
		missionEnd.killedLabel = Label("KilledLabel", end);
		missionEnd.objectsLabel = Label("ObjectsLabel", end);
		// Shares its name with the menu's TotalScoreLabel, but the menu label is not kept across
		// loads, so the two never exist together.
		missionEnd.scoreLabel = Label("TotalScoreLabel", end);
		missionEnd.leftStar = Child("LeftStar", end, true);
		missionEnd.middleStar = Child("MiddleStar", end, true);
		missionEnd.rightStar = Child("RightStar", end, true);

		GameObject sounds = new GameObject("SoundManager");
		SoundManager soundManager = sounds.AddComponent<SoundManager>();
		// Every public AudioSource field of SoundManager gets its own source on the same object,
		// with a clip named after the field. Fill then covers the AudioClip fields.
		foreach (FieldInfo f in typeof(SoundManager).GetFields()) {
			if (f.FieldType == typeof(AudioSource)) {
				AudioSource source = sounds.AddComponent<AudioSource>();
				source.clip = Clip(f.Name);
				f.SetValue(soundManager, source);
			}
		}
		Fill(soundManager);

		// The props after this tree sit on the x axis from 20 to 125, in steps of 15.
		Prop("tree", 3, 0, 3);
		// Barrel6 contains "Barrel", so a hit plays the barrel sound. Its Fire child starts
		// hidden.
		Child("Fire", Prop("Barrel6", 20, 0, 0), false);
		Prop("Hydrant", 35, 0, 0).AddComponent<AudioSource>().clip = Clip("hydrantSpray");
		// Looked up by name because the line above keeps only the AudioSource.
		Child("Water", Engine.Find("Hydrant"), false);
		Prop("Shrooms", 50, 0, 0);
		// A Male is a person to GoatController.Hit: 15 points and a kill.
		Animate(Prop("Male", 65, 0, 0), "walk").Play("walk");
		Prop("Clock", 80, 0, 0);
		Prop("PowerBox", 95, 0, 0);
		Prop("Gas_Banner", 110, 0, 0);
		GameObject rocket = Prop("Rocket", 125, 0, 0);
		rocket.rigidbody.isKinematic = true;
		rocket.AddComponent<AudioSource>().clip = Clip("rocketLaunch");
		game.rocket = rocket.AddComponent<RocketScript>();
		game.rocket.particle = Child("RocketFire", rocket, false);
		// The name contains "Plane", so a hit on this prop counts as a plane in
		// GoatController.Hit.
		GameObject glider = Prop("Plane2", -20, 5, 0);
		glider.AddComponent<hoMove>().waypoints = new[] { new Vector3(-20, 5, 20) };

		// A trigger, so Engine.Contact sends it OnTriggerEnter rather than collision messages.
		// hoMove carries it between the two waypoints at height 4, with gravity off.
		GameObject plane = Body("Plane", 0, 4, 6);
		plane.collider.isTrigger = true;
		plane.rigidbody.useGravity = false;
		hoMove path = plane.AddComponent<hoMove>();
		path.waypoints = new[] { new Vector3(30, 4, 6), new Vector3(0, 4, 6) };
		plane.AddComponent<PlaneScript>();

		// Creatures have no rigidbody. In Hit they score 0 points and take time off.
		Creature("Dinosour1", -40, 0).AddComponent<DinosourScript>().type = DinosourScript.DinosourType.kDinosour1;
		GameObject turned = Creature("Dinosour2", 40, 0);
		// The second dinosaur is turned 90 degrees about y, unlike the first.
		turned.transform.eulerAngles = new Vector3(0, 90, 0);
		turned.AddComponent<DinosourScript>().type = DinosourScript.DinosourType.kDinosour2;
		Creature("Spider", 0, -40).AddComponent<SpiderScript>();
		// Built with Body rather than Prop, so it has no ObjectScript.
		Body("Explosive", -15, 0, 15).AddComponent<ExplosiveScript>();
		GameObject gastaroid = Body("Gastaroid", 60, 0, 60);
		Animate(gastaroid, "run");
		// GoatController.Hit reaches this through game.gastroid and activates it when Gas_Banner
		// is touched.
		game.gastroid = gastaroid.AddComponent<Gastaroid>();

		GameObject pallet = Body("Pallet", -60, 0, -60);
		GameObject heli = Child("Huey", pallet, true);
		Animate(heli, "rotor");
		heli.AddComponent<AudioSource>().clip = Clip("rotorSound");
		// Only the static pallet gets a Huey. The moving pallet below sets movingPallet instead.
		pallet.AddComponent<PalletScript>().heli = heli.AddComponent<Huey>();
		GameObject lift = Body("MovingPallet", -80, 0, -60);
		lift.rigidbody.isKinematic = true;
		lift.AddComponent<PalletScript>().movingPallet = true;

		GameObject lamp = Body("Lamp", -100, 0, 0);
		// Engine.View sets visibility through the object's renderer, so "view Lamp" needs one.
		lamp.AddComponent<Renderer>();
		Child("LampLight", lamp, true).AddComponent<Renderer>();
		lamp.AddComponent<EnableDisable>();
		new GameObject("Effect").AddComponent<DestroyEffect>();
	}

	static GameObject Body(string name, float x, float y, float z) {
		GameObject o = new GameObject(name);
		o.transform.position = new Vector3(x, y, z);
		o.AddComponent<BoxCollider>();
		o.AddComponent<Rigidbody>();
		return o;
	}

	static GameObject Prop(string name, float x, float y, float z) {
		GameObject o = Body(name, x, y, z);
		o.AddComponent<ObjectScript>();
		return o;
	}

	/// <summary>
	/// Unlike Body, this adds no rigidbody and fixes y at 0. The walk clip starts at once.
	/// </summary>
	static GameObject Creature(string name, float x, float z) {
		GameObject o = new GameObject(name);
		o.transform.position = new Vector3(x, 0, z);
		o.AddComponent<BoxCollider>();
		Animate(o, "walk", "bite", "attack").Play("walk");
		return o;
	}

	static GameObject Child(string name, GameObject parent, bool active) {
		GameObject o = new GameObject(name);
		o.transform.parent = parent.transform;
		o.SetActive(active);
		return o;
	}

	/// <summary>
	/// Without a parent the label sits at the root.
	/// </summary>
	static UILabel Label(string name, GameObject parent = null) {
		GameObject o = new GameObject(name);
		if (parent) o.transform.parent = parent.transform;
		return o.AddComponent<UILabel>();
	}

	static AudioClip Clip(string name) {
		return new AudioClip { name = name, length = 1f };
	}

	static Animation Animate(GameObject o, params string[] clips) {
		Animation animation = o.AddComponent<Animation>();
		foreach (string clip in clips) {
			animation.AddClip(new AnimationClip { name = clip, length = 1f }, clip);
		}
		// The first name becomes the default clip, so an empty list throws
		// IndexOutOfRangeException.
		animation.clip = animation.GetClip(clips[0]);
		return animation;
	}

	// Public AudioClip fields get one placeholder, AudioClip arrays two.
	static T Fill<T>(T script) {
		foreach (FieldInfo f in typeof(T).GetFields()) {
			if (f.FieldType == typeof(AudioClip)) f.SetValue(script, Clip(f.Name));
			if (f.FieldType == typeof(AudioClip[])) f.SetValue(script, new[] { Clip(f.Name + "0"), Clip(f.Name + "1") });
		}
		return script;
	}
}
