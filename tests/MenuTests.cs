/*
 * Covers the menu scenes: the splash timer, the village drop-down, settings, exit and name panels,
 * audio sliders, the first-play and returning-player routes, and the level-selection buttons,
 * checking the active scene, panel visibility and the engine log.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void SplashOpensTheVillageAfterTwoSeconds()
	{
		Open("Loading");
		// The splash changes scene between 1.9 and 2.1 seconds.
		Do("wait 1.9");
		Assert.Equal("Loading", Scene);
		Do("wait 0.2");
		Assert.Equal("Village", Scene);
	}

	[Fact]
	public void DropDownOpensByItselfTogglesAndLeadsToThePanels()
	{
		Open("Village");
		// While the drop-down animates in, its button stays non-interactive; a later click flips
		// both the animator state and the button sprite.
		Do("wait 0.55");
		Assert.Equal("MainPanel", Get<Animator>("DropDownPanel").state);
		Assert.False(Get<Button>("DropDownButton").interactable);
		Do("wait 1");
		Assert.Equal("Push Up", Get<Image>("DropDownButton").sprite.name);
		Do("click DropDownButton", "wait 1.1");
		Assert.Equal("MainPanelR", Get<Animator>("DropDownPanel").state);
		Assert.Equal("Pull Down", Get<Image>("DropDownButton").sprite.name);

		Do("click Settings", "wait 1.1");
		Assert.True(Shown("SettingPanel"));
		Assert.False(Shown("MainPanel"));
		Do("click SettingsBack");
		Assert.False(Shown("SettingPanel"));
		Assert.True(Shown("MainPanel") && Shown("DropDownPanel"));

		Do("key Escape", "wait 1.1", "click ExitYes");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void HoldingEscapeOpensExitOnce()
	{
		Open("Village");
		Do("wait 2");
		// The log is cleared after the menu settles so only the held Escape's sounds are counted;
		// one ButtonStart means the exit prompt opened once.
		Engine.log.Clear();
		Input.held.Add(KeyCode.Escape);
		Do("key Escape", "wait 0.5");
		Input.held.Clear();
		Assert.Equal(1, Logged("Sound: ButtonStart"));
	}

	[Fact]
	public void SlidersSetTheMusicSourceAndLaterSounds()
	{
		Open("Village");
		Do("click Settings", "wait 1.1", "type MusicSlider 0.5", "type SoundSlider 0.5", "click SettingsBack");
		// A music slider of 0.5 gives the source volume 0.4, while the sound slider's 0.5 appears
		// unchanged in later sound logs.
		Assert.Equal(0.4f, Get<AudioSource>("Music").volume, 3);
		Assert.Contains(Engine.log, l => l.StartsWith("Sound: ButtonStart") && l.Contains(" volume 0.5 at"));
		// This line has no assertion; it relies on Dispose finding no engine errors.
		Do("click Settings", "wait 1.1", "type MusicSlider 0.7", "type SoundSlider 0.9");
	}

	[Fact]
	public void FirstPlayAsksForANameRefusesAnEmptyOneAndStartsTheTutorial()
	{
		Open("Village");
		Do("click Play");
		Assert.True(Shown("NamePanel"));
		Assert.Equal(1, Logged("Ads: interstitial 0"));
		// An empty name is neither saved nor acted on, so the scene stays Village.
		Do("click EnterName");
		Assert.Equal("", PlayerPrefs.GetString("Name"));
		Assert.Equal("Village", Scene);
		Do("type NameInput Arthur", "click EnterName");
		Assert.Equal("Arthur", PlayerPrefs.GetString("Name"));
		Assert.Equal("Tutorial", Scene);
	}

	[Fact]
	public void PlayAfterTheTutorialOpensLevelSelectionWithoutAdsOnceNoAdsIsBought()
	{
		PlayerPrefs.SetString("Name", "Arthur");
		PlayerPrefs.SetInt("Tutorial", 1);
		SIS.DBManager.SetPurchase("no_ads", 1);
		Open("Village");
		Do("click Play");
		Assert.Equal("LevelSelection", Scene);
		Assert.Equal(0, Logged("Ads: interstitial"));
	}

	[Fact]
	public void ArenaButtonHidesItsPanelAndLoadsTheArenaAfterTwoSeconds()
	{
		Open("LevelSelection");
		// Rate and More each log one store link.
		Do("click Rate", "click More", "click Arena2");
		Assert.Equal(2, Logged("Open URL: https://play.google.com/store/"));
		Assert.False(Shown("ArenaPanel"));
		Do("wait 1.9");
		Assert.Equal("LevelSelection", Scene);
		Do("wait 0.2");
		Assert.Equal("Arena2", Scene);
	}
}
