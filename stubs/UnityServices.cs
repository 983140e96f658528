// Stand-in for Unity's (UnityEngine) time, input, stored settings, application, camera, physics,
// resources and GUI, with what the host sets for each frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {

	public static class Time {
		public static float deltaTime;
		public static float time;
	}

	public static class Random {
		private static System.Random random = new System.Random ();

		// The upper bound is left out.
		public static int Range (int min, int max) {
			return random.Next (min, max);
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.Error.WriteLine (message);
		}
	}

	public static class Screen {
		public static int width = 1080;
		public static int height = 1920;
	}

	// Kept in a file of KEY=VALUE lines, named by PLAYER_PREFS, read on first use.
	public static class PlayerPrefs {
		private static Dictionary<string, string> values;

		private static string FilePath {
			get { return Environment.GetEnvironmentVariable ("PLAYER_PREFS") ?? "playerprefs.txt"; }
		}

		private static Dictionary<string, string> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, string> ();
					if (File.Exists (FilePath)) {
						foreach (string line in File.ReadAllLines (FilePath)) {
							string[] pair = line.Split ('=', 2);
							if (pair.Length == 2) {
								values[pair[0]] = pair[1];
							}
						}
					}
				}
				return values;
			}
		}

		public static int GetInt (string key, int defaultValue = 0) {
			string value;
			int number;
			return Values.TryGetValue (key, out value) && int.TryParse (value, out number) ? number : defaultValue;
		}

		public static void SetInt (string key, int value) {
			Values[key] = value.ToString (CultureInfo.InvariantCulture);
		}

		public static string GetString (string key, string defaultValue = "") {
			string value;
			return Values.TryGetValue (key, out value) ? value : defaultValue;
		}

		public static void SetString (string key, string value) {
			Values[key] = value;
		}

		public static void DeleteAll () {
			Values.Clear ();
		}

		public static void Save () {
			File.WriteAllLines (FilePath, Values.Select (pair => pair.Key + "=" + pair.Value));
		}
	}

	public enum RuntimePlatform { OSXPlayer, WindowsPlayer, LinuxPlayer, IPhonePlayer, Android }

	public enum SystemLanguage { Chinese, ChineseSimplified, ChineseTraditional, English, French, German, Japanese, Korean, Unknown }

	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		// The addresses asked for; nothing is opened.
		public static List<string> openedURLs = new List<string> ();

		// The language of the machine's culture; English when it has none.
		public static SystemLanguage systemLanguage {
			get {
				CultureInfo culture = CultureInfo.CurrentCulture;
				SystemLanguage language;
				if (culture.TwoLetterISOLanguageName == "iv") {
					return SystemLanguage.English;
				}
				if (culture.TwoLetterISOLanguageName == "zh") {
					return culture.Name.Contains ("TW") || culture.Name.Contains ("HK") || culture.Name.Contains ("Hant") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
				}
				string englishName = new CultureInfo (culture.TwoLetterISOLanguageName).EnglishName;
				return Enum.TryParse (englishName, out language) ? language : SystemLanguage.Unknown;
			}
		}

		// The scene loads at the end of the frame.
		public static void LoadLevel (string name) {
			Scene.levelToLoad = name;
		}

		public static void OpenURL (string url) {
			openedURLs.Add (url);
		}
	}

	public enum KeyCode { Home, Escape }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	// Set by the host for each frame. The host has no touches and no keys.
	public static class Input {
		public static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition;
		public static bool mouseHeld;
		public static bool mouseUp;

		public static int touchCount {
			get { return touches.Length; }
		}

		public static bool GetMouseButton (int button) {
			return button == 0 && mouseHeld;
		}

		public static bool GetMouseButtonUp (int button) {
			return button == 0 && mouseUp;
		}

		public static bool GetKey (KeyCode key) {
			return false;
		}
	}

	// An orthographic camera: the screen centre is the camera's x and y.
	public class Camera : Component {
		public float orthographicSize = 5f;

		public static Camera main {
			get {
				GameObject obj = GameObject.FindWithTag ("MainCamera");
				return obj ? obj.GetComponent<Camera> () : null;
			}
		}

		private float UnitsPerPixel {
			get { return 2f * orthographicSize / Screen.height; }
		}

		public Vector3 ScreenToWorldPoint (Vector3 point) {
			return new Vector3 (transform.position.x + (point.x - Screen.width / 2f) * UnitsPerPixel,
				transform.position.y + (point.y - Screen.height / 2f) * UnitsPerPixel,
				transform.position.z + point.z);
		}

		public Vector3 WorldToScreenPoint (Vector3 point) {
			return new Vector3 ((point.x - transform.position.x) / UnitsPerPixel + Screen.width / 2f,
				(point.y - transform.position.y) / UnitsPerPixel + Screen.height / 2f,
				point.z - transform.position.z);
		}
	}

	public static class Physics2D {
		// The box of an active object that holds the point, the frontmost (lowest z) of several.
		public static Collider2D OverlapPoint (Vector2 point) {
			Collider2D hit = null;
			foreach (GameObject obj in Scene.Active ()) {
				BoxCollider2D box = obj.GetComponent<BoxCollider2D> ();
				if (box != null && box.Holds (point) && (hit == null || obj.transform.position.z < hit.transform.position.z)) {
					hit = box;
				}
			}
			return hit;
		}
	}

	// The prefabs that the host registers; they are not part of the scene.
	public static class Resources {
		private static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject> ();

		public static void Add (GameObject prefab) {
			Scene.Remove (prefab);
			prefab.destroyed = false;
			prefabs[prefab.name] = prefab;
		}

		public static Object Load (string path) {
			GameObject prefab;
			prefabs.TryGetValue (path, out prefab);
			return prefab;
		}
	}

	public enum TextureFormat { RGB24 }

	public class Texture : Object {
	}

	// Nothing is drawn here; the texture only has to be there.
	public class Texture2D : Texture {
		public Texture2D (int width, int height, TextureFormat format, bool mipmap) {
		}

		public void ReadPixels (Rect source, int destX, int destY, bool recalculateMipMaps) {
		}

		public void SetPixel (int x, int y, Color color) {
		}

		public void Apply () {
		}
	}

	public static class GUI {
		public static Color color = Color.white;
		// The colour of the last texture drawn over the whole screen in this frame's GUI pass.
		public static Color? drawn;

		public static void DrawTexture (Rect position, Texture image) {
			if (position.width >= Screen.width && position.height >= Screen.height) {
				drawn = color;
			}
		}
	}
}
