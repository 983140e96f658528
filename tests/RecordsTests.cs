/*
 * Stores high scores and counts of right and wrong hours and minutes under the READ_ or ADJUST_
 * prefix. The tests then check the records panel that each menu scene builds from them: the Read
 * menu fills it at start, the Adjust menu only when the panel opens. Other tests cover the panel's
 * opening, sliding and closing, and the level buttons that store a level and load the game.
 */
using UnityEngine;
using Xunit;

public class RecordsTests {

	// Right counts 4, 7, 7 for 0, 1 and 2 o'clock and wrong counts for two minutes only.
	private static void StoreRecords (string mode) {
		PlayerPrefs.SetInt (mode + "_HIGH_LV1", 40);
		PlayerPrefs.SetInt (mode + "_HIGH_LV3", 70);
		PlayerPrefs.SetInt (mode + "_OK_HOUR0", 4);
		PlayerPrefs.SetInt (mode + "_OK_HOUR1", 7);
		PlayerPrefs.SetInt (mode + "_OK_HOUR2", 7);
		// Three o'clock, with 2, is the smallest of four right counts, so it falls out of the
		// three best.
		PlayerPrefs.SetInt (mode + "_OK_HOUR3", 2);
		PlayerPrefs.SetInt (mode + "_NG_MIN5", 1);
		PlayerPrefs.SetInt (mode + "_NG_MIN30", 3);
	}

	// The three best and worst: a tie goes to the later hour, an empty place shows "--".
	private static void AssertRecords () {
		Assert.Equal ("40", Play.Text ("HighScore1"));
		// No LV2 score is stored, so its place shows "--".
		Assert.Equal ("--", Play.Text ("HighScore2"));
		Assert.Equal ("70", Play.Text ("HighScore3"));
		Assert.Equal ("2 o'clock", Play.Text ("TokuiHour1"));
		Assert.Equal ("1 o'clock", Play.Text ("TokuiHour2"));
		Assert.Equal ("0 o'clock", Play.Text ("TokuiHour3"));
		// No right minutes and no wrong hours are stored, so those lists start with "--".
		Assert.Equal ("--", Play.Text ("TokuiMin1"));
		Assert.Equal ("30 min", Play.Text ("NigateMin1"));
		Assert.Equal ("5 min", Play.Text ("NigateMin2"));
		Assert.Equal ("--", Play.Text ("NigateMin3"));
		Assert.Equal ("--", Play.Text ("NigateHour1"));
	}

	[Fact]
	public void ReadRecordsAreShownAtStart () {
		Play.Fresh ();
		StoreRecords ("READ");
		Play.Start ("ReadMenuScene");

		AssertRecords ();
	}

	[Fact]
	public void AdjustRecordsAreComputedWhenThePanelOpens () {
		Play.Fresh ();
		StoreRecords ("ADJUST");
		Play.Start ("AdjustMenuScene");
		// Before openSeiseki the Adjust menu leaves the score texts empty.
		Assert.Equal ("", Play.Text ("HighScore1"));

		Play.Do ("call openSeiseki");
		AssertRecords ();
	}

	[Theory]
	[InlineData ("ReadMenuScene")]
	[InlineData ("AdjustMenuScene")]
	public void RecordsPanelOpensShutsAndSlides (string scene) {
		Play.Fresh ();
		Play.Start (scene);

		Play.Do ("call openSeiseki", "wait 1.1");
		Assert.True (Play.Playing ("windowSound"));
		// The panel grows from a y scale of 0 to 1 within 1.1 seconds.
		Assert.Equal (1f, GameObject.Find ("SeisekiPanel").transform.localScale.y);
		Play.Do ("call changeNigate", "wait 1.1");
		// changeNigate slides the best panel out to 1800 and the worst one in to 0. changeTokui
		// reverses this, moving the worst panel to -1800.
		Assert.Equal (1800f, GameObject.Find ("TokuiPanel").transform.position.x);
		Assert.Equal (0f, GameObject.Find ("NigatePanel").transform.position.x);
		Play.Do ("call changeTokui", "wait 1.1");
		Assert.Equal (0f, GameObject.Find ("TokuiPanel").transform.position.x);
		Assert.Equal (-1800f, GameObject.Find ("NigatePanel").transform.position.x);
		Play.Do ("call closeSeiseki", "wait 1.1");
		Assert.Equal (0f, GameObject.Find ("SeisekiPanel").transform.localScale.y);
	}

	[Theory]
	[InlineData ("ReadMenuScene", "READ_LV", "ReadScene")]
	[InlineData ("AdjustMenuScene", "ADJUST_LV", "AdjustScene")]
	public void LevelButtonStoresTheLevelAndLoadsTheGame (string scene, string key, string game) {
		Play.Fresh ();
		Play.Start (scene);

		// Only the first level call counts, so LV stays 2, and the game loads between 2.9 and 3.4
		// seconds.
		Play.Do ("call GoToLv2", "call GoToLv3", "wait 2.9");
		Assert.Equal (2, PlayerPrefs.GetInt (key));
		Assert.Equal (scene, Scene.name);
		Play.Do ("wait 0.5");
		Assert.Equal (game, Scene.name);

		// "load" opens the menu scene directly, without the level delay.
		Play.Do ("load " + scene, "call GoToMenu", "wait 0.1");
		Assert.Equal ("MenuScene", Scene.name);
	}
}
