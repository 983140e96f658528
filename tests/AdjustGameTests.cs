/*
 * Plays the clock-setting game through Play. Each test starts AdjustScene, closes the tutorial and
 * waits out the countdown, then answers questions by dragging the minute hand and calling
 * pushOkButton. The field clock tracks the time the hands show, so each answer turns only by the
 * gap to the asked time. It has to be set again from Play.Clock whenever the hands move some other
 * way. The tests check the panels, sounds, score, timer, results and the PlayerPrefs counts of
 * right and wrong hours and minutes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AdjustGameTests {

	/// <summary>
	/// Minutes from 0:00 that the hands show, kept in step by StartGame, Answer and any test that
	/// moves the hands itself.
	/// </summary>
	private float clock;

	// Starts the game and runs the countdown up to the first question.
	private void StartGame () {
		Play.Fresh ();
		int hour = Play.Start ("AdjustScene");
		clock = Play.Clock (hour);
		// The first question appears 4.25 seconds after the tutorial closes: "Ready..." at 0.5,
		// "Start!" at 3.25, the question at 4.25.
		Play.Do ("call closeTutorial", "wait 4.25");
	}

	// Sets the hands half a minute past the question's time, give or take some minutes, and
	// presses OK.
	private void Answer (int offBy) {
		string[] question = Play.Text ("question").Split (':');
		int asked = int.Parse (question[0]) * 60 + int.Parse (question[1]);
		// The double modulo gives the forward gap on the 12-hour face even when the asked time
		// lies behind the hands. For example, asked 1:00 (60) with clock 700 gives -640 % 720 =
		// -640, then +720 gives 80, so the hand turns 80 minutes forward.
		float turn = ((asked - clock) % 720f + 720f) % 720f + offBy + 0.5f;
		Play.Turn (turn);
		// Answer moves clock by the same amount it turned the hand, so the next Answer starts from
		// where the hands really are.
		clock += turn;
		Play.Do ("call pushOkButton");
	}

	[Fact]
	public void GameCountsDownAsksAndJudges () {
		Play.Fresh ();
		int hour = Play.Start ("AdjustScene");
		Assert.Equal (1, PlayerPrefs.GetInt ("ADJUST_PLAY_COUNT"));
		// The minute hand starts on a whole-minute mark, at 6 degrees per minute.
		Assert.Equal (0f, Play.HandAngle () % 6f);
		// The hour hand moves 30 degrees per hour plus a twelfth of the minute hand's angle. At
		// hour 14 with the minute hand at 90 degrees this gives 60 + 7.5 = 67.5.
		Assert.Equal (hour % 12 * 30 + Play.HandAngle () / 12f, 360f - GameObject.Find ("tansin").transform.rotation.eulerAngles.z, 3);

		Play.Do ("call closeTutorial", "wait 0.5");
		Assert.Equal ("Ready...", Play.Text ("ReadyPanel"));
		Play.Do ("wait 2.75");
		Assert.Equal ("Start!", Play.Text ("ReadyPanel"));
		Assert.True (Play.Playing ("hueSound"));
		Play.Do ("wait 1");
		Assert.Matches ("^(0[0-9]|1[01]):(00|30)$", Play.Text ("question"));
		Assert.True (Play.Shown ("OkButton"));
		Assert.Equal ("60", Play.Text ("time"));
		Play.Do ("wait 1");
		Assert.Equal ("59", Play.Text ("time"));

		clock = Play.Clock (hour);
		string asked = Play.Text ("question");
		Answer (0);
		Assert.True (Play.Shown ("SeikaiPanel"));
		Assert.True (Play.Playing ("seikaiSound"));
		Assert.Equal ("10", Play.Text ("point"));
		// A question such as "03:30" adds to ADJUST_OK_HOUR3 and ADJUST_OK_MIN30, since int.Parse
		// drops the leading zero.
		Assert.Equal (1, PlayerPrefs.GetInt ("ADJUST_OK_HOUR" + int.Parse (asked.Substring (0, 2))));
		Assert.Equal (1, PlayerPrefs.GetInt ("ADJUST_OK_MIN" + int.Parse (asked.Substring (3))));

		Play.Do ("wait 1.6");
		Assert.False (Play.Shown ("SeikaiPanel"));
		asked = Play.Text ("question");
		Play.Do ("wait 0.1");
		int timeLeft = int.Parse (Play.Text ("time"));
		Answer (3);
		Play.Do ("wait 0.1");
		Assert.True (Play.Shown ("HazurePanel"));
		// The wrong answer takes back the 10 points of the first, right, answer.
		Assert.Equal ("0", Play.Text ("point"));
		// The wrong answer costs the timer at least five seconds.
		Assert.True (int.Parse (Play.Text ("time")) <= timeLeft - 5);
		Assert.Equal (1, PlayerPrefs.GetInt ("ADJUST_NG_HOUR" + int.Parse (asked.Substring (0, 2))));
	}

	// Right within a minute either way, or twelve hours later; a wrong answer never takes the
	// score below 0.
	[Theory]
	[InlineData (1, true)]
	[InlineData (720, true)]
	[InlineData (2, false)]
	public void AnswerIsRightWithinOneMinuteOrTwelveHoursLater (int offBy, bool right) {
		StartGame ();

		Answer (offBy);
		// With offBy 1 the hand lands 1.5 minutes past the asked time and still counts as right.
		// With 2 it lands 2.5 past and counts as wrong, so the score stays at "0".
		Assert.Equal (right, Play.Shown ("SeikaiPanel"));
		Assert.Equal (!right, Play.Shown ("HazurePanel"));
		Assert.Equal (right ? "10" : "0", Play.Text ("point"));
	}

	// The minute hand snapped back onto twelve from ten past stands at the hour itself, and the
	// clock goes on from there.
	[Fact]
	public void HandSnappedBackOntoTwelveIsOnTheHour () {
		StartGame ();
		// Only the hour of the question is used, so "05:30" gives 300, the hour itself.
		int hourAsked = int.Parse (Play.Text ("question").Substring (0, 2)) * 60;
		Play.Turn (((hourAsked + 10 - clock) % 720f + 720f) % 720f);
		// The drag to (0, 1) points straight up, so the hand is pulled back from ten past onto
		// twelve.
		Play.Do ("mouse tyosin", "mouse 0 1", "release");
		// The hand now stands at the asked hour, not the next one, so Answer(0) turns from there.
		clock = hourAsked;

		Answer (0);
		Assert.True (Play.Shown ("SeikaiPanel"));
	}

	[Theory]
	[InlineData (0, "Keep practising!", "luZannen")]
	[InlineData (4, "Well done!", "luFutsu")]
	[InlineData (7, "Excellent!", "luYatta")]
	public void TimeUpShowsTheResultAndKeepsTheHighScore (int rightAnswers, string comment, string picture) {
		StartGame ();
		for (int i = 0; i < rightAnswers; i++) {
			Answer (0);
			// This waits until the right-answer panel is gone before the next answer.
			Play.Do ("wait 1.6");
		}
		while (!Play.Shown ("TimeUpPanel")) {
			Play.Do ("wait 0.1");
		}
		Assert.Equal ("0", Play.Text ("time"));

		// The result with score, comment and picture is read 3.1 seconds after time is up.
		Play.Do ("wait 3.1");
		Assert.Equal (rightAnswers * 10 + " points", Play.Text ("score"));
		Assert.Equal (comment, Play.Text ("comment"));
		Assert.Equal (picture, GameObject.Find ("luResult").GetComponent<Image> ().sprite.name);
		// After Fresh, the score is kept under the LV1 key.
		Assert.Equal (rightAnswers * 10, PlayerPrefs.GetInt ("ADJUST_HIGH_LV1"));

		Play.Do ("call retry", "wait 0.1");
		Assert.False (Play.Shown ("ResultPanel"));
		Assert.Equal ("Ready...", Play.Text ("ReadyPanel"));
		// Retry starts a new countdown with the score back at 0.
		Assert.Equal ("0", Play.Text ("point"));
		Play.Do ("call GoToAdjustMenu", "wait 0.1");
		Assert.Equal ("AdjustMenuScene", Scene.name);
	}
}
