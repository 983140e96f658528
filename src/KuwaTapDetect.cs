/*
 * Toggles a speech bubble over Kuwa; isActive records which state is showing. Showing hides the
 * question mark and fills the bubble's text, and hiding clears the text and shows the question
 * mark again. OnPointerClick and open show ClockTouchScript.getNow, openFukidasi shows text passed
 * in by the caller, and close always returns to the hidden state.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class KuwaTapDetect : MonoBehaviour, IPointerClickHandler {

	private ClockTouchScript clockScript;

	/// <summary>
	/// クワが話す時のフキダシオブジェクト
	/// </summary>
	public GameObject fukidasi;


	/// <summary>
	/// クワをタップしていない時のはてなオブジェクト
	/// </summary>
	public GameObject hatena;

	/// <summary>
	/// クワが鳴く時の効果音オブジェクト
	/// </summary>
	public AudioSource sound;

	/// <summary>
	/// クワのアクティブ状態（無効：false 有効：true）
	/// </summary>
	private bool isActive;


	// Use this for initialization
	void Start () {
		sound.Stop ();
		hatena.SetActive (true);
		fukidasi.SetActive (false);
		// The clock script is found under the object tagged MainCamera; getNow is read from it
		// every time the bubble opens.
		clockScript = GameObject.FindWithTag ("MainCamera").GetComponentInChildren<ClockTouchScript> ();
	}
	
	//タッチ時の処理
	public void OnPointerClick(PointerEventData eventData) {
		// A click toggles the bubble and plays the sound; openFukidasi toggles the same way but
		// plays no sound.
		if (eventData.clickCount > 0) {
			sound.Play();
			if (!isActive) {
				hatena.SetActive (false);
				fukidasi.SetActive (true);
				fukidasi.GetComponentInChildren<Text> ().text = clockScript.getNow ();
				isActive = true;
			} else {
				hatena.SetActive (true);
				fukidasi.GetComponentInChildren<Text> ().text = string.Empty;
				fukidasi.SetActive (false);
				isActive = false;
			}
		}
	}

	//タッチ時の処理
	public void open() {
		sound.Play();
		if (!isActive) {
			hatena.SetActive (false);
			fukidasi.SetActive (true);
			fukidasi.GetComponentInChildren<Text> ().text = clockScript.getNow ();
			isActive = true;
		} else {
			hatena.SetActive (true);
			fukidasi.GetComponentInChildren<Text> ().text = string.Empty;
			fukidasi.SetActive (false);
			isActive = false;
		}
	}

	//タッチ時の処理
	public void openFukidasi(string text) {
		if (!isActive) {
			hatena.SetActive (false);
			fukidasi.SetActive (true);
			fukidasi.GetComponentInChildren<Text> ().text = text;
			isActive = true;
		} else {
			hatena.SetActive (true);
			fukidasi.GetComponentInChildren<Text> ().text = string.Empty;
			fukidasi.SetActive (false);
			isActive = false;
		}
	}

	//フキダシ部分をタッチした時の処理
	public void close() {
		sound.Play();
		hatena.SetActive (true);
		fukidasi.GetComponentInChildren<Text> ().text = string.Empty;
		fukidasi.SetActive (false);
		isActive = false;
	}
}
