/*
 * Runs each game job end to end: HostTest resets the Engine, starts the Program and lets 0.2 s
 * pass. Each case then feeds command strings such as play, touch, wait, key, stick and send to
 * Program.Execute and checks labels, visibility, animations, PlayerPrefs and Engine.log. The
 * assembly attribute turns off parallel runs because the cases share the static Engine and
 * PlayerPrefs state.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the host afresh, in the main menu, and drives it with the host's commands.
/// </summary>
public abstract class HostTest {
	/// <summary>
	/// The 0.2 s carries the host past the switch from FirstScene to MainMenuScene, which happens
	/// between 0.06 s and 0.14 s, so every case begins in the menu.
	/// </summary>
	protected HostTest() {
		Engine.Reset();
		Program.Start();
		Engine.Run(0.2f);
	}

	protected static void Do(params string[] lines) {
		// A command counts as accepted only when Execute returns null; anything else fails the
		// test at that command.
		foreach (string line in lines) Assert.Null(Program.Execute(line));
	}
	protected static GameObject Find(string name) => Engine.Find(name);
	protected static string Text(string name) => Find(name).GetComponent<UILabel>().text;
	/// <summary>
	/// Existence is checked first because a destroyed object comes back as null; activeInHierarchy
	/// is also false when any parent is inactive.
	/// </summary>
	protected static bool Shown(string name) => Find(name) && Find(name).activeInHierarchy;
	protected static string Playing(string name) => Find(name).animation.playing;
	protected static void Hits(string name, int count) {
		// Each touch is followed by a 1 s wait, so Hits(name, n) also advances the clock by n
		// seconds.
		for (int i = 0; i < count; i++) Do("touch " + name, "wait 1");
	}
}

/// <summary>
/// One test for each job in the game.
/// </summary>
public class JobTests : HostTest {
	[Fact]
	public void FirstSceneLoadsTheMenuAfterATenthOfASecond() {
		// This resets again because the base constructor has already run past the scene switch;
		// 0.06 s, then 0.14 s in total, bracket the switch at a tenth of a second.
		Engine.Reset();
		Program.Start();
		Engine.Run(0.06f);
		Assert.Equal("FirstScene", Engine.scene);
		Engine.Run(0.08f);
		Assert.Equal("MainMenuScene", Engine.scene);
	}

	[Fact]
	public void ProfileShowsTotalsAndRanksAndPreviewsReturnToIdle() {
		Controller.SharedController().SetTotalScore(2500);
		// A single score of 40 on the high-score board ranks first; nothing is submitted for total
		// kills, so that rank reads 0.
		KTGameCenter.SharedCenter().SubmitScore(40, Controller.highScoreId);
		Do("send Profile UpdateRanks");
		Assert.Equal("Total Score: 2500", Text("TotalScoreLabel"));
		Assert.Equal("Your Alien is Level: 3", Text("GoatLevelLabel"));
		Assert.Equal("World Rank: 1", Text("HighScoreWorldRankLabel"));
		Assert.Equal("World Rank: 0", Text("TotalKillsWorldRankLabel"));
		Do("send Profile Anim1Pressed", "wait 0.6");
		Assert.Contains("play clip1", Engine.log);
		Do("send Profile Anim2Pressed", "wait 0.6");
		Assert.Equal("getHit", Playing("GoatPreview"));
		Do("wait 0.5");
		Assert.Equal("idle", Playing("GoatPreview"));
	}

	[Fact]
	public void FreeRoundStartsWithTheClockBombsKillsAndEnergy() {
		Do("play");
		Assert.Equal("02:59", Text("TimeLabel"));
		Assert.Equal("4", Text("BombsLabel"));
		Assert.Equal("0", Text("KillsLabel"));
		Assert.False(Shown("LoadingLabel"));
		Assert.True(Shown("Energy1"));
		Assert.False(Shown("Energy2"));

		// On Android the round opens with Loading... and a held 03:00 clock for about 7 s: the
		// label is still loading at 6.9 s and gone by 7.1 s.
		Engine.platform = RuntimePlatform.Android;
		Do("play", "wait 6.9");
		Assert.Equal("Loading...", Text("LoadingLabel"));
		Assert.Equal("03:00", Text("TimeLabel"));
		Do("wait 0.2");
		Assert.False(Shown("LoadingLabel"));
	}

	[Fact]
	public void RoundEndStoresTheScoreAndSubmitsIt() {
		Engine.platform = RuntimePlatform.IPhonePlayer;
		// Male scores 15 and one kill; wait 181 outlasts the three-minute round, so those become
		// the stored high score and kill total.
		Do("play", "wait 7", "touch Male", "wait 181");
		Assert.True(Shown("GameOverBox"));
		Assert.True(GoatController.SharedController().hasDied);
		Assert.Equal("idle", Playing("Goat"));
		Assert.Equal(15, Controller.SharedController().GetHighScore());
		Assert.Equal(1, Controller.SharedController().GetTotalKills());
		Assert.Contains("play cheerSound", Engine.log);
		Assert.Contains("GameCenter.SubmitScore HighScore 15", Engine.log);
		Assert.Contains("AdManager.ShowVideo requested", Engine.log);
	}

	[Fact]
	public void MissionCompletesAtItsCount() {
		Do("mission 1 2", "wait 1");
		Assert.Equal("Mission: 2", Text("MissionTitleLabel"));
		Assert.Equal("Smash 10 Barrel", Text("MissionMessageLabel"));
		Assert.Equal("01:20", Text("TimeLabel"));
		// Barrel6 plus nine hits on Barrel7 makes the 10 barrels the mission asks for.
		Do("send MissionStartWindow StartPressed", "touch Barrel6", "wait 1");
		Hits("Barrel7", 9);
		Assert.Equal("Mission\nCompleted", Text("MissionEndTitleLabel"));
		Assert.True(Shown("MiddleStar"));
		Assert.Equal("Objects: 100", Text("ObjectsLabel"));
		Assert.Equal(3, PlayerPrefs.GetInt("UnlockedMission1"));
	}

	[Fact]
	public void ControlsMoveJumpAttackAndBomb() {
		Do("play", "key UP", "wait 0.2");
		float jump = Find("Goat").transform.position.y;
		Assert.True(jump > 0);
		Do("wait 2", "key DOWN", "wait 0.2");
		Assert.True(Find("Goat").transform.position.y > jump);
		Do("key RIGHT");
		Assert.Equal("attack", Playing("Goat"));
		// At stick 0.4 the goat walks about 1.2 units along z in 1 s (precision 1 compares to one
		// decimal place); 0.8 switches it to a run.
		Do("wait 2", "stick 0 0.4", "wait 1");
		Assert.Equal("walk", Playing("Goat"));
		Assert.Equal(1.2f, Find("Goat").transform.position.z, 1);
		Do("stick 0 0.8", "wait 0.1");
		Assert.Equal("run", Playing("Goat"));
		Do("release");
		Assert.Equal("idle", Playing("Goat"));
		Do("key B");
		Assert.Equal("3", Text("BombsLabel"));
		Do("button FireButton");
		Assert.True(Shown("FireRain"));
		// Six seconds later BombButton drops another bomb (3 to 2) and JumpButton lifts the goat.
		Do("button AttackButton", "wait 6", "button BombButton", "button JumpButton", "wait 0.2");
		Assert.Equal("2", Text("BombsLabel"));
		Assert.True(Find("Goat").transform.position.y > 0);
	}

	[Fact]
	public void TouchedThingsScore() {
		Do("play", "touch tree");
		Assert.Equal("10", Text("ScoreLabel"));
		Assert.Equal("tree +10", Text("BonusLabel"));
		Do("touch Male");
		Assert.Equal("25", Text("ScoreLabel"));
		Assert.Equal("1", Text("KillsLabel"));
		Do("wait 1");
		Assert.False(Shown("BonusLabel"));
		// The tree's 10 plus Male's 15 plus 1965 makes 1990; the next tree touch brings 2000 and
		// logs the achievement. After wait 180 the round is over, and a further tree touch leaves
		// the score at 2000.
		GameController.SharedController().UpdateScore(1965, "");
		Do("touch tree");
		Assert.Contains("PlayGameServices.unlockAchievement CgkIxI_gwNoLEAIQCg", Engine.log);
		Do("wait 180", "touch tree");
		Assert.Equal("2000", Text("ScoreLabel"));
	}

	[Fact]
	public void PropsReactToTouchesAndExplosions() {
		Do("play");
		Assert.Equal(RigidbodyConstraints.FreezeAll, Find("tree").rigidbody.constraints);
		// With one touch each, the tree is unfrozen, the hydrant shows Water, the barrel shows
		// Fire, Shrooms and Male are destroyed, explosion05 appears and Plane2 starts to fall.
		Do("touch tree", "touch Hydrant", "touch Barrel6", "touch Shrooms", "touch Male", "touch Plane2");
		Assert.Equal(RigidbodyConstraints.None, Find("tree").rigidbody.constraints);
		Assert.True(Shown("Water"));
		Assert.True(Shown("Fire"));
		Assert.Null(Find("Shrooms"));
		Assert.Null(Find("Male"));
		Assert.NotNull(Find("explosion05"));
		Do("wait 0.5");
		Assert.True(Find("Plane2").transform.position.y < 5);
		Do("wait 0.6", "touch tree");
		Assert.Null(Find("Plane2"));
		Assert.Equal("75", Text("ScoreLabel"));
		Do("wait 2.5");
		Assert.False(Shown("Water"));
		// The bomb's blast after its 3 s fuse sets the unfrozen tree moving toward larger x, which
		// it keeps doing over the next second.
		Do("key B", "wait 3.1");
		Vector3 pushed = Find("tree").transform.position;
		Do("wait 1");
		Assert.True(Find("tree").transform.position.x > pushed.x);
	}

	[Fact]
	public void TwentiethHydrantRainsAndTotalsAreStored() {
		Do("play");
		Hits("Hydrant", 1);
		// Hydrant plus 18 touches of Hydrant1 make 19 hits with no rain; the 20th starts it, it
		// stops within 19 s, and TotalRainmaker records 20.
		Hits("Hydrant1", 18);
		Assert.False(Shown("Rain"));
		Hits("Hydrant1", 1);
		Assert.True(Shown("Rain"));
		Do("wait 19");
		Assert.False(Shown("Rain"));
		Assert.Equal(20, PlayerPrefs.GetInt("TotalRainmaker"));
		Do("touch Plane");
		Assert.Equal(1, PlayerPrefs.GetInt("TotalSnowman"));
	}

	[Fact]
	public void ClocksAddTimeAndCreaturesTakeIt() {
		// A Clock adds 15 s (02:59 to 03:14), and the Spider takes 10 s (03:14 to 03:04) while
		// scoring 10.
		Do("play", "touch Clock");
		Assert.Equal("03:14", Text("TimeLabel"));
		Assert.Equal("Time Extended", Text("MsgLabel"));
		Do("touch Spider");
		Assert.Equal("03:04", Text("TimeLabel"));
		Assert.Equal("Time Reduced", Text("MsgLabel"));
		Assert.Equal("10", Text("ScoreLabel"));
		Do("wait 1");
		Assert.False(Shown("MsgLabel"));
	}

	[Fact]
	public void BombsGoOffAfterThreeSeconds() {
		// A second B press while the first bomb is out drops nothing, so the count reads 3, not 2;
		// the blast comes at 3 s, between the 2.9 s and 3.0 s checks.
		Do("play", "key B", "key B");
		Assert.Equal(new Vector3(0, 1, 0).ToString(), Find("Bomb").transform.position.ToString());
		Assert.Equal("3", Text("BombsLabel"));
		Do("wait 2.9");
		Assert.False(Shown("ExplosionEffect"));
		Do("wait 0.1");
		Assert.True(Shown("ExplosionEffect"));
		Assert.Equal(GoatController.GoatState.kGoatStateExploding, GoatController.SharedController().State);
		Do("key B");
		Assert.Equal("2", Text("BombsLabel"));
	}

	[Fact]
	public void ExplosivesBlowUp() {
		Do("play", "touch Explosive");
		Assert.True(Shown("ExplosionEffect"));
		Assert.Equal(Find("Explosive").transform.position.ToString(), Find("ExplosionEffect").transform.position.ToString());
		Assert.Equal(GoatController.GoatState.kGoatStateExploding, GoatController.SharedController().State);
		Do("wait 1");
		Assert.Null(Find("Explosive"));
		Do("wait 2");
		Assert.False(Shown("ExplosionEffect"));
	}

	[Fact]
	public void CreaturesWalkAndAttack() {
		Do("play", "wait 1");
		Assert.Equal(-44f, Find("Dinosour1").transform.position.x, 0);
		Assert.Equal(-4f, Find("Dinosour2").transform.position.z, 0);
		Assert.Equal(40f, Find("Dinosour2").transform.position.x, 3);
		Assert.Equal(-44f, Find("Spider").transform.position.z, 0);
		// Two touches 2 s apart make Dinosour1 bite in place; it walks again by 1.1 s later.
		Do("touch Dinosour1", "wait 2", "touch Dinosour1", "wait 2");
		Assert.Equal("bite", Playing("Dinosour1"));
		Assert.Equal(-44f, Find("Dinosour1").transform.position.x, 0);
		Do("wait 1.1");
		Assert.Equal("walk", Playing("Dinosour1"));
		Do("touch Gas_Banner", "wait 1");
		Assert.Equal(70f, Find("Gastaroid").transform.position.z, 0);
	}

	[Fact]
	public void PlanesFlyAndComeBackAfterATouch() {
		Do("play", "wait 1.1");
		Vector3 start = new Vector3(0, 4, 6);
		Assert.True(Find("Plane").transform.position.x > 0);
		// A touch sends the plane off past z = 8; 5 s later it is back within 0.2 of (0, 4, 6),
		// and a second after that it is moving on in x again.
		Do("touch Plane", "wait 1");
		Assert.True(Find("Plane").transform.position.z > 8);
		Do("wait 4");
		Assert.True((Find("Plane").transform.position - start).magnitude < 0.2f);
		Do("wait 1");
		Assert.True(Find("Plane").transform.position.x > 4);
	}

	[Fact]
	public void PalletsRunTheHeliAndLiftThePlayer() {
		Do("play", "touch Pallet");
		Assert.Equal("rotor", Playing("Huey"));
		Do("leave Pallet");
		Assert.Null(Playing("Huey"));
		Do("touch MovingPallet", "send MovingPallet Elevate", "wait 1");
		Assert.True(Find("MovingPallet").transform.position.y > 4);
		Do("leave MovingPallet", "wait 1");
		Assert.Equal(0f, Find("MovingPallet").transform.position.y);
	}

	[Fact]
	public void RocketCountsDownAndLiftsOff() {
		Do("play", "touch Rocket");
		Assert.Equal("10", Text("CountingLabel"));
		// The countdown starts at 10: the rocket is still on the ground at 9.9 s, rising by 10.1 s
		// and destroyed by 12.1 s.
		Do("wait 9.9");
		Assert.Equal(0f, Find("Rocket").transform.position.y);
		Do("wait 0.2");
		Assert.True(Find("Rocket").transform.position.y > 0);
		Do("wait 2");
		Assert.Null(Find("Rocket"));
	}

	[Fact]
	public void PowerBoxTurnsTheLightsOut() {
		Do("play", "touch PowerBox");
		Assert.Equal("NightSky", RenderSettings.skybox.name);
		Do("wait 3");
		Assert.Equal(0.25f, Find("Light").GetComponent<Light>().intensity);
		Assert.True(RenderSettings.ambientLight.r < 0.5f);
	}

	[Fact]
	public void FireRainsForTwentySeconds() {
		Do("play", "button FireButton");
		Assert.True(Shown("FireRain"));
		Assert.Equal("NightSky", RenderSettings.skybox.name);
		Do("wait 20");
		Assert.False(Shown("FireRain"));
		Assert.Equal("DaySky", RenderSettings.skybox.name);
	}

	[Fact]
	public void ObjectsOutOfViewAreHidden() {
		// Hiding happens between 0.4 s and 0.6 s after the view goes off, while coming back into
		// view restores the renderer and collider at once.
		Do("play", "view Lamp off", "wait 0.4");
		Assert.True(Find("LampLight").renderer.enabled);
		Do("wait 0.2");
		Assert.False(Find("LampLight").renderer.enabled);
		Assert.False(Find("Lamp").collider.enabled);
		Do("view Lamp on");
		Assert.True(Find("LampLight").renderer.enabled);
		Assert.True(Find("Lamp").collider.enabled);
	}

	[Fact]
	public void EffectsAreRemovedAfterSevenSeconds() {
		Do("play", "wait 6.9");
		Assert.NotNull(Find("Effect"));
		Do("wait 0.2");
		Assert.Null(Find("Effect"));
	}

	[Fact]
	public void SoundsFollowTheRound() {
		Do("play", "wait 2");
		Assert.Contains("play backgroundMusics0", Engine.log);
		Assert.Contains("play startingClips0", Engine.log);
		SoundManager sounds = SoundManager.SharedController();
		// Background volume reads 0.2 at 2 s and 0.4 at 3 s into the round.
		Assert.Equal(0.2f, sounds.backgroundSource.volume);
		Do("wait 1");
		Assert.Equal(0.4f, sounds.backgroundSource.volume);
		Do("touch tree");
		Assert.Equal("treeSound", sounds.hitSource.clip.name);
		Engine.log.Clear();
		// With the log cleared at about 3 s, the next 120 s cross into the round's last minute,
		// and lastMinClip must be logged exactly once in that span.
		Do("wait 120");
		Assert.Single(Engine.log, "play lastMinClip");
		Assert.Contains("play goatSounds1", Engine.log);
		Assert.Contains("play goatSounds0", Engine.log);
		Do("play");
		Assert.Contains("play backgroundMusics1", Engine.log);
	}

	[Fact]
	public void EnergyBarsFollowTheLevel() {
		// A total score of 5000 shows six energy bars, against one in the free round that
		// FreeRoundStartsWithTheClockBombsKillsAndEnergy plays.
		Controller.SharedController().SetTotalScore(5000);
		Do("play");
		Assert.True(Shown("Energy6"));
		Assert.False(Shown("Energy7"));
		Assert.Equal("GreenBar", Find("Energy6").GetComponent<UISprite>().spriteName);
	}

	[Fact]
	public void ShareOpensTheSheetOnIPhoneOnly() {
		Engine.log.Clear();
		Do("send ShareController ShowView hi");
		Assert.Empty(Engine.log);
		Engine.platform = RuntimePlatform.IPhonePlayer;
		Do("send ShareController ShowView hi");
		Assert.Contains("share sheet from ShareController: hi", Engine.log);
	}
}
