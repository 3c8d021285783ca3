/*
 * Four xUnit cases, each begun by HostTest in the main menu, drive the host with command strings
 * through Do and Hits, then read UILabel texts, visibility, PlayerPrefs and Engine.log. Results
 * depend on the simulated clock that wait commands advance, so the order and length of the waits
 * carry the meaning of each case.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the jobs rest on: mission paths, the bomb limit and the purchase record, the controls'
/// guards, and the explosion effect's timing.
/// </summary>
public class FaultTests : HostTest {
	[Fact]
	public void MissionTimeOutFailsAndLaterHitsDoNotComplete() {
		Do("mission 1 2", "send MissionStartWindow StartPressed", "touch Barrel6", "wait 1");
		Hits("Barrel7", 8);
		// The 1 s wait after Barrel6 and eight 1 s hits make 9 s; adding 72 gives 81 s after
		// StartPressed, past the 01:20 mission clock while still one barrel short of 10.
		Do("wait 72");
		Assert.Equal("Mission\nFailed", Text("MissionEndTitleLabel"));
		Assert.False(Shown("MiddleStar"));
		Assert.Equal(0, PlayerPrefs.GetInt("Stars1_2"));
		Hits("Barrel7", 1);
		Assert.Equal("Mission\nFailed", Text("MissionEndTitleLabel"));
		Assert.Equal(0, PlayerPrefs.GetInt("UnlockedMission1"));

		Do("mission 3 12", "send MissionStartWindow StartPressed");
		Assert.Equal("Smash 60 Box", Text("MissionMessageLabel"));
		GameController.SharedController().EndMissions(true);
		Assert.Contains("GameCenter.SubmitAchievement grp.com.alien.simulator.citysmash", Engine.log);
		Assert.Equal(13, PlayerPrefs.GetInt("UnlockedMission3"));
	}

	[Fact]
	public void BombsAreLimitedUnlessTheStoreRecordedAPurchase() {
		Do("play");
		for (int i = 0; i < 4; i++) Do("key B", "wait 3.1");
		Do("key B");
		Assert.Equal("Sorry, you only get\n 4 per round", Text("CountingLabel"));
		Do("wait 1");
		Assert.Equal(string.Empty, Text("CountingLabel"));

		PlayerPrefs.SetInt("UnlimitedDynamitePurchased", 1);
		Do("play");
		Assert.Equal("8", Text("BombsLabel"));
		Assert.Equal("03:59", Text("TimeLabel"));
	}

	[Fact]
	public void ControlsAreIgnoredWhilePausedLoadingExplodingOrDead() {
		Do("play");
		GameController.SharedController().pausePanel.SetActive(true);
		Do("button BombButton");
		Assert.Equal("4", Text("BombsLabel"));
		GameController.SharedController().pausePanel.SetActive(false);

		Do("touch Explosive", "key RIGHT");
		Assert.NotEqual("attack", Playing("Goat"));

		Do("wait 181", "key UP", "stick 0 1", "wait 0.2");
		Assert.Equal(Vector3.zero.ToString(), Find("Goat").transform.position.ToString());

		Engine.platform = RuntimePlatform.Android;
		Do("play", "button JumpButton", "stick 0 1", "wait 0.2");
		Assert.Equal(Vector3.zero.ToString(), Find("Goat").transform.position.ToString());
	}

	[Fact]
	public void ASecondExplosionWithinThreeSecondsStaysShown() {
		// The bomb drops at 0 s, the Explosive is touched at 1.5 s and the bomb goes off at 3 s;
		// at 5 s the first blast's 3 s display has ended, but the second's runs to 6 s, so the
		// effect is still shown.
		Do("play", "key B", "wait 1.5", "touch Explosive", "wait 1.5", "wait 2");
		Assert.True(Shown("ExplosionEffect"));
		Do("wait 1");
		Assert.False(Shown("ExplosionEffect"));
	}
}
