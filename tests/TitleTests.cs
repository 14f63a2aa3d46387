/*
 * Tests the title scene, which each test gets freshly from the base constructor. They cover the
 * timed intro of music, net animation, voice and camera, followed at about eight seconds by the
 * promotion and UI. Further tests cover the play button's delayed level load, the language menu
 * and the sound toggles saved under the AudioBG and AudioPlayer prefs. The rest check how those
 * toggles survive a restart, the shop's slide and backdrop, the purchase callback greying the
 * button, and the endless sky rotation.
 */
using System.Text.RegularExpressions;
using AIS;
using UnityEngine;
using Xunit;

public class TitleTests : Game
{
	[Fact]
	public void TitleStartsTheMusicCameraNetVoiceAndAtEightSecondsThePromotionAndButtons()
	{
		Assert.Contains("audio BG_AudioSource plays TitleMusic at volume 0.3", All);
		// Nothing from the net plays in the first 1.9 s. By 7.9 s the net has played and the voice
		// started, but the UI stays hidden until 8.1 s.
		Assert.DoesNotContain("Take 001 0", Play("wait 1.9"));
		string log = Play("wait 6");
		Assert.Contains("anim Net Take 001 0", log);
		Assert.Contains("audio Vocal_AudioSource plays TitleVoice", log);
		Assert.Equal("(0.04, -0.15, -0.2)", Position("Camera"));
		Assert.False(Get("UI").activeSelf);
		Assert.Contains("start promotion shown", Play("wait 0.2"));
		Assert.True(Get("UI").activeSelf);
		Assert.True(Get("TitleEnglish").activeSelf);
		Assert.False(Get("TitleArabic").activeSelf);
	}

	[Fact]
	public void PlayButtonLoadsTheLevelHalfASecondLater()
	{
		// The click disables the play button's collider at once. The level loads between 0.45 and
		// 0.55 s after the tap.
		string log = Play("tap Action_PlayButton", "wait 0.45");
		Assert.Contains("one shot ButtonClick", log);
		Assert.False(Get("PlayButton").GetComponent<BoxCollider>().enabled);
		Assert.DoesNotContain("level 2 loaded", log);
		Assert.Contains("level 2 loaded", Play("wait 0.1"));
	}

	[Fact]
	public void LanguageMenuSwitchesTheTitle()
	{
		Assert.Contains("language menu open", Play("tap Action_Loclization"));
		Play("language French");
		Assert.True(Get("TitleFrench").activeSelf);
		Assert.False(Get("TitleEnglish").activeSelf);
	}

	[Fact]
	public void AnUnknownLanguageFallsBackToTheEnglishTitle()
	{
		// Choosing an unknown language after French shows the English title again and hides the
		// French one.
		Play("tap Action_Loclization", "language French", "tap Action_Loclization", "language Unknown");
		Assert.True(Get("TitleEnglish").activeSelf);
		Assert.False(Get("TitleFrench").activeSelf);
	}

	[Fact]
	public void SoundButtonsMuteSaveAndSwapTexturesAndTheTitleVoiceNeedsEffects()
	{
		SoundManager sound = SoundManager._Instance;
		// Each toggle is pressed twice. Muting zeroes the volumes and saves 0; unmuting brings the
		// ambiance back to 0.3 and the heat effect to 1, and saves 1.
		Play("tap Action_BG");
		Assert.Equal(0, sound.BG_AudioSource.volume);
		Assert.Equal(0, sound.Gardan_Ambiance.volume);
		Assert.Equal(0, PlayerPrefs.GetInt("AudioBG"));
		Assert.Equal("MusicOff", Texture("MusicButton"));
		Play("tap Action_BG");
		Assert.Equal(0.3f, sound.Gardan_Ambiance.volume);
		Assert.Equal(1, PlayerPrefs.GetInt("AudioBG"));
		Assert.Equal("MusicOn", Texture("MusicButton"));

		Play("tap Action_Vocal");
		Assert.Equal(0, sound.Vocal_AudioSource.volume);
		Assert.Equal(0, PlayerPrefs.GetInt("AudioPlayer"));
		Assert.Equal("VocalOff", Texture("VocalButton"));
		// With effects off, tapping the title plays no voice.
		Assert.DoesNotContain("TitleVoice", Play("tap Action_Title"));
		Play("tap Action_Vocal");
		Assert.Equal(1, sound.SFX_Heat.volume);
		Assert.Equal(1, PlayerPrefs.GetInt("AudioPlayer"));
		Assert.Equal("VocalOn", Texture("VocalButton"));
		Assert.Contains("plays TitleVoice", Play("tap Action_Title"));
	}

