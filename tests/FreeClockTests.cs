/*
 * Plays the free clock scene by turning the minute hand with Play.Turn. The tests check what the
 * scene shows for the time of day the hands reach: day or night sprites and music, the hour icons,
 * the hour hand and sky, foods and hens at set hours, the demo, and Kuwa's bubble telling the
 * time. startHour holds the hour the clock was last set to, and TurnTo uses it to work out the
 * turn from the present hands.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FreeClockTests {

	/// <summary>
	/// After TurnTo(h, m) this is h while the minute hand shows m, so Play.Clock(startHour) gives h
	/// * 60 + m.
	/// </summary>
	private int startHour;

	private void StartClock () {
		Play.Fresh ();
		startHour = Play.Start ("FreeScene");
		Play.Do ("call closeTutorial");
	}

	// Drags the minute hand forward to that time of day, then lets a run of the hens end, unless
	// what the last hour brings is to be watched.
	private void TurnTo (int hour, int minute, bool watch = false) {
		// The modulo over 1440 turns forward through a 24-hour day. From 8:00 (480) to 5:52 (352):
		// -128 + 1440 = 1312 minutes, passing midnight.
		Play.Turn (((hour * 60 + minute - Play.Clock (startHour)) % 1440f + 1440f) % 1440f, watch);
		startHour = hour;
		if (!watch) {
			Play.Do ("wait 3");
		}
	}

	private static bool Drawn (string name) {
		// This checks the Renderer's flag rather than whether the object exists, because these
		// sprites stay in the scene while hidden, unlike what Play.Shown tests.
		return GameObject.Find (name).GetComponent<Renderer> ().enabled;
	}

	private static bool MusicPlaying (int track) {
		// Track 0 plays from 6 to 20 o'clock and track 1 at other hours, as the start test checks.
		return GameObject.Find ("Main Camera").GetComponents<AudioSource> ()[track].isPlaying;
	}

	[Fact]
	public void StartSetsTheClockAndShowsWhatBelongsToTheHour () {
		Play.Fresh ();
		int hour = Play.Start ("FreeScene");

		Assert.Equal (0f, Play.HandAngle () % 6f);
		// The event panel starts collapsed to a y scale of 0.
		Assert.Equal (0f, GameObject.Find ("eventPanel").transform.localScale.y);
		Assert.Equal (hour >= 4 && hour <= 10, Drawn ("icon_bone"));
		Assert.Equal (hour >= 16 && hour <= 22, Drawn ("icon_dinner"));
		Assert.Equal (hour >= 6 && hour <= 20, MusicPlaying (0));
		Assert.Equal (hour >= 6 && hour <= 20, !MusicPlaying (1));

		Play.Do ("call closeTutorial");
		Assert.False (Play.Shown ("tutorial"));
		Assert.False (Play.Shown ("eventPanel"));
		Assert.True (Play.Shown ("hatena"));
	}

	[Fact]
	public void DraggingTurnsTheClockBetweenDayAndNight () {
		StartClock ();

		TurnTo (21, 7);
		Assert.True (Drawn ("sleeplu"));
		Assert.False (Drawn ("lu"));
		Assert.True (Drawn ("sleepkuwa"));
		Assert.True (MusicPlaying (1));
		Assert.False (MusicPlaying (0));
		Assert.True (Drawn ("icon_brush"));
		Assert.False (Drawn ("icon_bone"));
		// At 21:07 the hour hand is 3.5 degrees past 9, at half a degree per minute.
		Assert.InRange (360f - GameObject.Find ("tansin").transform.rotation.eulerAngles.z, 9 * 30f, 9 * 30 + 3.5f);
		// The sky turns at half the hour hand's rate counted over 24 hours: (21 * 30 + 3.5) / 2 =
		// 316.75 degrees.
		Assert.Equal ((21 * 30 + 3.5f) / 2, GameObject.Find ("sky").transform.rotation.eulerAngles.z, 0);

		TurnTo (8, 7);
		Assert.True (Drawn ("lu"));
		Assert.False (Drawn ("sleeplu"));
		Assert.True (MusicPlaying (0));
		Assert.True (Drawn ("icon_bone"));
	}

	[Fact]
	public void PassingTwelveBringsFoodThatCanBeTappedWhenItStops () {
		StartClock ();
		TurnTo (11, 52);

		// The turn from 11:52 past 12 brings a food. Watching keeps Turn from tapping it away.
		TurnTo (12, 2, true);
		GameObject food = GameObject.Find ("pasta(Clone)");
		Assert.NotNull (food);
		Play.Do ("wait 0.1", "mouse pasta(Clone)", "release");
		// A tap 0.1 seconds after it appears leaves the food alive and shows no event panel.
		Assert.True (food);
		Assert.False (Play.Shown ("eventPanel"));

		// After six seconds the same tap removes the food and opens the lunch description with its
		// icon and sound.
		Play.Do ("wait 6", "mouse pasta(Clone)", "release");
		Assert.False (food);
		Assert.Equal ("12 o'clock: lunch time!", Play.Text ("eventPanel"));
		Assert.Equal ("icon_lunch", GameObject.Find ("itemImage").GetComponent<Image> ().sprite.name);
		Assert.True (Play.Playing ("pon(Clone)"));

		Play.Do ("call closeEventDesc");
		Assert.False (Play.Shown ("eventPanel"));
	}

	[Fact]
	public void PassingFiveToSixRunsTheHens () {
		StartClock ();
		TurnTo (5, 52);

		// The hens run when the hand passes 6 o'clock. Kuwa and the question mark are hidden while
		// they run and shown again after about 2.7 seconds.
		TurnTo (6, 2, true);
		Assert.False (Play.Shown ("kuwa"));
		Assert.False (Play.Shown ("hatena"));
		Assert.True (Play.Playing ("chiken-cry(Clone)"));
		Play.Do ("wait 1.2");
		Assert.Equal (-3.06f, GameObject.Find ("hen-left").transform.position.x, 2);

		Play.Do ("wait 1.5");
		Assert.True (Play.Shown ("kuwa"));
		Assert.True (Play.Shown ("hatena"));
		Assert.Equal (10f, GameObject.Find ("hen-right").transform.position.x, 2);
	}

	[Fact]
	public void DemoAdvancesTheHandUntilTurnedOff () {
		StartClock ();
		float angle = Play.HandAngle ();

		Play.Do ("call demoPlay", "wait 1");
		// After one second of the demo the hand has moved 30 degrees, five minutes.
		Assert.Equal ((angle + 30f) % 360f, Play.HandAngle (), 2);
		Play.Do ("call demoPlay", "wait 1");
		// A second demoPlay stops it, so the angle stays where it was.
		Assert.Equal ((angle + 30f) % 360f, Play.HandAngle (), 2);

		Play.Do ("call GoToMenu", "wait 0.1");
		Assert.Equal ("MenuScene", Scene.name);
	}

	// Kuwa tells the time of the hands on a 12-hour face, with the part of the day.
	[Theory]
	[InlineData (5, "It's morning: 05:07")]
	[InlineData (12, "It's daytime: 12:07")]
	[InlineData (18, "It's evening: 06:07")]
	[InlineData (22, "It's night: 10:07")]
	public void KuwaTellsTheTimeOfTheHands (int hour, string told) {
		StartClock ();
		TurnTo (hour, 7);

		Play.Do ("click kuwa");
		// The bubble shows the 12-hour face: 18 reads as "06", while 12 stays "12".
		Assert.Equal (told, Play.Text ("fukidasi"));
	}

	[Fact]
	public void HourStepsForwardAndBackAsTheHandPassesTwelve () {
		StartClock ();
		TurnTo (13, 55);

		// Ten minutes from 13:55 pass twelve, so the hour steps to 2 and the bubble shows 02:05.
		Play.Turn (10);
		Play.Do ("click kuwa");
		Assert.Equal ("It's daytime: 02:05", Play.Text ("fukidasi"));

		// This first click closes the open bubble, and the click after the turn opens it again
		// with the new time.
		Play.Do ("click kuwa");
		// Turning back across twelve steps the hour back to 1.
		Play.Turn (-10);
		Play.Do ("click kuwa");
		Assert.Equal ("It's daytime: 01:55", Play.Text ("fukidasi"));
	}

	// Twelve on the minute hand is minute 0 of the hour, whichever way the hand comes to it.
	[Fact]
	public void MinuteHandAtTwelveIsTheHourItself () {
		StartClock ();
		TurnTo (13, 55);

		// Dragging straight from 55 minutes up to twelve lands on 02:00.
		Play.Do ("mouse tyosin", "mouse 0 1", "release", "click kuwa");
		Assert.Equal ("It's daytime: 02:00", Play.Text ("fukidasi"));

		Play.Do ("click kuwa");
		Play.Turn (5);
		// From 02:05 back to twelve the hand stays at 02:00, not 01:00.
		Play.Do ("mouse tyosin", "mouse 0 1", "release", "click kuwa");
		Assert.Equal ("It's daytime: 02:00", Play.Text ("fukidasi"));
	}

	[Fact]
	public void KuwaClickShowsAndHidesTheBubble () {
		StartClock ();

		Play.Do ("click kuwa");
		Assert.Matches ("^It's (morning|daytime|evening|night): [01][0-9]:[0-6][0-9]$", Play.Text ("fukidasi"));
		Assert.False (Play.Shown ("hatena"));
		// Clicking Kuwa hides the question mark and plays Kuwa's sound. A second click swaps them
		// back.
		Assert.True (Play.Playing ("kuwa"));
		Play.Do ("click kuwa");
		Assert.False (Play.Shown ("fukidasi"));
		Assert.True (Play.Shown ("hatena"));

		// openFukidasi shows its argument as the text, while open shows the time again.
		Play.Do ("call openFukidasi Good morning");
		Assert.Equal ("Good morning", Play.Text ("fukidasi"));
		Play.Do ("call close");
		Assert.False (Play.Shown ("fukidasi"));
		Play.Do ("call open");
		Assert.StartsWith ("It's", Play.Text ("fukidasi"));
	}
}
