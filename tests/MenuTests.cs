/*
 * Drives the Menu and LevelSelect scenes through clicks: settings and help dialogs, the ad banner
 * and its single advertising object, level buttons unlocked from the comma-separated level_unlock
 * preference, and exiting through an interstitial ad.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Game {
	static bool BannerShown { get { return Get<Advertising> ("AdvertisingObject").bannerView.shown; } }

	[Fact]
	public void MenuDialogsOpenAndCloseAndTheBannerIsMadeOnce () {
		Load ("Menu");
		Animator settings = Get<Animator> ("dlg_settings"), help = Get<Animator> ("dlg_help");
		// Opening settings also shows the banner.
		Run ("click btnSettings");
		Assert.Equal (1, settings.GetInteger ("status"));
		Assert.True (BannerShown);
		Run ("click btnCloseSettings", "click btnHelp");
		Assert.Equal (0, settings.GetInteger ("status"));
		Assert.Equal (1, help.GetInteger ("status"));
		Run ("click btnCloseHelp");
		Assert.Equal (0, help.GetInteger ("status"));
		GameObject ads = GameObject.Find ("AdvertisingObject");
		Load ("LevelSelect");
		Load ("Menu");
		// After leaving and re-entering Menu the advertising object is the same instance, and
		// Single fails if a second copy had been made.
		Assert.Same (ads, GameObject.FindGameObjectsWithTag ("Untagged").Single (o => o.name == "AdvertisingObject"));
	}

	[Fact]
	public void PlayUnlocksOnlyTheSavedLevelsAndBackReturnsToTheMenu () {
		Load ("Menu");
		Run ("click btnPlay");
		Assert.Equal ("LevelSelect", Application.loadedLevelName);
		// On first play level_unlock holds only Level1, so Level2 is not interactable and clicking
		// it stays on LevelSelect.
		Assert.Equal ("Level1", PlayerPrefs.GetString ("level_unlock"));
		Assert.Equal ("unlocked", Get<Button> ("Level1").image.sprite.name);
		Assert.False (Get<Button> ("Level2").interactable);
		Run ("click Level2");
		Assert.Equal ("LevelSelect", Application.loadedLevelName);
		Run ("click btnBack");
		Assert.Equal ("Menu", Application.loadedLevelName);

		// Levels unlock by their listed names, not in order: Level3 opens while Level2 stays
		// locked, and loading Level3 leaves the banner hidden.
		PlayerPrefs.SetString ("level_unlock", "Level1,Level3");
		Run ("click btnPlay");
		Assert.True (Get<Button> ("Level3").interactable);
		Assert.False (Get<Button> ("Level2").interactable);
		Run ("click Level3");
		Assert.Equal ("Level3", Application.loadedLevelName);
		Assert.False (BannerShown);
	}

	[Fact]
	public void ExitShowsTheInterstitialAndQuits () {
		Load ("Menu");
		string screen = Watch ("click btnExit");
		// The interstitial is requested and shown before the quit, in that order; carriage returns
		// are removed so the check holds on either line ending.
		Assert.Contains ("interstitial requested\ninterstitial shown\nquit", screen.Replace ("\r", ""));
		Assert.True (Engine.quit);
	}
}
