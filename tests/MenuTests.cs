/*
 * Covers the splash screen, the main menu's settings and links, the hub's navigation to each level
 * and back, the rating prompt, background scaling and which music plays. Settings are checked both
 * on screen and in the stored prefs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void FirstLaunchLoadsTheGameAfterOneSecondWithDefaults ()
	{
		// Starts the game again on the same prefs file, after the base class's own start and
		// one-second wait.
		Player.Start (PrefsFile);
		// The splash is still up at 0.96 seconds, and the menu is up at 1.
		Player.Wait (0.96);
		Assert.NotNull (Shown ("SplashScreen"));
		Player.Wait (0.04);
		Assert.NotNull (Shown ("MainMenuPanel"));
		Assert.Equal ("MainMenuClip", Music ());
		Assert.Equal ("SoundOn", Sprite ("ButtonSound"));
		Play ("MainMenuPanel Play");
		Assert.Equal ("PIN: 1111", TextOf ("ATMPIN"));
		Assert.Equal ("0", TextOf ("CoinsUI"));
	}

	[Fact]
	public void MainMenuTogglesSettingsAndOpensLinks ()
	{
		// Turning both off stores 0 for Music and for Sound.
		Play ("MainMenuPanel ToggleMusic", "MainMenuPanel ToggleSound");
		Assert.Equal ("off", Music ());
		Assert.Equal ("MusicOff", Sprite ("ButtonMusic"));
		Assert.Equal ("SoundOff", Sprite ("ButtonSound"));
		Assert.Equal (0, PlayerPrefs.GetInt ("Music") + PlayerPrefs.GetInt ("Sound"));
		Play ("MainMenuPanel ToggleMusic", "MainMenuPanel ToggleSound");
		Assert.Equal ("MainMenuClip", Music ());
		Assert.Equal ("SoundOn", Sprite ("ButtonSound"));

		Play ("MainMenuPanel ShowRateus");
		Assert.NotNull (Shown ("RateusPanel"));
		// Rating stores HasRated = 1 and opens the store page once; MoreGames opens the developer
		// page once.
		Play ("MainMenuPanel Rateus", "MainMenuPanel HideRateus", "MainMenuPanel MoreGames");
		Assert.Null (Shown ("RateusPanel"));
		Assert.Equal (1, PlayerPrefs.GetInt ("HasRated"));
		Assert.Equal (1, Count ("Open URL: market://details"));
		Assert.Equal (1, Count ("Open URL: https://play.google.com/store/apps/developer"));

		Play ("MainMenuPanel Play");
		Assert.NotNull (Shown ("LevelSelectionPanel"));
		Assert.Null (Shown ("MainMenuPanel"));
	}

	[Fact]
	public void HubOpensEachLevelWhoseBackButtonReturnsToIt ()
	{
		Play ("MainMenuPanel Play");
		// Each entry holds the hub button, the level panel and that panel's back method, whose
		// name differs between levels.
		foreach ((string button, string panel, string back) in new [] { ("OpenAccount", "OpenAccountPanel", "GoBack"), ("ApplyDebit", "ApplyDebitPanel", "GoBack"),
			("ApplyCredit", "ApplyCreditPanel", "GoBack"), ("ApplyLocker", "ApplyLockerPanel", "GoBack"), ("GetMoneyLocker", "GetMoneyLockerPanel", "GoBack"),
			("PutMoneyLocker", "PutMoneyLockerPanel", "GoBack"), ("HowToCheck", "HowToCheckPanel", "LevelSelection"), ("HowToCredit", "HowToCreditPanel", "GoBack"),
			("Withdraw", "WithdrawPanel", "OpenLevelSelection"), ("Shopping", "ShoppingPanel", "GoToLevelSelection") }) {
			Play ("LevelSelectionPanel " + button);
			Assert.NotNull (Shown (panel));
			Assert.Null (Shown ("LevelSelectionPanel"));
			Play (panel + " " + back);
			Assert.Null (Shown (panel));
			Assert.NotNull (Shown ("LevelSelectionPanel"));
		}
		Play ("LevelSelectionPanel MainMenu");
		Assert.NotNull (Shown ("MainMenuPanel"));
		Assert.Null (Shown ("LevelSelectionPanel"));
	}

	[Fact]
	public void RatingPromptFollowsEveryThirdFinishedLevelUntilRated ()
	{
		Play ("MainMenuPanel Play");
		// Three rounds of opening and leaving HowToCheck bring the prompt up after the third.
		for (int i = 0; i < 3; i++) {
			Assert.Null (Shown ("RateusPanel"));
			Play ("LevelSelectionPanel HowToCheck", "HowToCheckPanel LevelSelection");
		}
		Assert.NotNull (Shown ("RateusPanel"));
		// Once rated, three more rounds bring no prompt.
		Play ("MainMenuPanel Rateus", "MainMenuPanel HideRateus");
		for (int i = 0; i < 3; i++) {
			Play ("LevelSelectionPanel HowToCheck", "HowToCheckPanel LevelSelection");
		}
		Assert.Null (Shown ("RateusPanel"));
	}

	[Fact]
	public void BackgroundFillsTheCameraViewInEitherOrientation ()
	{
		// With the camera's default size of 5, the view is 10 units high, and 1080 by 1920 makes
		// it 5.625 wide, so the scale is (0.5625, 1). Landscape gives 1920/1080, about 1.7778.
		Vector3 scale = Shown ("Background").transform.localScale;
		Assert.Equal (0.5625f, scale.x, 4);
		Assert.Equal (1f, scale.y, 4);
		Play ("MainMenuPanel Play", "LevelSelectionPanel Shopping");
		Assert.Equal (1920f / 1080f, Shown ("Background").transform.localScale.x, 4);
		Play ("ShoppingPanel GoToLevelSelection");
		Assert.Equal (0.5625f, Shown ("Background").transform.localScale.x, 4);
	}

	[Fact]
	public void MenuMusicInMenusGameplayMusicInLevelsSoundsOnlyWhenOn ()
	{
		// Menus play the menu clip. Inside a level, answering switches to the gameplay clip and
		// plays the panel's sound, and going back restores the menu clip.
		Play ("MainMenuPanel Play");
		Assert.Equal ("MainMenuClip", Music ());
		Play ("LevelSelectionPanel OpenAccount", "OpenAccountPanel OnButtonNoHit");
		Assert.Equal ("GamePlayClip", Music ());
		Assert.True (Shown ("OpenAccountPanel").GetComponent<AudioSource> ().isPlaying);
		Play ("OpenAccountPanel GoBack");
		Assert.Equal ("MainMenuClip", Music ());

		// With sound and music off, no music plays anywhere and the panel stays silent.
		Play ("LevelSelectionPanel MainMenu", "MainMenuPanel ToggleSound", "MainMenuPanel ToggleMusic", "MainMenuPanel Play", "LevelSelectionPanel OpenAccount",
			"wait 1", "OpenAccountPanel OnButtonNoHit");
		Assert.Equal ("off", Music ());
		Assert.False (Shown ("OpenAccountPanel").GetComponent<AudioSource> ().isPlaying);
		Play ("OpenAccountPanel GoBack");
		Assert.Equal ("off", Music ());
	}
}
