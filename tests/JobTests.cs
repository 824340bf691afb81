/*
 * Drives the example scene through Scene.Load and Scene.Step, checking the printed screen lines
 * and the values left in PlayerPrefs. Each test either plays clicks through Do or sets prefs and
 * reloads so the first frame reads them. Screens come back as arrays of lines, so Contains and
 * DoesNotContain compare whole lines.
 */
using System;
using UnityEngine;
using Xunit;

// One test a job, played in the example's scene, then the rules that the jobs rest on.
// Each starts from empty prefs and a fresh scene, one at a time, as the engine's state is static.
public class JobTests {

	/// <summary>
	/// xUnit builds a new instance for each test, so this runs before every one. DeleteAll replaces
	/// only the in-memory prefs and leaves PlayerPrefs.txt alone, so values saved by earlier runs
	/// aren't read back.
	/// </summary>
	public JobTests () {
		PlayerPrefs.DeleteAll();
		Scene.Load();
	}

	// Plays the lines and returns the last one's print and screen, a line each
	static string[] Do (params string[] lines) {
		var screen = "";
		foreach (var line in lines)
			screen = Scene.Step(line);
		// Whole-line matching means "popUp" doesn't match a line like "popUpHeading: Sorry"; with
		// no lines the result is one empty string.
		return screen.Split(Environment.NewLine);
	}

	// The jobs

	[Fact]
	public void MainMenuShowsTimeCashAndQuitsOnEscape () {
		PlayerPrefs.SetFloat("level1Time", 45);
		PlayerPrefs.SetInt("PlayerCash", 500);
		// Reloaded so the new scene's first frame reads the two values set above.
		Scene.Load();
		var screen = Do("Escape");
		Assert.Contains("MainMenu", screen);
		Assert.Contains("quitPopUp", screen);
		Assert.Equal("TIME: 45 seconds", Scene.menu.levelTime.text);
		Assert.Equal("500", Scene.menu.playerCash.text);
	}

	[Fact]
	public void PlayOpensVehicleSelection () {
		var screen = Do("PlayButtonPressed");
		Assert.Contains("SoundManager: click", screen);
		Assert.DoesNotContain("crossPromotionIcon", screen);
		Assert.DoesNotContain("MainMenu", screen);
		Assert.Contains("cashContainer", screen);
		Assert.Contains("forklift1", screen);
		Assert.Contains("Ads: interstitial ad", screen);
	}

	[Fact]
	public void StoreLoadsLevel5 () {
		Assert.Contains("Loading level 5", Do("storeClicked"));
	}

	[Fact]
	public void MoreGamesShowsMoreApps () {
		Assert.Contains("Ads: more apps", Do("MoreGamesPressed"));
	}

	[Fact]
	public void FeedbackShowsRateUs () {
		Assert.Contains("Ads: rate us", Do("FeedbackPressed"));
	}

	[Fact]
	public void AppOfTheDayWithoutVideoSaysSorry () {
		var screen = Do("AppOfTheDayPressed");
		Assert.Contains("Ads: interstitial ad", screen);
		Assert.Contains("popUpHeading: Sorry", screen);
		Assert.Contains("popUpMessage: No Game Available. Please try again later!", screen);
	}

	[Fact]
	public void BuyingAVehiclePaysUnlocksAndSelectsIt () {
		PlayerPrefs.SetInt("PlayerCash", 500);
		PlayerPrefs.SetInt("vehicle2Locked", 1);
		PlayerPrefs.SetInt("vehicle2Price", 300);
		// NextPressed moves from forklift1 to forklift2, whose price line is expected to show 300.
		var screen = Do("PlayButtonPressed", "NextPressed");
		Assert.Contains("forklift2", screen);
		Assert.Contains("vehiclePrice: PRICE: 300", screen);
		screen = Do("SelectVehicleNextButtonPressed");
		Assert.Contains("SelectLevel", screen);
		// Buying takes 300 off 500, leaving 200; vehicleSelected 1 is the second forklift's index.
		Assert.Contains("playerCash: 200", screen);
		Assert.Equal(0, PlayerPrefs.GetInt("vehicle2Locked"));
		Assert.Equal(1, PlayerPrefs.GetInt("vehicleSelected"));
	}

