/*
 * Reflects the saved language in the option panel by switching on the matching toggle when the
 * panel starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionPanelScript : MonoBehaviour {
	void Start () {
		string lang = PlayerPrefs.GetString ("lang");
		// Exactly one toggle is set: Chinese and ChineseTraditional share the ChH toggle, and any
		// other value, including an empty or missing preference, selects English.
		if (lang == "Japanese") {
			Toggle toggle = GameObject.Find ("JaToggle").GetComponentInChildren<Toggle>();
			toggle.isOn = true;
		} else if (lang == "German") {
			Toggle toggle = GameObject.Find ("DeToggle").GetComponentInChildren<Toggle>();
			toggle.isOn = true;
		} else if (lang == "French") {
			Toggle toggle = GameObject.Find ("FrToggle").GetComponentInChildren<Toggle>();
			toggle.isOn = true;
		}  else if (lang == "Korean") {
			Toggle toggle = GameObject.Find ("KrToggle").GetComponentInChildren<Toggle>();
			toggle.isOn = true;
		}  else if (lang == "ChineseTraditional" || lang == "Chinese") {
			Toggle toggle = GameObject.Find ("ChHToggle").GetComponentInChildren<Toggle>();
			toggle.isOn = true;
		} else if (lang == "ChineseSimplified") {
			Toggle toggle = GameObject.Find ("ChKToggle").GetComponentInChildren<Toggle>();
			toggle.isOn = true;
		} else {
			Toggle toggle = GameObject.Find ("EnToggle").GetComponentInChildren<Toggle>();
			toggle.isOn = true;
		}
	}
	
	void Update () {
	
	}
}