	[Fact]
	public void SoundSettingsOutliveARestartAndOneSoundManagerSurvivesSceneLoads()
	{
		Play("tap Action_BG", "tap Action_Vocal");
		// Restart reuses the same prefs file, so the saved music mute applies again.
		Restart();
		SoundManager sound = SoundManager._Instance;
		Assert.Equal(0, sound.BG_AudioSource.volume);
		Assert.Equal(1, sound.soundBG);
		Assert.Equal(1, sound.soundAll);
		Assert.Contains("level 2 loaded", Level());
		Assert.Same(sound, SoundManager._Instance);
		// Loading the level keeps the same SoundManager instance, and only one object with that
		// name exists.
		Assert.Single(Engine.Objects, go => go.name == "SoundManager");
	}

	[Fact]
	public void ShopSlidesInAndOutWithItsBackdropAndEscapeClosesItOnlyWhileOpen()
	{
		// With the shop closed, Escape does nothing, not even the click sound.
		Assert.DoesNotContain("ButtonClick", Play("key Escape"));
		Play("tap Action_OpenShopScreen", "wait 0.5");
		Assert.True(Get("ShopBackdrop").activeSelf);
		Assert.Equal("(0, 0, 0)", Position("ShopScreen"));
		Play("tap Action_CloseShopScreen", "wait 0.3");
		Assert.Equal("(0, 10, 0)", Position("ShopScreen"));
		Assert.True(Get("ShopBackdrop").activeSelf);
		// The screen is parked 0.3 s after closing, but the backdrop only hides between 0.3 and
		// 0.45 s.
		Play("wait 0.15");
		Assert.False(Get("ShopBackdrop").activeSelf);

		foreach (string close in new[] { "key Escape", "tap Action_Back" })
		{
			Play("tap Action_OpenShopScreen", "wait 0.5", close, "wait 0.5");
			Assert.Equal("(0, 10, 0)", Position("ShopScreen"));
			Assert.False(Get("ShopBackdrop").activeSelf);
		}
	}

	[Fact]
	public void TheUnpaidStoreBuysNothingAndOnlyAPurchaseSuccessGreysTheButton()
	{
		// Purchase and Restore each log one product that is not paid, and neither changes the
		// button.
		string log = Play("tap Action_PurchaseButton", "tap Action_Restore");
		MatchCollection asked = Regex.Matches(log, "billing stand-in: (\\S+) not paid");
		Assert.Equal(2, asked.Count);
		Assert.True(Get("PurchaseButton").GetComponent<BoxCollider>().enabled);
		Assert.True(Get("PriceText").GetComponent<MeshRenderer>().enabled);

		// The product id taken from the first log line is passed to the success callback. That
		// alone disables the button, swaps the price for the purchased text, and halves the art's
		// alpha.
		AISInAppManager.Instance.onProductPurchasedSuccessfully(asked[0].Groups[1].Value);
		Assert.False(Get("PurchaseButton").GetComponent<BoxCollider>().enabled);
		Assert.False(Get("PriceText").GetComponent<MeshRenderer>().enabled);
		Assert.True(Get("PurchasedText").GetComponent<MeshRenderer>().enabled);
		Assert.Equal(0.5f, Get("PurchaseButtonArt").GetComponent<Renderer>().material.color.a);
	}

	[Fact]
	public void SkyTurnsAroundYOnceInAHundredSecondsAgainAndAgain()
	{
		// After 50 s the sky's y angle is within a degree of -180. After 100 s more it is there
		// again, so it makes one full turn every 100 s.
		Play("wait 50");
		Assert.InRange(Get("Sky").transform.localEulerAngles.y, -181, -179);
		Play("wait 100");
		Assert.InRange(Get("Sky").transform.localEulerAngles.y, -181, -179);
	}
}