	[Fact]
	public void BackFromVehiclesLoadsLevel0 () {
		var screen = Do("PlayButtonPressed", "SelectVehicleBackPressed");
		Assert.Contains("crossPromotionIcon", screen);
		Assert.Contains("Loading level 0", screen);
	}

	[Fact]
	public void BuyingALevelPaysUnlocksAndSelectsIt () {
		PlayerPrefs.SetInt("PlayerCash", 500);
		PlayerPrefs.SetInt("level2Locked", 1);
		PlayerPrefs.SetInt("level2Price", 200);
		PlayerPrefs.SetFloat("level2Time", 60);
		// The level arrow moves from level1 to level2, whose image, number, time and price lines
		// are expected.
		var screen = Do("PlayButtonPressed", "SelectVehicleNextButtonPressed", "SelectLevelNextArrowPressed");
		Assert.Contains("levelImage: level2", screen);
		Assert.Contains("levelNumber: LEVEL: 2", screen);
		Assert.Contains("levelTime: TIME: 60 seconds", screen);
		Assert.Contains("levelPrice: PRICE: 200", screen);
		screen = Do("SelectLevelNextButtonPressed");
		Assert.Contains("SelectControl", screen);
		Assert.Contains("Ads: video ad", screen);
		Assert.Contains("playerCash: 300", screen);
		Assert.Equal(0, PlayerPrefs.GetInt("level2Locked"));
		Assert.Equal(2, PlayerPrefs.GetInt("levelSelected"));
	}

	[Fact]
	public void BackFromLevelsShowsTheFirstForkliftAgain () {
		// The forklift2 choice is saved, yet coming back is expected to show forklift1 again.
		var screen = Do("PlayButtonPressed", "NextPressed", "SelectVehicleNextButtonPressed", "SelectLevelBackPressed");
		Assert.Equal(1, PlayerPrefs.GetInt("vehicleSelected"));
		Assert.DoesNotContain("SelectLevel", screen);
		Assert.Contains("forklift1", screen);
		Assert.DoesNotContain("forklift2", screen);
		Assert.Contains("Ads: interstitial ad", screen);
	}

	[Fact]
	public void ChoosingControlsSavesThemAndLoadsLevel1 () {
		// One arrow press moves from controls1 to controls2, saved as index 1.
		var screen = Do("PlayButtonPressed", "SelectVehicleNextButtonPressed", "SelectLevelNextButtonPressed", "SelectControlsNextArrowPressed");
		Assert.Contains("controlsImage: controls2", screen);
		screen = Do("SelectControlsNextButtonPressed");
		Assert.Contains("Loading level 1", screen);
		Assert.Equal(1, PlayerPrefs.GetInt("controlsSelected"));
		Assert.Equal(1, PlayerPrefs.GetInt("levelSelected"));
	}

	[Fact]
	public void BackFromControlsShowsLevel1Again () {
		var screen = Do("PlayButtonPressed", "SelectVehicleNextButtonPressed", "SelectLevelNextArrowPressed", "SelectLevelNextButtonPressed", "SelectControlsBackPressed");
		Assert.DoesNotContain("SelectControl", screen);
		Assert.Contains("levelImage: level1", screen);
		Assert.Contains("levelNumber: LEVEL: 1", screen);
		// level1Time was never set, so GetFloat returns 0; level 1 has no Locked pref, so no
		// levelPrice line is expected.
		Assert.Contains("levelTime: TIME: 0 seconds", screen);
		Assert.DoesNotContain(screen, line => line.StartsWith("levelPrice"));
		Assert.Contains("Ads: video ad", screen);
	}

	[Fact]
	public void MusicPlaysAndChangesSongs () {
		// Load's frame and this one both run, with song1 expected to play; each changeMusic is
		// expected to switch between the two clips.
		Assert.Contains("MusicManager: song1", Do(""));
		Assert.Contains("MusicManager: song2", Do("changeMusic"));
		Assert.Contains("MusicManager: song1", Do("changeMusic"));
	}

	[Fact]
	public void TrophyTurnsHalfADegreeAFrame () {
		// Load ran one frame and Do runs another, so at half a degree each the Y angle is 1.
		Assert.Contains("Trophy: 1", Do(""));
	}

