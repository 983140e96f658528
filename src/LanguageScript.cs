/*
 * Sets the app's display language and applies it through the i18n library. Start takes the saved
 * "lang" preference, or the device language if none is saved, and passes it to applyLang.
 * applyLang maps the name to an i18nLocale, saves the name, retranslates every object tagged
 * "lang" using its object name as the key, then calls MenuScript.changeLang. Other scripts call
 * getString at runtime to look up text by key.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// 多言語対応スクリプトクラス
/// </summary>
public class LanguageScript : MonoBehaviour {
	//アプリで使用する言語
	private static i18nLocale lang;

	// Use this for initialization
	void Start () {
		
		//プレイヤープリファレンスから言語を取得
		string userLang = PlayerPrefs.GetString ("lang");

		if (string.IsNullOrEmpty (userLang)) {
			//未設定の場合は端末の言語を使用する
			userLang = Application.systemLanguage.ToString ();
		}

		applyLang(userLang);
	}

    //設定された言語を設定する
	public static void applyLang(string userLang) {

		//プレイヤープリファレンスに保存しておく
		PlayerPrefs.SetString ("lang", userLang);

		// Names follow SystemLanguage strings, and "Chinese" maps to traditional. Any other name,
		// English included, falls back to en_US, but the raw name is what was saved.
		if (userLang == "Japanese") {
			lang = i18nLocale.ja_JP;
		} else if (userLang == "German") {
			lang = i18nLocale.de_DE;
		} else if (userLang == "French") {
			lang = i18nLocale.fr_FR;
		} else if (userLang == "Korean") {
			lang = i18nLocale.ko_KR;
		} else if (userLang == "ChineseTraditional" || userLang == "Chinese") {
			lang = i18nLocale.zh_TW;
		} else if (userLang == "ChineseSimplified") {
			lang = i18nLocale.zh_CN;
		} else {
			lang = i18nLocale.en_US;
		}
		
		i18n.locale = lang.ToString ();

		//タグのついているオブジェクトを探す
		GameObject[] objs = GameObject.FindGameObjectsWithTag ("lang");
		foreach(GameObject obj in objs){

            //テキスト系UIにテキストをセット
			Text text = obj.GetComponent<Text> ();

			// An object without a Text component, or whose name is not a key, throws here. The
			// exception is swallowed, so that text keeps its current content.
			try{
				//名前とjsonファイルのキーを元に置き換え
				text.text = i18n.t<string>(obj.name);
                //置き換えない場合はそのまま日本語を保持する
			} catch (Exception) {

			}
		}
        //言語設定が変わったので、設定変更後、設定画面で使用している切り替えボタンの小さい設定ボタンも変更する必要がある
		MenuScript.changeLang ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// 言語用のラジオボタンに依る切り替え処理
	/// </summary>
	/// <param name="lang">設定言語</param>
	public void changeLang(string lang){
		//ラジオボタンを見る
		Toggle jaToggle = GameObject.Find ("JaToggle").GetComponentInChildren<Toggle>();
		// Every toggle that is on calls applyLang in turn, so if more than one is on the last one
		// wins. MenuScript.changeLang runs once per applyLang and once more at the end.
		if(jaToggle.isOn){
			applyLang ("Japanese");
		}

		Toggle enToggle = GameObject.Find ("EnToggle").GetComponentInChildren<Toggle>();
		if(enToggle.isOn){
			applyLang ("English");
		}

		Toggle deToggle = GameObject.Find ("DeToggle").GetComponentInChildren<Toggle>();
		if(deToggle.isOn){
			applyLang ("German");
		}

		Toggle frToggle = GameObject.Find ("FrToggle").GetComponentInChildren<Toggle>();
		if(frToggle.isOn){
			applyLang ("French");
		}

		Toggle krToggle = GameObject.Find ("KrToggle").GetComponentInChildren<Toggle>();
		if(krToggle.isOn){
			applyLang ("Korean");
		}

		Toggle chhToggle = GameObject.Find ("ChHToggle").GetComponentInChildren<Toggle>();
		if(chhToggle.isOn){
			applyLang ("ChineseTraditional");
		}

		Toggle chkToggle = GameObject.Find ("ChKToggle").GetComponentInChildren<Toggle>();
		if(chkToggle.isOn){
			applyLang ("ChineseSimplified");
		}
		//言語設定が変わったので、再度表示させる
		MenuScript.changeLang ();
	}

	/// <summary>
	/// 表示テキストを各言語対応させる
	/// </summary>
	/// <returns>キーに応じて言語設定されたString</returns>
	/// <param name="key">jsonファイルに設定したキー</param>
	public static string getString(string key){
		
		// A missing key returns the key itself, so callers always get a string; getNow would then
		// use "NOW_T" as its template.
		try{
			//キーを元にjsonファイルから適切な文章を抜き出す
			return i18n.t<string>(key);
		} catch (Exception) {
			//取得できない場合はキーをそのまま返す
			return key;
		}
	}
}
