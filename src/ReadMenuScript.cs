/*
 * Runs the reading level menu and its results panel. Start caches the three level buttons and
 * fills the results panel from PlayerPrefs through calcSeiseki. Each level button saves the chosen
 * level under READ_LV and sets tapped so only one selection counts. It then starts a blinking
 * iTween whose callback loads ReadScene after three seconds. The results panel opens and closes by
 * scaling its height, and its two sub-panels trade places by sliding horizontally.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReadMenuScript : MonoBehaviour {
	public AudioSource choiseSound;
	public AudioSource bgm;
	public AudioSource windowSound;
	private GameObject lv1Menu;
	private GameObject lv2Menu;
	private GameObject lv3Menu;
	private GameObject recordMenu;
	private GameObject seisekiPanel;
	private Color alpha;
	/// <summary>
	/// Set on the first level press and never cleared, so later taps are ignored until the scene
	/// changes.
	/// </summary>
	private bool tapped = false;
	private float timer = 0;

	void Start () {
		lv1Menu = GameObject.Find ("Lv1Button");
		if(lv1Menu){
			alpha = lv1Menu.GetComponent<Image>().color;
		}
		
		lv2Menu = GameObject.Find ("Lv2Button");
		if(lv1Menu){
			alpha = lv2Menu.GetComponent<Image>().color;
		}
		
		lv3Menu = GameObject.Find ("Lv3Button");
		if(lv1Menu){
			alpha = lv3Menu.GetComponent<Image>().color;
		}

		seisekiPanel = GameObject.Find ("SeisekiPanel");

		calcSeiseki ();

	}
	
	// Update is called once per frame
	void Update () {
	}

	public void BackToReadMenu(){
		Application.LoadLevel("ReadMenuScene");
	}
	
	/// <summary>
	/// The level goes into PlayerPrefs so it outlasts the scene load; all three buttons load the
	/// same ReadScene and differ only in this value.
	/// </summary>
	public void GoToLv1(){
		if(!tapped){
			PlayerPrefs.SetInt ("READ_LV", 1);
			tapped = true;
			bgm.Stop();
			choiseSound.Play();
			iTween.ValueTo(gameObject, iTween.Hash(
				"from", 1.0f,
				"to", 0.0f,
				"time", 0.2f,
				"looptype", iTween.LoopType.pingPong,
				"onupdate", "UpdateHandlerReadLv1"
				));
		}
	}

	public void GoToLv2(){
		if(!tapped){
			PlayerPrefs.SetInt ("READ_LV", 2);
			tapped = true;
			bgm.Stop();
			choiseSound.Play();
			iTween.ValueTo(gameObject, iTween.Hash(
				"from", 1.0f,
				"to", 0.0f,
				"time", 0.2f,
				"looptype", iTween.LoopType.pingPong,
				"onupdate", "UpdateHandlerReadLv2"
				));
		}
	}
	
	public void GoToLv3(){
		if(!tapped){
			PlayerPrefs.SetInt ("READ_LV", 3);
			tapped = true;
			bgm.Stop();
			choiseSound.Play();
			iTween.ValueTo(gameObject, iTween.Hash(
				"from", 1.0f,
				"to", 0.0f,
				"time", 0.2f,
				"looptype", iTween.LoopType.pingPong,
				"onupdate", "UpdateHandlerReadLv3"
				));
		}
	}

	/// <summary>
	/// Fades the level 1 button with the tween value and loads ReadScene once the accumulated frame
	/// time passes three seconds.
	/// </summary>
	private void UpdateHandlerReadLv1(float value) {
		alpha.a = value;
		lv1Menu.GetComponent<Image>().color = alpha;
		timer += Time.deltaTime;
		if(timer > 3){
			Application.LoadLevel("ReadScene");
		}
	}

	private void UpdateHandlerReadLv2(float value) {
		alpha.a = value;
		lv2Menu.GetComponent<Image>().color = alpha;
		timer += Time.deltaTime;
		if(timer > 3){
			Application.LoadLevel("ReadScene");
		}
	}

	private void UpdateHandlerReadLv3(float value) {
		alpha.a = value;
		lv3Menu.GetComponent<Image>().color = alpha;
		timer += Time.deltaTime;
		if(timer > 3){
			Application.LoadLevel("ReadScene");
		}
	}

	/// <summary>
	/// The panel is shown by scaling its y to 1 over one second, and closeSeiseki hides it by
	/// scaling y back to 0, rather than by deactivating it.
	/// </summary>
	public void openSeiseki(){
		windowSound.Play ();
		iTween.ScaleTo (seisekiPanel, iTween.Hash (
			"y", 1,
			"time", 1.0f
		));
	}

	public void closeSeiseki(){
		windowSound.Play ();
		iTween.ScaleTo (seisekiPanel, iTween.Hash (
			"y", 0,
			"time", 1.0f
		));
	}

	/// <summary>
	/// posX is read before either move starts, so NigatePanel lands where TokuiPanel was while
	/// TokuiPanel slides out to world x 1800, both over one second.
	/// </summary>
	public void changeNigate(){
		GameObject tokuiPanel = GameObject.Find ("TokuiPanel");
		float posX = tokuiPanel.transform.position.x;

		GameObject nigatePanel = GameObject.Find ("NigatePanel");

		iTween.MoveTo (tokuiPanel, iTween.Hash (
			"x", +1800f,
			"time", 1.0f
		));
		iTween.MoveTo (nigatePanel, iTween.Hash (
			"x", posX,
			"time", 1.0f
		));
	}

	/// <summary>
	/// Reverse of changeNigate: TokuiPanel takes NigatePanel's current x while NigatePanel slides
	/// out to x -1800.
	/// </summary>
	public void changeTokui(){
		GameObject tokuiPanel = GameObject.Find ("TokuiPanel");

		GameObject nigatePanel = GameObject.Find ("NigatePanel");
		float posX = nigatePanel.transform.position.x;

		iTween.MoveTo (tokuiPanel, iTween.Hash (
			"x", posX,
			"time", 1.0f
		));
		iTween.MoveTo (nigatePanel, iTween.Hash (
			"x", -1800f,
			"time", 1.0f
		));
	}

	/// <summary>
	/// Fills the results panel: the three best scores, then the top three hour and minute slots by
	/// OK count (Tokui labels) and by NG count (Nigate labels).
	/// </summary>
	private void calcSeiseki(){
		int highScore1 = PlayerPrefs.GetInt ("READ_HIGH_LV1");
		int highScore2 = PlayerPrefs.GetInt ("READ_HIGH_LV2");
		int highScore3 = PlayerPrefs.GetInt ("READ_HIGH_LV3");
		
		// A stored score of 0, which a missing key also returns, is shown as --.
		if(highScore1 != 0){
			GameObject.Find ("HighScore1").GetComponentInChildren<Text>().text
			= highScore1.ToString ();
		}else{
			GameObject.Find ("HighScore1").GetComponentInChildren<Text>().text
			= "--";
		}

		if(highScore2 != 0){
			GameObject.Find ("HighScore2").GetComponentInChildren<Text>().text
			= highScore2.ToString ();
		}else{
			GameObject.Find ("HighScore2").GetComponentInChildren<Text>().text
			= "--";
		}

		if(highScore3 != 0){
			GameObject.Find ("HighScore3").GetComponentInChildren<Text>().text
			= highScore3.ToString ();
		}else{
			GameObject.Find ("HighScore3").GetComponentInChildren<Text>().text
			= "--";
		}


		// Each array is {slot, count}; slot 99 marks an empty rank, and its count of 0 lets any
		// positive count enter.
		int[] tokuiHour1 = {99,00};
		int[] tokuiHour2 = {99,00};
		int[] tokuiHour3 = {99,00};
		int[] nigateHour1 = {99,00};
		int[] nigateHour2 = {99,00};
		int[] nigateHour3 = {99,00};
		int[] tokuiMin1 = {99,00};
		int[] tokuiMin2 = {99,00};
		int[] tokuiMin3 = {99,00};
		int[] nigateMin1 = {99,00};
		int[] nigateMin2 = {99,00};
		int[] nigateMin3 = {99,00};

		// Twelve buckets: i is the hour slot 0 to 11, and i * 5 is the minute slot 0 to 55.
		for(int i = 0; i < 12; i++){

			int hour =  i;
			int okHour = PlayerPrefs.GetInt ("READ_OK_HOUR"+ hour);
			int ngHour = PlayerPrefs.GetInt ("READ_NG_HOUR"+ hour);

			int min = i * 5;
			int okMin = PlayerPrefs.GetInt ("READ_OK_MIN"+ min);
			int ngMin = PlayerPrefs.GetInt ("READ_NG_MIN"+ min);

			// A positive count at least the third-place count takes third, then moves up past
			// second and first while it is at least as large, pushing those down. Because the
			// tests use <=, a tie goes to the later slot. E.g. hours 2, 7 and 9 with counts 5, 3
			// and 5 end ranked 9, 2, 7.
			if(tokuiHour3[1] <= okHour && okHour > 0){
				tokuiHour3 = new int[2]{hour, okHour};
				if(tokuiHour2[1] <= okHour){
					tokuiHour3 = new int[2]{tokuiHour2[0],tokuiHour2[1]};
					tokuiHour2 = new int[2]{hour, okHour};
				}
				if(tokuiHour1[1] <= okHour){
					tokuiHour2 = new int[2]{tokuiHour1[0],tokuiHour1[1]};
					tokuiHour1 = new int[2]{hour, okHour};
				}
			}

			// The same insertion repeats for NG hour counts and for the OK and NG minute counts.
			if(nigateHour3[1] <= ngHour && ngHour > 0){
				nigateHour3 = new int[2]{hour, ngHour};
				if(nigateHour2[1] <= ngHour){
					nigateHour3 = new int[2]{nigateHour2[0],nigateHour2[1]};
					nigateHour2 = new int[2]{hour, ngHour};
				}
				if(nigateHour1[1] <= ngHour){
					nigateHour2 = new int[2]{nigateHour1[0],nigateHour1[1]};
					nigateHour1 = new int[2]{hour, ngHour};
				}
			}

			if(tokuiMin3[1] <= okMin && okMin > 0){
				tokuiMin3 = new int[2]{min, okMin};
				if(tokuiMin2[1] <= okMin){
					tokuiMin3 = new int[2]{tokuiMin2[0],tokuiMin2[1]};
					tokuiMin2 = new int[2]{min, okMin};
				}
				if(tokuiMin1[1] <= okMin){
					tokuiMin2 = new int[2]{tokuiMin1[0],tokuiMin1[1]};
					tokuiMin1 = new int[2]{min, okMin};
				}
			}
			
			if(nigateMin3[1] <= ngMin && ngMin > 0){
				nigateMin3 = new int[2]{min, ngMin};
				if(nigateMin2[1] <= ngMin){
					nigateMin3 = new int[2]{nigateMin2[0],nigateMin2[1]};
					nigateMin2 = new int[2]{min, ngMin};
				}
				if(nigateMin1[1] <= ngMin){
					nigateMin2 = new int[2]{nigateMin1[0],nigateMin1[1]};
					nigateMin1 = new int[2]{min, ngMin};
				}
			}
		}


		// A rank still holding slot 99 received no positive count and shows --; any other rank
		// shows its slot with the localized hour suffix.
		if(tokuiHour1[0] != 99){
			GameObject.Find ("TokuiHour1").GetComponentInChildren<Text>().text
				= tokuiHour1[0].ToString () + LanguageScript.getString("OCLOCK_T");
		}else{
			GameObject.Find ("TokuiHour1").GetComponentInChildren<Text>().text
				= "--";
		}
		
		if(tokuiHour2[0] != 99){
			GameObject.Find ("TokuiHour2").GetComponentInChildren<Text>().text
				= tokuiHour2[0].ToString () + LanguageScript.getString("OCLOCK_T");
		}else{
			GameObject.Find ("TokuiHour2").GetComponentInChildren<Text>().text
				= "--";
		}
		
		if(tokuiHour3[0] != 99){
			GameObject.Find ("TokuiHour3").GetComponentInChildren<Text>().text
				= tokuiHour3[0].ToString () + LanguageScript.getString("OCLOCK_T");
		}else{
			GameObject.Find ("TokuiHour3").GetComponentInChildren<Text>().text
				= "--";
		}
		
		// Minute ranks use the MIN_T suffix instead.
		if(tokuiMin1[0] != 99){
			GameObject.Find ("TokuiMin1").GetComponentInChildren<Text>().text
				= tokuiMin1[0].ToString () + LanguageScript.getString("MIN_T");
		}else{
			GameObject.Find ("TokuiMin1").GetComponentInChildren<Text>().text
				= "--";
		}
		
		if(tokuiMin2[0] != 99){
			GameObject.Find ("TokuiMin2").GetComponentInChildren<Text>().text
				= tokuiMin2[0].ToString () + LanguageScript.getString("MIN_T");
		}else{
			GameObject.Find ("TokuiMin2").GetComponentInChildren<Text>().text
				= "--";
		}
		
		if(tokuiMin3[0] != 99){
			GameObject.Find ("TokuiMin3").GetComponentInChildren<Text>().text
				= tokuiMin3[0].ToString () + LanguageScript.getString("MIN_T");
		}else{
			GameObject.Find ("TokuiMin3").GetComponentInChildren<Text>().text
				= "--";
		}
		
		if(nigateHour1[0] != 99){
			GameObject.Find ("NigateHour1").GetComponentInChildren<Text>().text
				= nigateHour1[0].ToString () + LanguageScript.getString("OCLOCK_T");
		}else{
			GameObject.Find ("NigateHour1").GetComponentInChildren<Text>().text
				= "--";
		}
		
		if(nigateHour2[0] != 99){
			GameObject.Find ("NigateHour2").GetComponentInChildren<Text>().text
				= nigateHour2[0].ToString () + LanguageScript.getString("OCLOCK_T");
		}else{
			GameObject.Find ("NigateHour2").GetComponentInChildren<Text>().text
				= "--";
		}
		
		if(nigateHour3[0] != 99){
			GameObject.Find ("NigateHour3").GetComponentInChildren<Text>().text
				= nigateHour3[0].ToString () + LanguageScript.getString("OCLOCK_T");
		}else{
			GameObject.Find ("NigateHour3").GetComponentInChildren<Text>().text
				= "--";
		}
		
		if(nigateMin1[0] != 99){
			GameObject.Find ("NigateMin1").GetComponentInChildren<Text>().text
				= nigateMin1[0].ToString () + LanguageScript.getString("MIN_T");
		}else{
			GameObject.Find ("NigateMin1").GetComponentInChildren<Text>().text
				= "--";
		}
		
		if(nigateMin2[0] != 99){
			GameObject.Find ("NigateMin2").GetComponentInChildren<Text>().text
				= nigateMin2[0].ToString () + LanguageScript.getString("MIN_T");
		}else{
			GameObject.Find ("NigateMin2").GetComponentInChildren<Text>().text
				= "--";
		}
		
		if(nigateMin3[0] != 99){
			GameObject.Find ("NigateMin3").GetComponentInChildren<Text>().text
				= nigateMin3[0].ToString () + LanguageScript.getString("MIN_T");
		}else{
			GameObject.Find ("NigateMin3").GetComponentInChildren<Text>().text
				= "--";
		}
	}
	
	public void GoToMenu(){
		Application.LoadLevel("MenuScene");
	}
}
