// The host program, the part Unity plays: it loads the scene named by the first argument
// (MenuScene when none), runs the frames, turns the commands typed on standard input into input
// and button presses, and prints the screen.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host {

	/// <summary>
	/// A failing command, such as an unknown word or a name that no active object has, is reported
	/// on standard error and the loop goes on. At end of input the last screen is printed and the
	/// settings file is written.
	/// </summary>
	public static void Main (string[] args) {
		Start (args.Length > 0 ? args[0] : "MenuScene");
		string line;
		while ((line = Console.ReadLine ()) != null) {
			try {
				Console.Write (Run (line));
			} catch (Exception e) {
				Console.Error.WriteLine (line + ": " + e.Message);
			}
		}
		Console.Write (Show ());
		PlayerPrefs.Save ();
	}

	// Loads the scene and runs its first frame, so that its scripts have started.
	public static void Start (string sceneName) {
		Scene.build = Scenes.Build;
		Application.platform = RuntimePlatform.LinuxPlayer;
		Application.openedURLs.Clear ();
		AppCCloud.Store.viewOpened = false;
		Scene.Load (sceneName);
		Scene.Frame ();
	}

	// Runs one command; "show" gives the screen.
	public static string Run (string line) {
		// Only the command word is split off, so names with spaces survive: "call changeLang En"
		// gives "call" and "changeLang En", and the call case splits that again.
		string[] words = line.Trim ().Split (' ', 2);
		string rest = words.Length > 1 ? words[1] : "";
		switch (words[0]) {
		case "wait":
			// Seconds at 30 frames a second, the rate Frame puts in Time.deltaTime: "wait 0.5"
			// runs 15 frames and "wait 0" runs none.
			for (int i = 0; i < Math.Round (Number (rest) * 30); i++) {
				Scene.Frame ();
			}
			break;
		case "call":
			string[] call = rest.Split (' ', 2);
			Press (call[0], call.Length > 1 ? call[1] : null);
			break;
		case "toggle":
			// Only the named toggle is left on among the toggles under its parent. Then changeLang
			// gets the toggle's name, as in "toggle EnToggle".
			GameObject toggle = GameObject.Find (rest);
			foreach (Toggle sibling in toggle.transform.parent.gameObject.GetComponentsInChildren<Toggle> ()) {
				sibling.isOn = sibling.gameObject == toggle;
			}
			Press ("changeLang", rest);
			break;
		case "click":
			foreach (IPointerClickHandler handler in GameObject.Find (rest).GetComponents<IPointerClickHandler> ()) {
				handler.OnPointerClick (new PointerEventData { clickCount = 1 });
			}
			break;
		case "mouse":
			string[] xy = rest.Split (' ');
			float x, y;
			// Two invariant numbers are world x and y; anything else, such as "Main Camera", is an
			// object's name. With the camera at x and y 0 on the 1080 by 1920 screen, "mouse 1.5
			// -3" gives screen point (828, 384).
			Vector3 point = xy.Length == 2 && float.TryParse (xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
				&& float.TryParse (xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y)
				? new Vector3 (x, y, 0f) : GameObject.Find (rest).transform.position;
			Input.mousePosition = Camera.main.WorldToScreenPoint (point);
			// The button counts as held for this one frame only; "release" ends a press or a drag
			// with a frame of its own.
			Input.mouseHeld = true;
			Scene.Frame ();
			Input.mouseHeld = false;
			break;
		case "release":
			Input.mouseUp = true;
			Scene.Frame ();
			Input.mouseUp = false;
			break;
		case "platform":
			Application.platform = Enum.Parse<RuntimePlatform> (rest);
			break;
		case "load":
			// LoadLevel only records the name. The first frame ends by loading the scene, and the
			// second starts its behaviours.
			Application.LoadLevel (rest);
			Scene.Frame ();
			Scene.Frame ();
			break;
		case "show":
			return Show ();
		default:
			throw new ArgumentException ("no such command");
		}
		return "";
	}

	// A button press: the public method of the scene's behaviour that has it.
	private static void Press (string methodName, string arg) {
		foreach (GameObject obj in Scene.objects.Where (obj => obj.activeInHierarchy).ToArray ()) {
			foreach (MonoBehaviour behaviour in obj.GetComponents<MonoBehaviour> ()) {
				if (behaviour.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public) != null) {
					Scene.Call (behaviour, methodName, arg);
					return;
				}
			}
		}
		throw new ArgumentException ("no button calls " + methodName);
	}

	// The scene's name, then each active object with what it shows.
	public static string Show () {
		// Each line reads like "Main Camera at (0, 0, -10)", with only the parts that differ from
		// a plain object.
		StringBuilder screen = new StringBuilder (Scene.name + "\n");
		foreach (GameObject obj in Scene.objects.Where (obj => obj.activeInHierarchy)) {
			screen.Append (obj.name);
			Text text = obj.GetComponent<Text> ();
			if (text != null) {
				screen.Append (" \"" + text.text + "\"");
			}
			Toggle toggle = obj.GetComponent<Toggle> ();
			if (toggle != null) {
				screen.Append (toggle.isOn ? " on" : " off");
			}
			Image image = obj.GetComponent<Image> ();
			if (image != null) {
				screen.Append (" image " + (image.sprite != null ? image.sprite.name : "none") + " alpha " + Number (image.color.a));
			}
			Renderer renderer = obj.GetComponent<Renderer> ();
			if (renderer != null) {
				screen.Append (renderer.enabled ? " renderer on" : " renderer off");
			}
			Transform transform = obj.transform;
			if (transform.rotation.eulerAngles.z != 0f) {
				screen.Append (" turned " + Number (transform.rotation.eulerAngles.z));
			}
			if (transform.localScale.x != 1f || transform.localScale.y != 1f || transform.localScale.z != 1f) {
				screen.Append (" scale " + Number (transform.localScale));
			}
			if (transform.position.x != 0f || transform.position.y != 0f || transform.position.z != 0f) {
				screen.Append (" at " + Number (transform.position));
			}
			AudioSource[] sounds = obj.GetComponents<AudioSource> ();
			for (int i = 0; i < sounds.Length; i++) {
				if (sounds[i].isPlaying) {
					screen.Append (sounds.Length > 1 ? " plays " + i : " plays");
				}
			}
			screen.Append ("\n");
		}
		// URLs gather from Start on and show never clears them, so each later screen repeats them.
		foreach (string url in Application.openedURLs) {
			screen.Append ("opened " + url + "\n");
		}
		if (AppCCloud.Store.viewOpened) {
			screen.Append ("purchase view opened\n");
		}
		// Frame clears this before each OnGUI pass, so it reflects the last frame's full-screen
		// draw, if there was one.
		if (GUI.drawn != null) {
			screen.Append ("overlay alpha " + Number (GUI.drawn.Value.a) + "\n");
		}
		return screen.ToString ();
	}

	private static float Number (string text) {
		return float.Parse (text, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// At most two decimals, in invariant format: 0.333 prints 0.33, 1 prints 1 and -10 prints -10.
	/// </summary>
	private static string Number (float value) {
		return value.ToString ("0.##", CultureInfo.InvariantCulture);
	}

	private static string Number (Vector3 v) {
		return "(" + Number (v.x) + ", " + Number (v.y) + ", " + Number (v.z) + ")";
	}
}
