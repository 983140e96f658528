using UnityEngine;

public class FadeManager : MonoBehaviour {

	private Texture2D blackTexture;
	private float fadeAlpha = 0.0f;
	private bool isFading = false;    
	private float fadeInTimer = 0.0f;
	private float fadeOutTimer = 0.0f;
	public void Awake() {

		// The texture's colour does not matter, because OnGUI tints it black through GUI.color and
		// controls opacity with fadeAlpha.
		blackTexture = new Texture2D(32, 32, TextureFormat.RGB24, false);
		blackTexture.ReadPixels(new Rect(0.0f, 0.0f, 32.0f, 32.0f), 0, 0, false);
		blackTexture.SetPixel(0, 0, Color.white);
		blackTexture.Apply();        

	}

	// Use this for initialization
	void Start () {
	
	}
	
	public void OnGUI() {
		GUI.color = new Color(0.0f, 0.0f, 0.0f, fadeAlpha);
		GUI.DrawTexture(new Rect(0.0f, 0.0f, Screen.width, Screen.height), blackTexture);        
	}
	
	// Update is called once per frame
	void Update () {
		float fadeTime = 3.0f;
		isFading = true;
		// The timers are kept between frames, so each frame takes the fade one step on: to black
		// over fadeTime, then back over fadeTime.
		if (fadeInTimer <= fadeTime) {
			fadeAlpha = Mathf.Lerp(0.0f, 1.0f, fadeInTimer / fadeTime);            
			fadeInTimer += Time.deltaTime;
			return;
		}
		if (fadeOutTimer <= fadeTime) {
			fadeAlpha = Mathf.Lerp(1.0f, 0.0f, fadeOutTimer / fadeTime);           
			fadeOutTimer += Time.deltaTime;
			return;
		}
		isFading = false;
		
	}
}
