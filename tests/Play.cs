// Plays the game through the host, as a player types it: a fresh start of a scene, commands, and
// the minute hand turned by dragging it with the mouse.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state (the scene, PlayerPrefs, i18n) is shared, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

static class Play {

	static Play () {
		Environment.SetEnvironmentVariable ("PLAYER_PREFS", Path.Combine (Path.GetTempPath (), "clock-tests-prefs.txt"));
	}

	// A new player on an English machine: nothing stored yet.
	public static void Fresh () {
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		PlayerPrefs.DeleteAll ();
	}

	// Starts the scene and gives the device's hour that its scripts read.
	public static int Start (string scene) {
		while (true) {
			int hour = DateTime.Now.Hour;
			Host.Start (scene);
			if (DateTime.Now.Hour == hour) {
				return hour;
			}
		}
	}

	public static string Do (params string[] commands) {
		string screen = "";
		foreach (string command in commands) {
			screen = Host.Run (command);
		}
		return screen;
	}

	public static bool Shown (string name) {
		return GameObject.Find (name) != null;
	}

	public static string Text (string name) {
		return GameObject.Find (name).GetComponentInChildren<Text> ().text;
	}

	public static bool Playing (string name) {
		return GameObject.Find (name).GetComponent<AudioSource> ().isPlaying;
	}

	// The minute hand's clockwise angle from twelve.
	public static float HandAngle () {
		return (360f - GameObject.Find ("tyosin").transform.rotation.eulerAngles.z) % 360f;
	}

	// The time as the scripts count it, in minutes from 0:00.
	public static float Clock (int hour) {
		return hour * 60 + HandAngle () / 6f;
	}

	// Drags the minute hand forward (or back) by so many minutes, five at a time. A food that a
	// step brings is waited for and tapped away, unless keepFood.
	public static void Turn (float minutes, bool keepFood = false) {
		if (Time.time < 1f) {
			Do ("wait 1");
		}
		float start = HandAngle ();
		Mouse (start, 1f);
		for (float done = 0f; done != minutes; ) {
			done = Math.Abs (minutes - done) > 5f ? done + Math.Sign (minutes) * 5f : minutes;
			Mouse (start + done * 6f, 2f);
			GameObject food = GameObject.FindWithTag ("eventObj");
			if (food != null && !keepFood) {
				Do ("release", "wait 6", "mouse " + food.name, "release", "call closeEventDesc");
				Mouse (HandAngle (), 1f);
			}
		}
		Do ("release");
	}

	private static void Mouse (float angle, float radius) {
		double turn = angle * Math.PI / 180.0;
		Do (string.Format (CultureInfo.InvariantCulture, "mouse {0:R} {1:R}", (float)(radius * Math.Sin (turn)), (float)(radius * Math.Cos (turn))));
	}
}