	// The rules

	[Fact]
	public void EscapeQuitsOnlyFromTheMainMenu () {
		Assert.DoesNotContain("quitPopUp", Do("PlayButtonPressed", "Escape"));
	}

	[Fact]
	public void TooFewBucksBuyNothing () {
		PlayerPrefs.SetInt("PlayerCash", 100);
		PlayerPrefs.SetInt("vehicle1Locked", 1);
		PlayerPrefs.SetInt("vehicle1Price", 300);
		// Cash 100 is below the price 300, so the buy should fail and leave forklift1 shown.
		var screen = Do("PlayButtonPressed", "SelectVehicleNextButtonPressed");
		Assert.Contains("popUpHeading: Sorry", screen);
		Assert.Contains("popUpMessage: You do not have enough bucks to unlock this vehicle", screen);
		Assert.Contains("forklift1", screen);
		// Prefs change mid-test without a reload; the next clicks read them as they stand.
		PlayerPrefs.SetInt("vehicle1Locked", 0);
		PlayerPrefs.SetInt("level1Locked", 1);
		PlayerPrefs.SetInt("level1Price", 300);
		screen = Do("SelectVehicleNextButtonPressed", "SelectLevelNextButtonPressed");
		Assert.Contains("popUpMessage: You do not have enough bucks to unlock this level", screen);
		Assert.Contains("SelectLevel", screen);
		Assert.Equal(100, PlayerPrefs.GetInt("PlayerCash"));
		Assert.Equal(1, PlayerPrefs.GetInt("level1Locked"));
	}

	[Fact]
	public void ArrowsHideAtEitherEnd () {
		var screen = Do("PlayButtonPressed");
		Assert.DoesNotContain("vehiclePreviousArrow", screen);
		screen = Do("NextPressed", "NextPressed", "NextPressed", "NextPressed");
		Assert.Contains("forklift5", screen);
		Assert.DoesNotContain("vehicleNextArrow", screen);
		// Back to forklift4, which has no Locked pref, so the Next button is expected to go on to
		// levels.
		screen = Do("PreviousPressed", "SelectVehicleNextButtonPressed");
		Assert.DoesNotContain("levelPreviousArrow", screen);
		for (int level = 2; level <= 15; level++)
			screen = Do("SelectLevelNextArrowPressed");
		Assert.Contains("levelNumber: LEVEL: 15", screen);
		Assert.DoesNotContain("levelNextArrow", screen);
		Assert.Contains("levelNumber: LEVEL: 14", Do("SelectLevelPreviousArrowPressed"));
		screen = Do("SelectLevelNextButtonPressed");
		Assert.DoesNotContain("controlsPreviousArrow", screen);
		screen = Do("SelectControlsNextArrowPressed", "SelectControlsNextArrowPressed");
		Assert.Contains("controlsImage: controls3", screen);
		Assert.DoesNotContain("controlsNextArrow", screen);
		Assert.Contains("controlsImage: controls2", Do("SelectControlsPreviousArrowPressed"));
	}

	[Fact]
	public void AppOfTheDayShowsAVideoWhenOneIsAvailable () {
		// Find returns only active objects; AdsInAppManager is a root object and stays active.
		GameObject.Find("AdsInAppManager").GetComponent<AdsInappManager>().videoAvailable = true;
		var screen = Do("AppOfTheDayPressed");
		Assert.Contains("Ads: video ad", screen);
		Assert.DoesNotContain("popUp", screen);
	}

	[Fact]
	public void ASecondMusicManagerDestroysItself () {
		var second = new GameObject("second");
		// AddComponent runs Awake at once, so the check just after sees whether Awake removed the
		// component.
		second.AddComponent<MusicManager>();
		Assert.Null(second.GetComponent<MusicManager>());
	}

	[Fact]
	public void PausedMusicStaysSilent () {
		// After pausing and one more frame, the MusicManager line must show no clip, since Shows
		// prints a clip only while its source plays.
		var screen = Do("pauseMusic", "");
		Assert.Contains("MusicManager", screen);
		Assert.Contains("MusicManager: song1", Do("resumeMusic"));
	}
}
