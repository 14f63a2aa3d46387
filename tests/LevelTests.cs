/*
 * Each test here starts from a fresh title through the shared base, whose constructor resets the
 * static counters and gives the run its own PlayerPrefs file; the base class also disables
 * parallel runs because the game keeps its state in statics. A test reaches the level with Level
 * or Throw, then drives the host with tap, wait, tilt, hit, key and background commands. It checks
 * the captured log, the object states and the positions. Some tests set ScoreManager and
 * Ball_Controller statics directly, or call ScoreManager methods, to reach caps, floors and game
 * over without playing through.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class LevelTests : Game
{
	/// <summary>
	/// Checks three signs of a pause at once: time scale 0 against 1, the backdrop shown, and the
	/// popup at the origin against parked at (0, 10, 0).
	/// </summary>
	static void AssertPaused(bool paused)
	{
		Assert.Equal(paused ? 0 : 1, Time.timeScale);
		Assert.Equal(paused, Get("PauseBackdrop").activeSelf);
		Assert.Equal(paused ? "(0, 0, 0)" : "(0, 10, 0)", Position("PausePopup"));
	}

	[Fact]
	public void CountdownThenEnemiesRefereeAndPauseButtonStart()
	{
		string log = Level();
		Assert.Contains("audio BG_AudioSource plays LevelMusic at volume 0.3", log);
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		Assert.False(Get("PauseButton").activeSelf);
		// Level has already waited 0.6 s, so after 4.2 s more the countdown is still running. The
		// pattern [^$]* crosses newlines, so the match only checks the order of the four texts.
		log = Play("wait 4.2");
		Assert.Matches("Countdown \"3\"[^$]*Countdown \"2\"[^$]*Countdown \"1\"[^$]*Countdown \"go!!\"", log);
		Assert.DoesNotContain("Enemy1 Running", log);
		// The extra 0.2 s passes the 4.3 s end of the countdown, which starts the enemies and
		// shows the pause button.
		log = Play("wait 0.2");
		Assert.Contains("anim Enemy1 Running", log);
		Assert.True(Get("PauseButton").activeSelf);
		Assert.False(Get("Countdown").activeSelf);
	}

	[Fact]
	public void MusicOffKeepsTheLevelMusicFromStarting()
	{
		// On the title, Action_BG mutes the music, so the level never logs its music starting.
		Play("tap Action_BG");
		Assert.DoesNotContain("LevelMusic", Level());
	}

	[Fact]
	public void EnemiesRunUpKickAndTheLeaverIsReplacedAndHidden()
	{
		Level();
		string log = Play("wait 4.5");
		Assert.Contains("anim Enemy5 Running", log);
		Assert.Contains("audio Fx_AudioSource plays FootSteps", log);
		log = Play("wait 2");
		// Fixes the order of the kick: the next runner lifts its feet, then the kick sound plays,
		// then Enemy1 kicks from KickSpot. The queue moves up one slot and Enemy6 is brought in.
		Assert.Matches("Enemy5 FeetUpDown[^$]*Fx_AudioSource plays Kick[^$]*Enemy1 Kick", log);
		Assert.Equal(Position("KickSpot"), Position("Enemy1"));
		Assert.Equal(Position("Slot1"), Position("Enemy2"));
		Assert.True(Get("Enemy6").activeSelf);
		log = Play("wait 4.9");
		Assert.Contains("anim Enemy2 Kick", log);
		Assert.False(Get("Enemy1").activeSelf);

		// With one spare enemy, the leaver is back in the queue before its exit walk ends.
		Restart();
		Level();
		// Both free lists lose the same index so they stay the same length, which leaves a single
		// spare enemy.
		EnemyController.Instance.FreeEnemyList.RemoveAt(1);
		EnemyController.Instance.FreeEnemyAnimatorList.RemoveAt(1);
		// 11.4 s is the 4.5 + 2 + 4.9 s of the run above, the moment Enemy1 was hidden there.
		Play("wait 11.4");
		Assert.Contains(Get("Enemy1"), EnemyController.Instance.UseEnemyList);
		Assert.True(Get("Enemy1").activeSelf);
	}

	[Fact]
	public void KickThrowsAPooledBallAtATarget()
	{
		Throw();
		// Single fails unless exactly one ball is in use after the first kick, and that ball has
		// left the BallList pool.
		GameObject ball = Ball_Controller.Instance.UseBallList.Single();
		Assert.True(ball.activeSelf);
		Assert.DoesNotContain(ball, Ball_Controller.Instance.BallList);
		Assert.True(ball.GetComponent<Collider>().enabled);
		Assert.Equal(1, ball.GetComponent<Renderer>().material.color.a);
		Vector3 target = Ball_Controller.Instance.BallHitPosArr[Ball_Controller.Instance.rndPos].localPosition;
		// The z velocity is the target's z times 12 times the fixed step, checked to 3 decimals. A
		// target z of 10 with a 0.02 s step gives 2.4.
		Assert.Equal(target.z * 12 * Time.fixedDeltaTime, ball.GetComponent<Rigidbody>().velocity.z, 3);
	}

	[Fact]
	public void TiltLeansRightLeftAndBackToTheMiddleOnlyOnAChange()
	{
		Level();
		string log = Play("tilt 0.5", "wait 0.5", "tilt -0.5", "wait 0.5", "tilt 0", "wait 0.5");
		Assert.Matches("MainPlayer RightSide[^$]*MainPlayer LeftSide[^$]*MainPlayer MiddleLoop", log);
		// Exactly three MainPlayer animations means the waits between tilts never replay the
		// current lean.
		Assert.Equal(3, Regex.Matches(log, "anim MainPlayer").Count);
	}

	[Fact]
	public void LeanThresholdsLieBeyondAQuarter()
	{
		Level();
		// 0.25 keeps the middle pose and 0.26 leans, on both sides, so a lean needs a tilt beyond
		// a quarter.
		foreach ((string tilt, string state) in new[] { ("0.25", "MiddleLoop"), ("0.26", "RightSide"), ("-0.25", "MiddleLoop"), ("-0.26", "LeftSide") })
		{
			Play("tilt " + tilt, "wait 0.1");
			Assert.Equal(state, Get("MainPlayer").GetComponent<Animator>().state);
		}
	}

	[Fact]
	public void HeaderScoresTheStreakPopsUpAndReturnsTheBallAndEverySecondOneIsCheered()
	{
		Throw();
		GameObject ball = Ball_Controller.Instance.UseBallList[0];
		// Tilting right just before the header is what selects RightHit.
		string log = Play("tilt 0.5", "wait 0.1", "hit Head");
		Assert.Matches("particle HeadParticle[^$]*anim MainPlayer RightHit[^$]*audio SFX_Heat plays", log);
		Assert.Contains("text Score \"5\"", log);
		Assert.Contains("text Popup1 \"+5\"", log);
		// Popup spots are numbered from 1, so target index rndPos maps to PopupSpot rndPos + 1.
		Assert.Equal(Position("PopupSpot" + (Ball_Controller.Instance.rndPos + 1)), Position("Popup1"));
		Assert.DoesNotContain("CheerVoice", log);
		Play("wait 1.1");
		Assert.False(Get("Popup1").activeSelf);
		Assert.False(ball.activeSelf);
		Assert.Contains(ball, Ball_Controller.Instance.BallList);

		log = Play("wait 2", "hit Head");
		// The second header in a row adds 10, so the score goes 5 then 15. Each header in a streak
		// is worth 5 more than the last.
		Assert.Contains("text Score \"15\"", log);
		Assert.Contains("plays CheerVoice", log);
	}

	[Fact]
	public void StreakIsCappedAt25AndEveryFifthThrowSpeedsTheEnemiesUp()
	{
		Level();
		ScoreManager.maxScoreCount = 30;
		Ball_Controller.NoOfThrowBall = 4;
		// A streak count of 30 still scores 25, and with four throws counted the enemy speed stays
		// at 2.
		ScoreManager.Instance.IncreaseScore();
		Assert.Equal(25, ScoreManager.Score);
		Assert.Equal(2, EnemyController.speed);

		// The popup goes back to the pool after a second.
		Play("wait 1.1");
		Ball_Controller.NoOfThrowBall = 5;
		// With five throws counted, each score step lowers the speed: 1.5 drops by 0.1, 0.8 drops
		// by 0.05, and 0.5 does not change.
		foreach ((float before, float after) in new[] { (1.5f, 1.4f), (0.8f, 0.75f), (0.5f, 0.5f) })
		{
			EnemyController.speed = before;
			ScoreManager.Instance.IncreaseScore();
			Assert.Equal(after, EnemyController.speed, 4);
		}
	}

	[Fact]
	public void ShoeOnTheHeadResetsTheStreakAndCostsALife()
	{
		// ShoeInFlight keeps heading balls, a second apart, until the Shoe becomes active.
		ShoeInFlight();
		ScoreManager.maxScoreCount = 10;
		// Hitting the head with the shoe resets the streak and takes the first life, but scores
		// nothing.
		string log = Play("hit Head Shoe");
		Assert.Equal(0, ScoreManager.maxScoreCount);
		Assert.False(Get("Life1").activeSelf);
		Assert.Contains("particle LifeParticle1", log);
		Assert.DoesNotContain("text Score", log);
	}

	[Fact]
	public void ShoeThroughTheMissBoxCostsNoLife()
	{
		ShoeInFlight();
		// The shoe only plays the pass sound when it goes through the miss box; no life is lost.
		Assert.Contains("SFX_BallPass plays", Play("hit BoxCollider Shoe"));
		Assert.True(Get("Life1").activeSelf);
	}

	[Fact]
	public void MissResetsTheStreakCostsALifeAndReturnsTheBallAndEverySecondOneGetsAVoice()
	{
		Throw();
		GameObject ball = Ball_Controller.Instance.UseBallList[0];
		ScoreManager.maxScoreCount = 10;
		string log = Play("hit BoxCollider");
		Assert.Contains("audio SFX_BallPass plays", log);
		Assert.DoesNotContain("MissVoice", log);
		Assert.Equal(0, ScoreManager.maxScoreCount);
		Assert.False(Get("Life1").activeSelf);
		// A missed ball stays visible for about half a second: it is still active at 0.45 s and
		// back in the pool by 0.55 s.
		Play("wait 0.45");
		Assert.True(ball.activeSelf);
		Play("wait 0.1");
		Assert.False(ball.activeSelf);
		Assert.Contains(ball, Ball_Controller.Instance.BallList);
		// Only the second miss plays the miss voice.
		Assert.Contains("plays MissVoice", Play("wait 3", "hit BoxCollider"));

		// Effects turned off before a restart keep the miss silent.
		Play("tap Action_VocalSound");
		// The effects setting is saved to this test's prefs file, so after Restart the pass sound
		// plays at volume 0.
		Restart();
		Throw();
		Assert.Contains("audio SFX_BallPass plays BallPass at volume 0", Play("hit BoxCollider"));
	}

	[Fact]
	public void EachLostLifeHidesOneAndOnlyTheLastEndsTheGameKeepingABetterHighScore()
	{
		PlayerPrefs.SetInt("HS1", 100);
		Level();
		ScoreManager.Score = 5;
		// Each call hides the next life in order: two calls hide Life1 and Life2 and leave Life3.
		ScoreManager.Instance.HideDisplayObject();
		ScoreManager.Instance.HideDisplayObject();
		Assert.False(Get("Life2").activeSelf);
		Assert.True(Get("Life3").activeSelf);
		Assert.False(Get("FailedBackdrop").activeSelf);
		Assert.Equal(1, Time.timeScale);
		// The third call ends the game. A score of 5 does not replace the stored 100, so both the
		// saved value and the shown high score stay at 100.
		ScoreManager.Instance.HideDisplayObject();
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(100, PlayerPrefs.GetInt("HS1"));
		Assert.Equal("100", Get("HighScore").GetComponent<TextMesh>().text);
		Assert.Equal("5", Get("YourScore").GetComponent<TextMesh>().text);
	}

	[Fact]
	public void ThirdLostLifeEndsTheGameSavesTheHighScoreAndShowsTheInterstitial()
	{
		Throw();
		Play("hit Head", "wait 3");
		string log = Play("hit BoxCollider", "hit BoxCollider", "hit BoxCollider");
		// Each test starts with an empty prefs file, so the first game over saves its 5 as the
		// high score.
		Assert.Equal(5, PlayerPrefs.GetInt("HS1"));
		Assert.Contains("text YourScore \"5\"", log);
		Assert.Contains("text HighScore \"5\"", log);
		Assert.Equal(0, Time.timeScale);
		Assert.True(Get("FailedBackdrop").activeSelf);
		// The failed popup is in place by 0.4 s, but the interstitial only shows between 0.4 and
		// 0.9 s after game over.
		Assert.DoesNotContain("interstitial", Play("wait 0.4"));
		Assert.Equal("(0, 0, 0)", Position("FailedPopup"));
		Assert.Contains("interstitial shown", Play("wait 0.5"));

		// Closing the failed popup parks it again and restarts time.
		Play("tap FailedPopupClose", "wait 0.8");
		Assert.Equal("(0, 10, 0)", Position("FailedPopup"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void EscapeDoesNothingBeforeTheCountdownEndsAndGoesHomeAfterGameOver()
	{
		Level();
		// Escape before the countdown ends does not pause. After game over, Escape loads level 1.
		Play("key Escape", "wait 0.3");
		AssertPaused(false);
		for (int i = 0; i < 3; i++)
			ScoreManager.Instance.HideDisplayObject();
		Assert.Contains("level 1 loaded", Play("key Escape"));
	}

	[Fact]
	public void PauseAndResumeByButtonOrEscape()
	{
		Level();
		Play("wait 4.5");
		// Pause and resume work the same through the buttons or the Escape key. The waits give the
		// popup time to reach its place before each check.
		foreach ((string pause, string resume) in new[] { ("tap Action_PauseButton", "tap Action_ResumeButton"), ("key Escape", "key Escape") })
		{
			Play(pause, "wait 0.2");
			AssertPaused(true);
			Play(resume, "wait 0.3");
			AssertPaused(false);
		}
	}

	[Fact]
	public void LevelSoundButtonsMuteWithUIManagersTextures()
	{
		Level();
		Assert.Equal("MusicOn", Texture("MusicButton"));
		// The level's own sound buttons zero both volumes and swap to the same Off textures the
		// title uses.
		Play("tap Action_BGSound", "tap Action_VocalSound");
		Assert.Equal(0, SoundManager._Instance.BG_AudioSource.volume);
		Assert.Equal(0, SoundManager._Instance.Fx_AudioSource.volume);
		Assert.Equal("MusicOff", Texture("MusicButton"));
		Assert.Equal("VocalOff", Texture("VocalButton"));
	}

	[Fact]
	public void ReplayStartsTheLevelAnewAndHomeLoadsTheTitle()
	{
		Throw();
		Play("hit Head");
		// Replay reloads level 2 and puts the score back to 0.
		string log = Play("tap Action_Replay", "wait 0.1");
		Assert.Contains("level 2 loaded", log);
		Assert.Contains("text Score \"0\"", log);
		Assert.Equal(0, ScoreManager.Score);
		// Going home from a pause loads level 1 with time running again, even though the pause had
		// stopped it.
		log = Play("tap Action_PauseButton", "tap Action_Home", "wait 0.1");
		Assert.Contains("level 1 loaded", log);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void GoingToTheBackgroundShowsThePausePopupAndStopsTime()
	{
		Level();
		// Going to the background pauses the game the same way the pause button does.
		Play("wait 4.5", "background");
		AssertPaused(true);
	}

	[Fact]
	public void RefereeCallsAgainAndAgain()
	{
		Level();
		string log = Play("wait 20");
		// In 20 s the referee calls at least twice.
		Assert.True(Regex.Matches(log, "anim Referee call").Count >= 2);
		Assert.Contains("plays RefereeVoice", log);
	}

	[Fact]
	public void PauseButtonClickPausesAudioAndCoversTheScreen()
	{
		Level();
		Play("wait 4.5");
		// The flag is set before the click; the click's pause sequence clears it within the
		// second.
		MainGameScript.isPause = true;
		Assert.Contains("audio listener paused", Play("click PauseButton"));
		Assert.NotEqual("(1, 1, 1)", Get("PauseButton").transform.localScale.ToString());
		Play("wait 1");
		Assert.False(MainGameScript.isPause);
		Assert.True(Get("PauseQuad").activeSelf);
		// After the pulse, the pause quad is at full size, the pause button is hidden and can no
		// longer be clicked, and the resume button can.
		Assert.Equal("(1, 1, 1)", Get("PauseQuad").transform.localScale.ToString());
		Assert.False(Get("PauseButton").GetComponent<MeshCollider>().enabled);
		Assert.True(Get("ResumeButton").GetComponent<MeshCollider>().enabled);
		Assert.False(Get("PauseButton").GetComponent<MeshRenderer>().enabled);
	}

	[Fact]
	public void HomeButtonClickPulsesGrowsTheQuadAndLoadsTheTitleWithTimeRunning()
	{
		Level();
		// The home click disables the button at once. The button grows by 0.3 s, the quad is
		// flipped to a negative x scale by 1.3 s, and level 0 loads by 1.9 s with time running.
		Play("tap Action_PauseButton", "click HomeButton", "wait 0.3");
		Assert.False(Get("HomeButton").GetComponent<MeshCollider>().enabled);
		Assert.True(Get("HomeButton").transform.localScale.x > 1);
		Play("wait 1");
		Assert.True(Get("HomeQuad").transform.localScale.x < 0);
		Assert.Contains("level 0 loaded", Play("wait 0.6"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void RepositionScalesXByTheAspectOverOneAndAHalf()
	{
		Level();
		// The expected x is -3 times the aspect over 1.5. With the 1920 by 1080 screen this test
		// uses, that is -3 × 1.7778 / 1.5 ≈ -3.556.
		Assert.Equal(-3 * (1920f / 1080) / 1.5f, Get("HomeButton").transform.localPosition.x, 3);
	}
}
