/*
 * Drives the main menu: it starts the AppCCloud SDK once, shows or hides the play-limit badges and
 * shop button from a cached purchase count, and sends the player to the free, read, adjust or demo
 * scenes. Each Go button sets the shared tapped flag and starts an iTween value tween. That
 * tween's per-frame callback fades the button and advances the shared timer, loading the next
 * scene once more than three seconds have passed. Read and adjust stop after three recorded plays
 * without a purchase, and the purchase view opens instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuScript : MonoBehaviour {
	

	/// <summary>
	/// Store item identifiers passed to AppCCloud; Android uses the first, every other platform the
	/// second.
	/// </summary>
	private const string androidItemId = "enable_play_game";
	private const string iosItemId = "unlock_play_game";

	private const string amazonSku = "jalvira.luclock.unlock";
	
	/// <summary>
	/// Static, so the SDK instance survives scene loads; Awake builds it only while it is still
	/// null, so returning to this menu does not start it again.
	/// </summary>
	private static AppCCloud appCCloud = null;
	public AudioSource choiseSound;
	public AudioSource bgm;
	private GameObject freeMenu;
	private GameObject readMenu;
	private GameObject adjustMenu;
	private GameObject optionPanel;
	private GameObject purchasePanel;
	private GameObject readRest;
	private GameObject adjustRest;
	private Color alpha;
	/// <summary>
	/// Set by the first Go press and cleared only when the purchase view opens instead, so repeated
	/// taps during a fade cannot start a second tween or scene load.
	/// </summary>
	private bool tapped = false;
	private int playCount = 0;
	private int readPlayCount = 0;
	private int adjustPlayCount = 0;
	private int itemCount = -1;

	void Awake () {
		if( appCCloud == null ) {
			appCCloud = new AppCCloud().On( AppCCloud.API.All ).SetMK_iOS( "YOUR_MEDIA_KEY" ).Start();
		}
	}

	/// <summary>
	/// Only a nonzero cached ITEM_COUNT skips the store query, so while nothing is bought every
	/// call asks AppCCloud again; e.g. cached 0 and the store answers 1, then 1 is saved and later
	/// calls return it directly.
	/// </summary>
	private int getItemCount(){
		int itemCount = PlayerPrefs.GetInt ("ITEM_COUNT",0);
		if (itemCount != 0) {
			return itemCount;
		} else {
			if (Application.platform == RuntimePlatform.Android) {
				itemCount = appCCloud.Purchase.GetItemCount (androidItemId);
			} else {
				itemCount = appCCloud.Purchase.GetItemCount (iosItemId);
			}
			PlayerPrefs.SetInt ("ITEM_COUNT", itemCount);
			return itemCount;
		}
	}

	/// <summary>
	/// Seconds accumulated by whichever fade callback is running; tapped keeps it to one fade per
	/// scene.
	/// </summary>
	private float timer = 0;
	void Start () {

		optionPanel = GameObject.Find ("OptionPanel");
		if (optionPanel != null) {
			optionPanel.SetActive (false);
		}

		purchasePanel = GameObject.Find ("PurchasePanel");
		if (purchasePanel != null) {
			purchasePanel.SetActive (false);
		}

		// alpha is overwritten by each button found, so the handlers start from the colour of the
		// last one found and change only its alpha.
		freeMenu = GameObject.Find ("FreeButton");
		if(freeMenu){
			alpha = freeMenu.GetComponent<Image>().color;
		}
		
		readMenu = GameObject.Find ("ReadButton");
		if(readMenu){
			alpha = readMenu.GetComponent<Image>().color;
		}

		adjustMenu = GameObject.Find ("AdjustButton");
		if(adjustMenu){
			alpha = adjustMenu.GetComponent<Image>().color;
		}

		playCount = PlayerPrefs.GetInt ("PLAY_COUNT", 0);
		playCount = playCount + 1;
		PlayerPrefs.SetInt ("PLAY_COUNT", playCount);

		readRest = GameObject.Find ("ReadRest");
		adjustRest = GameObject.Find ("AdjustRest");

		// GameObject.Find returns only active objects, so the badges and shop button are looked up
		// before being hidden here.
		if (getItemCount () > 0) {
			readRest.SetActive (false);
			adjustRest.SetActive (false);
			GameObject.Find ("ShopButton").SetActive (false);
		} else {
			// Each badge shows the plays left out of three; e.g. READ_PLAY_COUNT 1 replaces {n}
			// with 2, a missing key reads as 0 and gives 3, and from 3 upward the unlock text is
			// shown.
			readPlayCount = PlayerPrefs.GetInt ("READ_PLAY_COUNT");
			Text readRestText = GameObject.Find (
				"ReadRest"
			).GetComponentInChildren<Text>();
			if (readPlayCount < 3) {
				readRestText.text = LanguageScript.getString ("REST_PLAY_T").Replace ("{n}", (3 - readPlayCount).ToString ());
			} else {
				readRestText.text = LanguageScript.getString ("UNLOCK_T");
			}
			adjustPlayCount = PlayerPrefs.GetInt ("ADJUST_PLAY_COUNT");
			Text adjustRestText = GameObject.Find (
				"AdjustRest"
			).GetComponentInChildren<Text>();
			if (adjustPlayCount < 3) {
				adjustRestText.text = LanguageScript.getString ("REST_PLAY_T").Replace ("{n}", (3 - adjustPlayCount).ToString ());
			} else {
				adjustRestText.text = LanguageScript.getString ("UNLOCK_T");

			}
			readRest.SetActive (true);
			adjustRest.SetActive (true);
		}
	}

	/// <summary>
	/// Re-renders both badge texts with the same rules as Start. A hidden ReadRest, as after a
	/// purchase, is not found by GameObject.Find, so the update is skipped; when ReadRest exists,
	/// AdjustRest is assumed to exist too.
	/// </summary>
	public static void changeLang(){
		int readPlayCount = PlayerPrefs.GetInt ("READ_PLAY_COUNT");
		GameObject readRest = GameObject.Find ("ReadRest");
		if(readRest != null){
			Text readRestText = readRest.GetComponentInChildren<Text>();
			if (readPlayCount < 3) {
				readRestText.text = LanguageScript.getString ("REST_PLAY_T").Replace ("{n}", (3 - readPlayCount).ToString ());
			} else {
				readRestText.text = LanguageScript.getString ("UNLOCK_T");
			}
			int adjustPlayCount = PlayerPrefs.GetInt ("ADJUST_PLAY_COUNT");
			Text adjustRestText = GameObject.Find (
				"AdjustRest"
			).GetComponentInChildren<Text>();
			if (adjustPlayCount < 3) {
				adjustRestText.text = LanguageScript.getString ("REST_PLAY_T").Replace ("{n}", (3 - adjustPlayCount).ToString ());
			} else {
				adjustRestText.text = LanguageScript.getString ("UNLOCK_T");
				
			}
		}
	}

	void Update () {
		if(Application.platform == RuntimePlatform.Android){
			if(!Input.GetKey(KeyCode.Home)){
				if(Input.GetKey(KeyCode.Escape)){
				}
			}
		}
	}

	public void GoToFree(){
		if(!tapped){
			tapped = true;
			bgm.Stop();
			choiseSound.Play();
			// A 0.2 s ping-pong tween between 1 and 0 makes the button blink; iTween passes each
			// value to UpdateHandlerFree on this object until the scene changes.
			iTween.ValueTo(gameObject, iTween.Hash(
				"from", 1.0f,
				"to", 0.0f,
				"time", 0.2f,
				"looptype", iTween.LoopType.pingPong,
				"onupdate", "UpdateHandlerFree"
				));
		}
	}

	/// <summary>
	/// With no saved lang preference, the device system language name is used; it is applied after
	/// the panel is activated.
	/// </summary>
	public void OpenPurchasePanel(){
		purchasePanel.SetActive (true);
		string lang = PlayerPrefs.GetString ("lang");
		if (string.IsNullOrEmpty (lang)) {
			lang = Application.systemLanguage.ToString();
		}
		LanguageScript.applyLang (lang);
	}

	public void closePurchasePanel(){
		purchasePanel.SetActive (false);
	}

	public void OpenPurchaseView(){
		appCCloud.Purchase.OpenPurchaseView ();
	}

	public void GoToReadMenu(){
		if (!tapped) {
			tapped = true;
			// Three or more recorded reads with no purchase open the store instead; tapped is
			// reset so the button can be pressed again.
			if (PlayerPrefs.GetInt ("READ_PLAY_COUNT", 0) >= 3 && getItemCount() < 1) {
				appCCloud.Purchase.OpenPurchaseView ();
				tapped = false;
			} else {
				// Audio is optional here: the fade still runs if either source is unassigned.
				if (bgm != null && choiseSound != null) {
					bgm.Stop ();
					choiseSound.Play ();
				}
				iTween.ValueTo (gameObject, iTween.Hash (
					"from", 1.0f,
					"to", 0.0f,
					"time", 0.2f,
					"looptype", iTween.LoopType.pingPong,
					"onupdate", "UpdateHandlerRead"
				));
			}
		}
	}

	public void GoToAdjustMenu(){
		if (!tapped) {
			tapped = true;
			// Same three-play gate, counted separately under ADJUST_PLAY_COUNT.
			if (PlayerPrefs.GetInt ("ADJUST_PLAY_COUNT", 0) >= 3 && getItemCount() < 1) {
				appCCloud.Purchase.OpenPurchaseView ();
				tapped = false;
			} else {
				if (bgm != null && choiseSound != null) {
					bgm.Stop ();
					choiseSound.Play ();
				}
				iTween.ValueTo (gameObject, iTween.Hash (
					"from", 1.0f,
					"to", 0.0f,
					"time", 0.2f,
					"looptype", iTween.LoopType.pingPong,
					"onupdate", "UpdateHandlerAdjust"
				));
			}
		}
	}

	public void GoToDemo(){
		Application.LoadLevel("DemoScene");
	}

	public void GoToOfficial(){
		// The link buttons act only on Android and do nothing elsewhere.
		if(Application.platform == RuntimePlatform.Android){
			Application.OpenURL(
				"http://official-site.example/"
			);
		}
	}

	public void GoToBradeRel(){
		if(Application.platform == RuntimePlatform.Android){
			Application.OpenURL(
				"http://design-studio.example/"
			);
		}
	}

	public void GoToJalviRa(){
		if(Application.platform == RuntimePlatform.Android){
			Application.OpenURL(
				"http://developer-site.example/"
			);
		}
	}

	public void openOptionPanel(){
		optionPanel.SetActive (true);
		string lang = PlayerPrefs.GetString ("lang");
		if (string.IsNullOrEmpty (lang)) {
			lang = Application.systemLanguage.ToString();
		}
		LanguageScript.applyLang (lang);
	}

	public void closeOptionPanel(){
		optionPanel.SetActive (false);
	}

	/// <summary>
	/// Sets the stored colour's alpha to the tween value, adds the frame time, and loads FreeScene
	/// once the total exceeds three seconds.
	/// </summary>
	private void UpdateHandlerFree(float value) {
		alpha.a = value;
		freeMenu.GetComponent<Image>().color = alpha;
		timer += Time.deltaTime;
		if(timer > 3){
			Application.LoadLevel("FreeScene");
		}
	}

	private void UpdateHandlerRead(float value) {
		alpha.a = value;
		// With no button to fade, the scene loads on the first callback.
		if(readMenu != null){
			readMenu.GetComponent<Image>().color = alpha;
			timer += Time.deltaTime;
			if(timer > 3){
				Application.LoadLevel("ReadMenuScene");
			}
		}else{
			Application.LoadLevel("ReadMenuScene");
		}
	}

	private void UpdateHandlerAdjust(float value) {
		alpha.a = value;
		if(adjustMenu != null){
			adjustMenu.GetComponent<Image>().color = alpha;
			timer += Time.deltaTime;
			if(timer > 3){
				Application.LoadLevel("AdjustMenuScene");
			}
		}else{
			Application.LoadLevel("AdjustMenuScene");
		}
	}
}
