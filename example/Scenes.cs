// The scenes that the host builds: the objects that the game's scenes hold in Unity, by the names
// the scripts look up, with the scripts' public fields set and blank placeholder sprites. Any other
// scene name loads empty.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {

	/// <summary>
	/// Runs from Scene.Load after the old objects are cleared. Objects enter the scene in the order
	/// they are made, and GameObject.Find searches, Show lists and Frame starts behaviours in that
	/// same order.
	/// </summary>
	public static void Build (string name) {
		if (name == "MenuScene") {
			Menu ();
		} else if (name == "ReadMenuScene") {
			Records<ReadMenuScript> ();
		} else if (name == "AdjustMenuScene") {
			Records<AdjustMenuScript> ();
		} else if (name == "AdjustScene") {
			Adjust ();
		} else if (name == "FreeScene") {
			Free ();
		}
	}

	// LanguageScript's object is made first, so that its Start runs first.
	private static GameObject MainCamera () {
		Make ("Language").AddComponent<LanguageScript> ();
		GameObject camera = Make ("Main Camera");
		// Camera.main finds the camera by this tag. At x and y 0 the camera puts the world origin
		// at the screen centre, (540, 960).
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3 (0f, 0f, -10f);
		camera.AddComponent<Camera> ();
		return camera;
	}

	private static void Menu () {
		GameObject camera = MainCamera ();
		MenuScript menu = camera.AddComponent<MenuScript> ();
		camera.AddComponent<FadeManager> ();
		menu.choiseSound = Sound ("choiseSound", camera);
		menu.bgm = Sound ("bgm", camera);
		// Played before the first frame, so the first screen already lists bgm as playing.
		menu.bgm.Play ();
		foreach (string mode in new[] { "Free", "Read", "Adjust" }) {
			GameObject button = Make (mode + "Button");
			button.AddComponent<Image> ();
			// For "Free" this makes FreeButton with a child label FREE_T tagged lang.
			Label (mode.ToUpper () + "_T", button).tag = "lang";
		}
		Label ("ReadRest");
		Label ("AdjustRest");
		Make ("ShopButton");
		Make ("PurchasePanel");
		GameObject options = Make ("OptionPanel");
		options.AddComponent<OptionPanelScript> ();
		foreach (string language in new[] { "Ja", "En", "De", "Fr", "Kr", "ChH", "ChK" }) {
			// All seven toggles share OptionPanel as their parent, and that is the group the
			// host's toggle command switches between.
			Make (language + "Toggle", options).AddComponent<Toggle> ();
		}
	}

	// ReadMenuScene and AdjustMenuScene.
	private static void Records<T> () where T : Component, new () {
		GameObject menu = MainCamera ();
		// dynamic is needed because T is only known to be a Component. The fields are looked up
		// when this runs, so a script that lacks one of them throws here.
		dynamic script = menu.AddComponent<T> ();
		script.choiseSound = Sound ("choiseSound", menu);
		script.bgm = Sound ("bgm", menu);
		script.windowSound = Sound ("windowSound", menu);
		script.bgm.Play ();
		for (int i = 1; i <= 3; i++) {
			Make ("Lv" + i + "Button").AddComponent<Image> ();
		}
		GameObject records = Make ("SeisekiPanel");
		records.transform.localScale = new Vector3 (1f, 0f, 1f);
		GameObject best = Make ("TokuiPanel", records);
		GameObject worst = Make ("NigatePanel", records);
		worst.transform.position = new Vector3 (-1800f, 0f, 0f);
		// Three of each: HighScore1 to 3 go under SeisekiPanel, the Tokui labels under TokuiPanel
		// and the Nigate ones under NigatePanel, 15 labels in all.
		for (int i = 1; i <= 3; i++) {
			Label ("HighScore" + i, records);
			Label ("TokuiHour" + i, best);
			Label ("TokuiMin" + i, best);
			Label ("NigateHour" + i, worst);
			Label ("NigateMin" + i, worst);
		}
	}

	private static void Adjust () {
		GameObject camera = MainCamera ();
		AdjustTouchScript game = camera.AddComponent<AdjustTouchScript> ();
		game.Tyosin = Hand ();
		game.Tansin = Make ("tansin");
		game.Sky = Make ("sky");
		game.seikaiSound = Sound ("seikaiSound", camera);
		game.hazureSound = Sound ("hazureSound", camera);
		game.hueSound = Sound ("hueSound", camera);
		// Sprites are not GameObjects, so these never enter the scene and Show never lists them.
		game.luYatta = Blank ("luYatta");
		game.luFutsu = Blank ("luFutsu");
		game.luZannen = Blank ("luZannen");
		// Renderer.enabled starts true, so Show lists each of these as "renderer on".
		foreach (string name in new[] { "lu", "kuwa", "sleeplu", "sleepkuwa" }) {
			Make (name).AddComponent<SpriteRenderer> ();
		}
		Make ("TutorialPanel");
		Make ("SeikaiPanel");
		Make ("HazurePanel");
		Label ("ReadyPanel");
		Make ("TimeUpPanel");
		GameObject result = Make ("ResultPanel");
		Label ("score", result);
		Label ("comment", result);
		GameObject lu = Make ("luResult", result);
		lu.AddComponent<Image> ();
		lu.AddComponent<RectTransform> ();
		Make ("OkButton");
		Label ("question");
		Label ("time");
		Label ("point");
	}

	private static void Free () {
		GameObject camera = MainCamera ();
		camera.AddComponent<AudioSource> ();
		// GetComponents returns the two sources in the order they were added, so Show names them
		// "plays 0" and "plays 1".
		camera.AddComponent<AudioSource> ();
		ClockTouchScript clock = camera.AddComponent<ClockTouchScript> ();
		clock.Tyosin = Hand ();
		clock.Tansin = Make ("tansin");
		clock.Sky = Make ("sky");
		Make ("lu").AddComponent<SpriteRenderer> ();
		Make ("sleeplu").AddComponent<SpriteRenderer> ();
		GameObject kuwa = Make ("kuwa");
		// With the default 1 by 1 box, OverlapPoint hits kuwa for world x 1 to 2 and y -3.5 to
		// -2.5, which holds (1.5, -3), the point that "mouse kuwa" aims at.
		kuwa.transform.position = new Vector3 (1.5f, -3f, 0f);
		kuwa.AddComponent<SpriteRenderer> ();
		kuwa.AddComponent<BoxCollider2D> ();
		KuwaTapDetect tap = kuwa.AddComponent<KuwaTapDetect> ();
		tap.sound = kuwa.AddComponent<AudioSource> ();
		tap.fukidasi = Make ("fukidasi");
		// As a child of fukidasi, this label is inactive whenever fukidasi is.
		Label ("fukidasiText", tap.fukidasi);
		tap.hatena = Make ("hatena");
		Make ("sleepkuwa").AddComponent<SpriteRenderer> ();
		foreach (string icon in new[] { "icon_hen", "icon_bone", "icon_lunch", "icon_oyatu", "icon_dinner", "icon_brush" }) {
			Make (icon).AddComponent<SpriteRenderer> ().sprite = Blank (icon);
		}
		GameObject eventPanel = Make ("eventPanel");
		Label ("eventText", eventPanel);
		Make ("itemImage", eventPanel).AddComponent<Image> ();
		Make ("tutorial");
		Make ("FlashPanel").transform.localScale = new Vector3 (1f, 0f, 1f);
		Make ("hen-left").transform.position = new Vector3 (-10f, -10f, -2f);
		Make ("hen-right").transform.position = new Vector3 (10f, -10f, -2f);
		Path ("luPath", new Vector3 (-2f, 3f, -3f), new Vector3 (-0.5f, 3.5f, -3f), new Vector3 (1f, 2.5f, -3f));
		Path ("kuwaPath", new Vector3 (1.4f, -2.7f, -3f), new Vector3 (0.5f, -1.5f, -3f), new Vector3 (-1f, -2f, -3f));
		foreach (string sound in new[] { "hyun1", "strike1", "pon", "jump", "chiken-cry", "iconDispSound" }) {
			GameObject prefab = Make (sound);
			prefab.AddComponent<AudioSource> ();
			// Resources.Add takes the prefab out of the scene, so Find and Show miss it, and
			// Resources.Load returns it by name; Instantiate copies it back in as, for example,
			// "pon(Clone)".
			Resources.Add (prefab);
		}
		foreach (string food in new[] { "bone", "pasta", "daughnut", "dinner" }) {
			GameObject prefab = Make (food);
			// Clone copies the tag, so FindGameObjectsWithTag finds the spawned copies.
			prefab.tag = "eventObj";
			prefab.AddComponent<SpriteRenderer> ().sprite = Blank (food);
			prefab.AddComponent<BoxCollider2D> ();
			prefab.AddComponent<EventObjectScript> ();
			Resources.Add (prefab);
		}
	}

	// The minute hand: turned about its foot at the centre, with a box along it.
	private static GameObject Hand () {
		GameObject hand = Make ("tyosin");
		hand.tag = "tyosin";
		BoxCollider2D box = hand.AddComponent<BoxCollider2D> ();
		// In the hand's own frame the box spans x -0.15 to 0.15 and y -0.2 to 2.0. When the hand
		// is turned 90, Holds maps world (-1, 0) back to (0, 1), which is inside the box.
		box.size = new Vector2 (0.3f, 2.2f);
		box.offset = new Vector2 (0f, 0.9f);
		hand.AddComponent<AudioSource> ();
		return hand;
	}

	private static void Path (string name, params Vector3[] nodes) {
		iTweenPath path = Make (name).AddComponent<iTweenPath> ();
		path.pathName = name;
		path.nodes = nodes;
	}

	/// <summary>
	/// The GameObject constructor adds the object to Scene.objects. Setting the parent also adds it
	/// to the parent's children, which GetComponentsInChildren and Remove follow.
	/// </summary>
	private static GameObject Make (string name, GameObject parent = null) {
		GameObject obj = new GameObject (name);
		if (parent != null) {
			obj.transform.parent = parent.transform;
		}
		return obj;
	}

	private static GameObject Label (string name, GameObject parent = null) {
		GameObject label = Make (name, parent);
		label.AddComponent<Text> ();
		return label;
	}

	private static AudioSource Sound (string name, GameObject parent) {
		return Make (name, parent).AddComponent<AudioSource> ();
	}

	private static Sprite Blank (string name) {
		Sprite sprite = new Sprite ();
		sprite.name = name;
		return sprite;
	}
}
