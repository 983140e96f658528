/*
 * Checks the menu scene and LanguageScript. The menu tests cover the play counters and the free
 * plays each mode has left, mode buttons that blink and then load their scene, the purchase gate
 * after three plays of a mode unless "unlock_play_game" is owned, the option and purchase panels,
 * the links and the fade overlay. LanguageTests cover choosing the language from the device
 * culture or the stored "lang", switching it by toggles, and the fallbacks for unknown keys and
 * languages.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests {

	[Fact]
	public void StartCountsThePlayAndShowsTheFreePlaysLeft () {
		Play.Fresh ();
		PlayerPrefs.SetInt ("READ_PLAY_COUNT", 1);
		PlayerPrefs.SetInt ("ADJUST_PLAY_COUNT", 3);
		// One Read play used leaves "2 free plays left", so each mode has three. With three Adjust
		// plays stored, Adjust shows the unlock text instead.
		Play.Start ("MenuScene");

		// Every start of the menu adds one to PLAY_COUNT.
		Assert.Equal (1, PlayerPrefs.GetInt ("PLAY_COUNT"));
		Assert.Equal ("2 free plays left", Play.Text ("ReadRest"));
		Assert.Equal ("Unlock to play more", Play.Text ("AdjustRest"));
		Assert.True (Play.Shown ("ShopButton"));
	}

	[Fact]
	public void ModeButtonBlinksThenLoadsItsSceneOnce () {
		Play.Fresh ();
		Play.Start ("MenuScene");

		// The second mode call, made while the first button blinks, has no effect: only ReadButton
		// fades and only the Read menu loads.
		Play.Do ("call GoToReadMenu", "wait 0.1", "call GoToFree");
		Assert.False (Play.Playing ("bgm"));
		Assert.True (Play.Playing ("choiseSound"));
		Assert.True (GameObject.Find ("ReadButton").GetComponent<Image> ().color.a < 1f);
		Assert.Equal (1f, GameObject.Find ("FreeButton").GetComponent<Image> ().color.a);

		// The scene changes between 2.5 and 3.5 seconds after the button was chosen.
		Play.Do ("wait 2.5");
		Assert.Equal ("MenuScene", Scene.name);
		Play.Do ("wait 1");
		Assert.Equal ("ReadMenuScene", Scene.name);
	}

	[Fact]
	public void PurchaseGateOpensThePurchaseViewAfterThreePlaysOfThatMode () {
		Play.Fresh ();
		for (int i = 0; i < 3; i++) {
			// Each start of AdjustScene adds one to ADJUST_PLAY_COUNT, so three starts use up the
			// free plays.
			Play.Start ("AdjustScene");
		}
		Play.Start ("MenuScene");
		Assert.Equal ("Unlock to play more", Play.Text ("AdjustRest"));

		// With Adjust locked, the menu stays put and the screen returned by "show" reports the
		// purchase view. Read, with no plays used, still loads.
		string screen = Play.Do ("call GoToAdjustMenu", "wait 4", "show");
		Assert.Equal ("MenuScene", Scene.name);
		Assert.Contains ("purchase view opened", screen);

		Play.Do ("call GoToReadMenu", "wait 4");
		Assert.Equal ("ReadMenuScene", Scene.name);
	}

	[Fact]
	public void PurchaseHidesTheFreePlaysAndOpensTheGate () {
		Play.Fresh ();
		PlayerPrefs.SetInt ("ADJUST_PLAY_COUNT", 3);
		// Play.Fresh only clears PlayerPrefs, so the owned item is reset in finally to keep it
		// from leaking into later tests.
		AppCCloud.Store.SetItemCount ("unlock_play_game", 1);
		try {
			Play.Start ("MenuScene");
			Assert.False (Play.Shown ("ReadRest"));
			Assert.False (Play.Shown ("AdjustRest"));
			Assert.False (Play.Shown ("ShopButton"));

			Play.Do ("call GoToAdjustMenu", "wait 4");
			Assert.Equal ("AdjustMenuScene", Scene.name);
		} finally {
			AppCCloud.Store.SetItemCount ("unlock_play_game", 0);
		}
	}

	[Fact]
	public void PanelsOpenAndCloseAndDemoLoads () {
		Play.Fresh ();
		Play.Start ("MenuScene");
		Assert.False (Play.Shown ("OptionPanel"));
		Assert.False (Play.Shown ("PurchasePanel"));

		Play.Do ("call openOptionPanel", "wait 0.1");
		// After Fresh the English toggle is the one that is on.
		Assert.True (GameObject.Find ("EnToggle").GetComponent<Toggle> ().isOn);
		Play.Do ("call closeOptionPanel", "call OpenPurchasePanel");
		Assert.False (Play.Shown ("OptionPanel"));
		Assert.True (Play.Shown ("PurchasePanel"));
		Assert.Contains ("purchase view opened", Play.Do ("call OpenPurchaseView", "call closePurchasePanel", "show"));
		Assert.False (Play.Shown ("PurchasePanel"));

		Play.Do ("call GoToDemo", "wait 0.1");
		Assert.Equal ("DemoScene", Scene.name);
	}

	[Fact]
	public void LinksOpenOnAndroidOnly () {
		Play.Fresh ();
		Play.Start ("MenuScene");

		Play.Do ("call GoToOfficial");
		// Off Android, GoToOfficial opens no link. On Android, each of the three calls opens one.
		Assert.Empty (Application.openedURLs);

		Play.Do ("platform Android", "call GoToOfficial", "call GoToBradeRel", "call GoToJalviRa");
		Assert.Equal (3, Application.openedURLs.Count);
	}

	[Fact]
	public void FadeOverlayFadesToBlackAndBack () {
		Play.Fresh ();
		Play.Start ("MenuScene");
		Play.Do ("wait 1.5");
		// GUI.drawn holds the colour the overlay last drew: black at half alpha after 1.5 seconds,
		// full at 3, and clear again by 6.1.
		Assert.Equal (0f, GUI.drawn.Value.r);
		Assert.Equal (0.5f, GUI.drawn.Value.a, 1);

		Play.Do ("wait 1.5");
		Assert.Equal (1f, GUI.drawn.Value.a, 1);
		Play.Do ("wait 3.1");
		Assert.Equal (0f, GUI.drawn.Value.a, 1);
	}
}

public class LanguageTests {

	[Fact]
	public void StartAppliesTheDevicesLanguageUnlessOneIsStored () {
		Play.Fresh ();
		// The culture is set after Fresh, because Fresh resets it to the invariant culture.
		CultureInfo.CurrentCulture = new CultureInfo ("de-DE");
		Play.Start ("MenuScene");

		Assert.Equal ("German", PlayerPrefs.GetString ("lang"));
		Assert.Equal ("Uhr lesen", Play.Text ("READ_T"));
		Assert.Equal ("Noch 3 freie Spiele", Play.Text ("ReadRest"));

		PlayerPrefs.SetString ("lang", "French");
		// A stored "lang" wins over the device, which is still German here.
		Play.Start ("MenuScene");
		Assert.Equal ("Lire l'heure", Play.Text ("READ_T"));
	}

	[Fact]
	public void ToggleSwitchesEveryTextAndTheLaterOnes () {
		Play.Fresh ();
		Play.Start ("MenuScene");

		// The toggle stores the language and changes texts already on screen, and it switches off
		// the English toggle.
		Play.Do ("call openOptionPanel", "toggle JaToggle");
		Assert.Equal ("Japanese", PlayerPrefs.GetString ("lang"));
		Assert.Equal ("時計をよむ", Play.Text ("READ_T"));
		Assert.Equal ("あと3回無料で遊べます", Play.Text ("ReadRest"));
		Assert.False (GameObject.Find ("EnToggle").GetComponent<Toggle> ().isOn);

		Play.Do ("toggle ChHToggle");
		Assert.Equal ("讀時鐘", Play.Text ("READ_T"));
		Play.Do ("toggle ChKToggle");
		Assert.Equal ("读时钟", Play.Text ("READ_T"));

		Play.Do ("toggle JaToggle");
		PlayerPrefs.SetInt ("READ_OK_HOUR3", 1);
		// Texts built later in another scene also use the stored language, as the hour record "3時"
		// shows.
		Play.Do ("load ReadMenuScene");
		Assert.Equal ("3時", Play.Text ("TokuiHour1"));
	}

	[Fact]
	public void UnknownKeysAndLanguagesFallBack () {
		Play.Fresh ();
		LanguageScript.applyLang ("Japanese");
		// An unknown key comes back unchanged.
		Assert.Equal ("NO_SUCH_KEY", LanguageScript.getString ("NO_SUCH_KEY"));

		LanguageScript.applyLang ("Spanish");
		// An unknown language falls back to English texts.
		Assert.Equal (" o'clock", LanguageScript.getString ("OCLOCK_T"));
	}
}
