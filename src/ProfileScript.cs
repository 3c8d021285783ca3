/*
 * Fills the profile labels from the Controller and KTGameCenter instances when they exist. The
 * buttons play a sound and a named animation on goatAnim, then return it to idle once the clip
 * ends.
 */
using UnityEngine;
using System.Collections;

public class ProfileScript : MonoBehaviour
{
	public UILabel totalKillsLabel;
	public UILabel totalKillsWorldRankLabel;
	public UILabel totalScoreLabel;
	public UILabel totalScoreWorldRankLabel;
	public UILabel highScoreLabel;
	public UILabel highScoreWorldRankLabel;
	public UILabel goatLevelLabel;
	public Animation goatAnim;
	public AudioClip clip1;
	public AudioClip clip2;

	// Use this for initialization
	void Start()
	{
		UpdateRanks();

	}

	public void UpdateRanks()
	{
		// Each source is checked on its own, so stats still show when ranks are missing; labels of
		// a missing source keep their previous text.
		if (Controller.SharedController())
		{
			totalKillsLabel.text = "Total Kills: " + Controller.SharedController().GetTotalKills();
			totalScoreLabel.text = "Total Score: " + Controller.SharedController().GetTotalScore();
			highScoreLabel.text = "High Score: " + Controller.SharedController().GetHighScore();
			goatLevelLabel.text = "Your Alien is Level: " + Controller.SharedController().GetLevel().ToString();
		}

		if (KTGameCenter.SharedCenter())
		{
			totalKillsWorldRankLabel.text = "World Rank: " + KTGameCenter.SharedCenter().killingsRank.ToString();
			totalScoreWorldRankLabel.text = "World Rank: " + KTGameCenter.SharedCenter().totalScoreRank.ToString();
			highScoreWorldRankLabel.text = "World Rank: " + KTGameCenter.SharedCenter().highScoreRank.ToString();
		}
	}

	/// <summary>
	/// Buttons 2 and 3 share clip2. Button 4 plays no sound and leaves any current audio running.
	/// </summary>
	public void Anim1Pressed()
	{
		goatAnim.GetComponent<AudioSource>().Stop();
		goatAnim.GetComponent<AudioSource>().clip = clip1;
		goatAnim.GetComponent<AudioSource>().Play();
		PlayAnim("roar");
	}

	public void Anim2Pressed()
	{
		goatAnim.GetComponent<AudioSource>().Stop();
		goatAnim.GetComponent<AudioSource>().clip = clip2;
		goatAnim.GetComponent<AudioSource>().Play();
		PlayAnim("getHit");
	}

	public void Anim3Pressed()
	{
		goatAnim.GetComponent<AudioSource>().Stop();
		goatAnim.GetComponent<AudioSource>().clip = clip2;
		goatAnim.GetComponent<AudioSource>().Play();
		PlayAnim("standBiteAttack");
	}

	public void Anim4Pressed()
	{
		PlayAnim("tailAttackCombo");
	}

	void PlayAnim(string animName)
	{
		// Stopping by name halts the earlier idle return, which was started by name below.
		StopCoroutine("ReturnToIdle");
		goatAnim.Stop();
		goatAnim.Play(animName);
		// The coroutine is started by name so StopCoroutine can cancel it. The delay is the clip
		// length, so a 1.5 s clip returns to idle after 1.5 s.
		StartCoroutine("ReturnToIdle", goatAnim.GetClip(animName).length);
	}

	IEnumerator ReturnToIdle(float delay)
	{
		yield return new WaitForSeconds(delay);
		goatAnim.Play("idle");
	}
}
