/*
 * Runs an interactive clock face in which the user drags the long hand and the rest of the scene
 * follows the time it shows. Start reads the device time once, sets both hands to it, hides the
 * icons and starts the day or night BGM. Each frame, Update reads touch or mouse input, turns the
 * long hand, moves the short hand with it and carries the hour when the long hand crosses 12. It
 * then works out minutes from the hand angle, turns the sky, swaps the awake and sleeping
 * characters, the BGM and the icons by hour, and starts food or hen events at set hours. The event
 * methods spawn a food object that is animated by iTween; the CompleteEvent and
 * CompleteChikenEvent callbacks and a tap on the food clear the nowEventFlg and isMove flags,
 * which Update checks before it starts another event or allows a pickup.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;

public class ClockTouchScript : MonoBehaviour
{
    /// <summary>
	/// 長針オブジェクト
	/// </summary>
	public GameObject Tyosin;
	
	/// <summary>
	/// 短針オブジェクト
	/// </summary>
	public GameObject Tansin;

	/// <summary>
	/// 空オブジェクト
	/// </summary>
	public GameObject Sky;

	/// <summary>
	/// エサが落ちた時の効果音オブジェクト
	/// </summary>
	private GameObject eventDropSound;

	/// <summary>
	/// エサが打ち上がった時の効果音オブジェクト
	/// </summary>
	private GameObject eventStrikeSound;

	/// <summary>
	/// エサを掴んだ時の効果音オブジェクト
	/// </summary>
	private GameObject eventGetSound;

	/// <summary>
	/// エサが移動した時の効果音オブジェクト
	/// </summary>
	private GameObject eventJumpSound;

	/// <summary>
	/// アイコンの表示に使用する効果音オブジェクト
	/// </summary>
	private GameObject iconDispSound;

	/// <summary>
	/// 針送り時の効果音オブジェクト
	/// </summary>
	private AudioSource nejiSound;

	/// <summary>
	/// 鶏が舞うときの効果音オブジェクト
	/// </summary>
	private GameObject chikinSound;

	/// <summary>
	/// ルオブジェクト
	/// </summary>
	private GameObject lu;

	/// <summary>
	/// 寝ているルオブジェクト
	/// </summary>
	private GameObject luSleep;

	/// <summary>
	/// 食事中のクワオブジェクト
	/// </summary>
	private GameObject kuwa;

	/// <summary>
	/// 寝ているクワオブジェクト
	/// </summary>
	private GameObject kuwaSleep;

	/// <summary>
	/// ハテナアイコンオブジェクト
	/// </summary>
	private GameObject hatena;

	/// <summary>
	/// 鶏アイコンオブジェクト
	/// </summary>
	private GameObject iconHen;

	/// <summary>
	/// 骨アイコンオブジェクト
	/// </summary>
	private GameObject iconBone;

	/// <summary>
	/// ランチアイコンオブジェクト
	/// </summary>
	private GameObject iconLunch;

	/// <summary>
	/// おやつアイコンオブジェクト
	/// </summary>
	private GameObject iconOyatu;

	/// <summary>
	/// ディナーアイコンオブジェクト
	/// </summary>
	private GameObject iconDinner;

	/// <summary>
	/// ブラシアイコンオブジェクト
	/// </summary>
	private GameObject iconBrush;

	/// <summary>
	/// イベント説明のポップアウトパネルオブジェクト
	/// </summary>
	private GameObject eventDesc;

	/// <summary>
	/// BGMをセットしたAudioSource
	/// </summary>
	private AudioSource[] bgms;

	/// <summary>
	/// 分
	/// </summary>
	private int minutes = 1;

	/// <summary>
	/// 前回の時
	/// </summary>
	private int beforeHour;

	/// <summary>
	/// 時
	/// </summary>
	private int hour;

	/// <summary>
	/// 長針の現在の角度
	/// </summary>
	private float beginTyosinAngle;

	/// <summary>
	/// 長針の前回終了時の角度
	/// </summary>
	private float beginHourAngle;

	/// <summary>
	/// 短針の現在の角度
	/// </summary>
	private float beginTansinAngle;


	/// <summary>
	/// 配置したアイコンをタップした時のベクトル
	/// </summary>
	private Vector3 tapPoint = Vector3.zero;

	/// <summary>
	/// 長針をタップしたかどうか
	/// </summary>
	private bool tapped = false;
	/// <summary>
	/// 今時計画面にイベントキャラクター中かどうか
	/// </summary>
	private bool nowEventFlg;

	/// <summary>
	/// 今時計画面上で移動中かどうかフラグ
	/// </summary>
	private bool isMove;

	/// <summary>
	/// デモ再生用フラグ
	/// </summary>
	private bool isPlayDemo;

	/// <summary>
	/// 現在時刻から、表示された時刻を算出する
	/// </summary>
	/// <returns>表示された時刻を表す文字列</returns>
	public string getNow() {
		// Builds the text from the localized NOW_T template by replacing {when}, {h} and {m}. The
		// buckets are: 5–9 morning, 10–15 daytime, 16–18 evening, and every other hour (19–4)
		// night.
		string text = LanguageScript.getString ("NOW_T"); 
		if (hour >= 5 && hour < 10) {
			text = text.Replace ("{when}", LanguageScript.getString ("MORNING_T"));
		} else if (hour >= 10 && hour < 16) {
			text = text.Replace ("{when}", LanguageScript.getString ("DAYTIME_T"));
		} else if (hour >= 16 && hour < 19) {
			text = text.Replace ("{when}", LanguageScript.getString ("EVENING_T"));
		} else {
			text = text.Replace ("{when}", LanguageScript.getString ("NIGHT_T"));
		}
		
		int viewHour = hour;
		// Only hours above 12 are reduced, so 15 shows as 03, 12 stays 12 and 0 shows as 00.
		if (hour > 12) {
			viewHour = hour - 12;
		}
		if (viewHour < 10) {
			text = text.Replace ("{h}", "0" + viewHour.ToString ());
		} else {
			text = text.Replace ("{h}", viewHour.ToString ());
		}

		// Minutes are zero-padded to two digits, so 7 gives 07.
		if (minutes < 10) {
			return text.Replace ("{m}", "0" + minutes.ToString ());
		} else {
			return text.Replace ("{m}", minutes.ToString ());
		}
	}

	// Use this for initialization
	void Start ()
	{
        //ゲームオブジェクトを取得
        //キャラ

        lu = GameObject.Find("lu");
		// These characters are looked up by name; Update switches their renderers between the
		// awake and sleeping versions, and the hen event deactivates kuwa.
		kuwa = GameObject.Find("kuwa");
		luSleep = GameObject.Find("sleeplu");
		kuwaSleep = GameObject.Find("sleepkuwa");

        //アイコン
        iconHen = GameObject.Find("icon_hen");
		// Every icon starts hidden; Update turns each one on through eventIconDisp during its hour
		// window.
		iconHen.GetComponent<Renderer> ().enabled = false;
		iconBone = GameObject.Find("icon_bone");
		iconBone.GetComponent<Renderer> ().enabled = false;
		iconLunch = GameObject.Find("icon_lunch");
		iconLunch.GetComponent<Renderer> ().enabled = false;
		iconOyatu = GameObject.Find("icon_oyatu");
		iconOyatu.GetComponent<Renderer> ().enabled = false;
		iconDinner = GameObject.Find("icon_dinner");
		iconDinner.GetComponent<Renderer> ().enabled = false;
		iconBrush = GameObject.Find("icon_brush");
		iconBrush.GetComponent<Renderer> ().enabled = false;

        //イベントのポップアウト
        eventDesc = GameObject.Find("eventPanel");
        // The panel starts at zero scale; closeTutorial sets it back to 1 before deactivating it,
        // and after that openEventDesc and closeEventDesc show and hide it only with SetActive.
        eventDesc.transform.localScale = Vector3.zero;

        //ハテナ
        hatena = GameObject.Find("hatena");

        //現在時刻を取得
        hour = System.DateTime.Now.Hour;
		// The device clock is read only here; after this, hour and minutes come from the hand
		// angles in Update.
		minutes = System.DateTime.Now.Minute;

        //BGMを取得して、昼夜でループ再生するように制御
        //昼
        bgms = GameObject.Find ("Main Camera").GetComponents<AudioSource> ();
		if (hour >= 6 && hour <= 20) {
			bgms[0].Play();
		} else {
			bgms[1].Play();
		}
		

        //長針、短針の初期角度を設定して時計の短針、長針を実際の時刻にあわせる
        beginTyosinAngle = -6f * minutes;
		beginTansinAngle = -30f * hour - 0.5f * minutes;
		// beginHourAngle holds the short hand's angle at the top of the current hour; the hour
		// carry in Update moves it in 30-degree steps.
		beginHourAngle = -30f * hour;

		Tyosin.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, beginTyosinAngle));
		Tansin.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, beginTansinAngle));


        //針送り中のサウンドは長針につけているので、ここで取得する
        nejiSound = Tyosin.GetComponent<AudioSource> ();
		// The winding sound belongs to the long hand; it is stopped here so that Update plays it
		// only while the hand is moving.
		nejiSound.Stop ();



        //エサ進物オブジェクトの真上に行って着陸するサウンド
        eventDropSound = Instantiate(Resources.Load("hyun1")) as GameObject;


        //エサ進物オブジェクトが打ち上がるときに炸裂させるのに使うサウンド
        eventStrikeSound = Instantiate(Resources.Load("strike1")) as GameObject;

        //エサ進物が獲得できたときに鳴る効果音
        eventGetSound = Instantiate(Resources.Load("pon")) as GameObject;


        //エサ進物が出現するときの効果音
        eventJumpSound = Instantiate(Resources.Load("jump")) as GameObject;

        //鶏が鳴く効果音
        chikinSound = Instantiate(Resources.Load("chiken-cry")) as GameObject;


        //アイコンが表示された時の効果音
        iconDispSound = Instantiate(Resources.Load("iconDispSound")) as GameObject;
	}

	// 時計をタップした時の処理
	void Update ()
	{
		// eulerAngles.z comes back in the 0–360 range, so from here on these values are positive.
		// beginTyosinAngle keeps the long hand's angle from before this frame's drag for the
		// hour-carry checks.
		beginTansinAngle = Tansin.transform.rotation.eulerAngles.z;
		beginTyosinAngle = Tyosin.transform.rotation.eulerAngles.z;
		//デモ時には自動で針送りする
		if (isPlayDemo) {
			// Demo mode lowers the euler angle by 1 degree per frame, which moves the hand
			// clockwise by one sixth of a minute.
			float z = beginTyosinAngle - 1;
			Tyosin.transform.eulerAngles = new Vector3 (0, 0, z);
		}
		//スマートフォンのタッチ処理
		if (Input.touchCount > 0) {
			// While the first touch is held, its screen point is turned into a world point 10
			// units in front of the camera, and the 2D collider under it is found. tapPoint keeps
			// its last value after release.
			if (Input.touches [0].phase != TouchPhase.Ended) {
				Vector3 tapCenterPoint = Input.touches [0].position;
				//スマートフォンからタッチした座標を、3次元座標に変換する
				tapCenterPoint.z = 10.0f;
				tapPoint = Camera.main.ScreenToWorldPoint (tapCenterPoint);
				Collider2D col = Physics2D.OverlapPoint (tapPoint);

                //長針がタップされ、まだタップ中でない場合
                if (col != null && col.name == "tyosin" && !tapped)
				{
					tapped = true;
				}
				//エサがタップされた場合はイベント表示+エサを削除
                //移動中でないこと
				if (!isMove && col != null && col.name.Contains ("Clone")) {
					// Destroy takes effect at the end of the frame, so the object's name can still
					// be read on the next line.
					Destroy (col.gameObject);

					// openEventDesc picks the content by a substring of the clone's name, such as
					// "bone" or "pasta".
					openEventDesc (col.gameObject.name);

					//エサを拾ったサウンドを再生
					eventGetSound.GetComponent<AudioSource> ().Play ();

					//フラグを戻す
					nowEventFlg = false;
				}
			} else {
				// Lifting the finger ends the drag.
				tapped = false;
			}

			//マウスのタッチ処理
		} else if (Input.GetMouseButton (0)) {
			Vector3 tapCenterPoint = Input.mousePosition;
			//マウスから画面の座標を取得
			tapCenterPoint.z = 10.0f;
			tapPoint = Camera.main.ScreenToWorldPoint (tapCenterPoint);
			Collider2D col = Physics2D.OverlapPoint (tapPoint);
			//長針がタップされ、まだタップ中でない場合
			if (col != null && col.gameObject.tag == "tyosin" && !tapped) {
				tapped = true;
			}

			//エサがタップされた場合はイベント表示+エサを削除
            //移動中でないこと
			if (col != null && col.gameObject.tag == "eventObj" && !isMove) {
				Destroy (col.gameObject);

				openEventDesc (col.gameObject.name);
				
				//エサを拾ったサウンドを再生
				eventGetSound.GetComponent<AudioSource> ().Play ();
				
				//フラグを戻す
				nowEventFlg = false;
			}
		}
		
		//取得した長針の角度を0～360の間に収める
		float beforeAngle = Tyosin.transform.rotation.eulerAngles.z;
		if (beforeAngle != 0) {
			beforeAngle = 360.0f - beforeAngle;
		}
		
		//長針を回転中心を軸にした角度
		float nAngle = Vector3.Angle (new Vector3 (0.0f, 1.0f, 0.0f), tapPoint);
		
		//タッチしているときのみ
		if (tapped) {
			//角度調整（この処理なくても可）
			if (tapPoint.x < 0) {
				// On the left half the angle is mirrored to give a full clockwise 0–360 value: a
				// tap at the 9 o'clock position gives 90, which becomes 270.
				nAngle = 360.0f - nAngle;
			}
			
			//0～360の値
			float angle = 360.0f - Tyosin.transform.rotation.eulerAngles.z;
			
			// The result is negated back into Unity's counter-clockwise convention. LerpAngle
			// clamps its t to 1, and Time.time is above 1 after the first second, so from then on
			// the hand is set straight to the tap angle.
			Tyosin.transform.eulerAngles = new Vector3 (0, 0, Mathf.LerpAngle (angle, nAngle, Time.time) * (-1.0f));
		}

		//取得した長針の角度を0～360の間に収める
		float afterAngle = Tyosin.transform.rotation.eulerAngles.z;
		if (afterAngle != 0) {
			afterAngle = 360.0f - afterAngle;
		}
		
		if (Input.GetMouseButtonUp (0)) {
			// A mouse release ends the drag; a touch release is handled above.
			tapped = false;
		}

		// The winding sound plays in frames where the hand angle changed and stops in the first
		// frame where it did not.
		if (beforeAngle != afterAngle) {
			if (!nejiSound.isPlaying)
			//長針が動く音を再生
				nejiSound.Play ();
		}
		if (beforeAngle == afterAngle && nejiSound.isPlaying) {
			nejiSound.Stop();
		}

		//長針が1分動くのごとに、短針を0.5度動かす
		float t = (afterAngle - beforeAngle) / 12f;


		// Deltas of 120 degrees or more are skipped. This leaves out the near-360 jump when the
		// hand passes 12: going from 1 to 359 gives t of about 29.8, and that case is handled by
		// the hour carry below.
		if (t > -10f && t < 10f) {
			// The offset is applied to the short hand's angle from the start of this frame, and
			// subtracting t keeps forward time moving clockwise.
			Tansin.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, beginTansinAngle - t));
			if (t != 0f && !nejiSound.isPlaying) {
				nejiSound.Play();
			}
		
		}

		// beforeHour is taken before the carry, so hour != beforeHour holds only in the frame in
		// which the carry changes the hour; the event triggers below depend on this.
		beforeHour = hour;

		// The hour steps when the long hand crosses 12 between frames. Going from below 45 to
		// above 315, or onto 12 itself, means the hand went counter-clockwise in euler terms,
		// which on this face is forward, so the hour increases and the short hand snaps to the new
		// hour base. 12 itself (angle 0) is the new hour's minute 0.
		if (beginTyosinAngle < 45 && beginTyosinAngle != 0) {
			//長針の角度で繰り下がりを計算。時を制御
			if (Tyosin.transform.rotation.eulerAngles.z > 315 || Tyosin.transform.rotation.eulerAngles.z == 0) {
				hour = beforeHour + 1;
				// The short hand snaps to the next hour's base, 30 degrees further clockwise,
				// which drops any drift left from the per-minute moves; beginHourAngle then
				// follows it.
				Tansin.transform.rotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, beginHourAngle - 30.0f));
				beginTansinAngle = beginHourAngle - 30.0f;
				beginHourAngle = beginHourAngle - 30f;
				Debug.Log("AAAbeginTyosinAngle:" + beginTyosinAngle);
			}
		}
		// The opposite crossing, from above 315 or 12 itself to below 45, means the time went
		// backwards, so the hour decreases.
		if (beginTyosinAngle > 315f || beginTyosinAngle == 0) {
			//長針の角度で繰り上がりを計算。時を制御
			if (Tyosin.transform.rotation.eulerAngles.z < 45f && Tyosin.transform.rotation.eulerAngles.z != 0) {
				hour = beforeHour - 1;
				// Going backward, the short hand is placed at the current hour's base, which is
				// where the previous hour ends; beginHourAngle then moves back 30 degrees to the
				// previous hour's base.
				Tansin.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, beginHourAngle));
				beginTansinAngle = beginHourAngle;
				beginHourAngle = beginHourAngle + 30f;
				Debug.Log("AAAbeginTyosinAngle:" + beginTyosinAngle);
			}
		}
		
		//長い針と短い針のずれを調整
		if (hour >= 24) {
			// The midnight wrap also sets beforeHour to the other side, so hour and beforeHour
			// stay different for this frame's triggers. For example, 23 to 24 becomes hour 0 with
			// beforeHour 23.
			hour = 0;
			beforeHour = 23;
		} else if (hour < 0) {
			hour = 23;
			beforeHour = 0;
		}

		// At angle 0 the division gives 360/6 = 60, which % 60 turns into minute 0 of the hour.
		minutes = (int)(360f - Tyosin.transform.rotation.eulerAngles.z) / 6 % 60;

		//昼と夜の切り替え
		if (hour >= 6 && hour <= 20) {
			// The hour range matches the BGM choice in Start. The other track is stopped so that
			// only one plays at a time.
			lu.GetComponent<Renderer>().enabled = true;
			luSleep.GetComponent<Renderer>().enabled = false;
			kuwa.GetComponent<Renderer>().enabled = true;
			kuwaSleep.GetComponent<Renderer>().enabled = false;
			if (bgms[1].isPlaying) {
				bgms[1].Stop();
			
			}
			if (!bgms[0].isPlaying) {
				bgms[0].Play ();
			}
		} else {
			lu.GetComponent<Renderer>().enabled = false;
			luSleep.GetComponent<Renderer>().enabled = true;
			kuwa.GetComponent<Renderer>().enabled = false;
			kuwaSleep.GetComponent<Renderer>().enabled = true;
			if (bgms[0].isPlaying) {
				bgms[0].Stop();
			}
			if (!bgms[1].isPlaying) {
				bgms[1].Play ();
			}
		}

        
		
		// The sky turns counter-clockwise at half the short hand's rate, one full turn per 24
		// hours: 12:00 gives 180 degrees.
		Vector3 skyRotation = new Vector3(0f, 0f, (30f * hour + 0.5f * minutes) / 2f);
		Sky.transform.rotation = Quaternion.Euler(skyRotation);

		//イベントキャラはここでしか出現しない
		//おやつリュウノイド
		if (hour == 15) {
			// This fires only when moving forward into 15:00. The bone, lunch and dinner triggers
			// also fire when dragging back across their hour: going from 7:02 to 6:58 gives hour
			// 6, beforeHour 7 and minutes 58.
			if (minutes < 5 && hour != beforeHour && !nowEventFlg) {
				lotEventMove ("daughnut");
			}
		}

		//骨リュウ
		if ((hour == 7 && minutes < 5) || (beforeHour == 7 && minutes > 55)) {
			if (hour != beforeHour && !nowEventFlg) {
				lotEventMove ("bone");
			}
		}

		//ランチリュウ
		if ((hour == 12 && minutes < 5) || (beforeHour == 12 && minutes > 55)) {
			if (hour != beforeHour && !nowEventFlg) {
				lotEventMove ("pasta");
			}
		}
		
		//鶏リュウ出現イベント処理
		if (hour == 6 && beforeHour == 5 && minutes < 10 && !nowEventFlg) {
			
			// The hen event sets both flags itself. No pickup ends it; only the
			// CompleteChikenEvent callback does.
			nowEventFlg = true;
			isMove = true;

			hatena.gameObject.SetActive(false);
			kuwa.gameObject.SetActive(false);

			// Each hen moves on screen over 1 s. Its exit tween waits 1.5 s so the entry can
			// finish first, then leaves the screen and calls CompleteChikenEvent, so the callback
			// runs once per hen.
			Hashtable chickLeftMoveHash = new Hashtable();
			chickLeftMoveHash.Add ("x", -3.06f);
			chickLeftMoveHash.Add ("y", -2.94f);
			chickLeftMoveHash.Add ("z", -2.0f);
			chickLeftMoveHash.Add ("time", 1.0f);

			Hashtable chickRightMoveHash = new Hashtable();
			chickRightMoveHash.Add ("x", 2.82f);
			chickRightMoveHash.Add ("y", -2.94f);
			chickRightMoveHash.Add ("z", -2.0f);
			chickRightMoveHash.Add ("time", 1.0f);
			
			Hashtable chickLeftFadeHash = new Hashtable();
			chickLeftFadeHash.Add ("x", -10f);
			chickLeftFadeHash.Add ("y", -10f);
			chickLeftFadeHash.Add ("z", -2.0f);
			chickLeftFadeHash.Add ("time", 1.0f);
			chickLeftFadeHash.Add ("delay", 1.5f);
			chickLeftFadeHash.Add ("oncomplete", "CompleteChikenEvent");
			chickLeftFadeHash.Add ("oncompletetarget", this.gameObject);
			
			Hashtable chickRightFadeHash = new Hashtable();
			chickRightFadeHash.Add ("x", 10f);
			chickRightFadeHash.Add ("y", -10f);
			chickRightFadeHash.Add ("z", -2.0f);
			chickRightFadeHash.Add ("time", 1.0f);
			chickRightFadeHash.Add ("delay", 1.5f);
			chickRightFadeHash.Add ("oncomplete", "CompleteChikenEvent");
			chickRightFadeHash.Add ("oncompletetarget", this.gameObject);
			
			GameObject henLeft = GameObject.Find ("hen-left");
			GameObject henRight = GameObject.Find ("hen-right");

			iTween.MoveTo(henLeft, chickLeftMoveHash);

			iTween.MoveTo(henRight, chickRightMoveHash);

			chikinSound.GetComponentInChildren<AudioSource>().Play();
			iTween.MoveTo(henLeft, chickLeftFadeHash);
			
			iTween.MoveTo(henRight, chickRightFadeHash);

		}

		//おやつアイコンは昼間だけ表示
		if (hour >= 12 && hour <= 18 && !nowEventFlg) {
			// The icon windows overlap, so at 9 the hen, bone and lunch icons all show. During any
			// event every window icon is hidden.
			eventIconDisp (iconOyatu);
		} else {
			//それ以外の時間は非表示にする
			iconOyatu.GetComponent<Renderer> ().enabled = false;
		}
		if (hour >= 4 && hour <= 10 && !nowEventFlg) {
			eventIconDisp (iconBone);
		} else {
			iconBone.GetComponent<Renderer> ().enabled = false;
		}
		if (hour >= 9 && hour <= 15 && !nowEventFlg) {
			eventIconDisp (iconLunch);
		} else {
			iconLunch.GetComponent<Renderer> ().enabled = false;
		}

		// Because && binds tighter than ||, this reads as (hour 19 and minutes < 5) or (beforeHour
		// 19 and minutes > 55), the same shape as the bone and lunch triggers.
		if (hour == 19 && minutes < 5 || beforeHour == 19 && minutes > 55) {
			if (hour != beforeHour && !nowEventFlg) {
				lotEventMove ("dinner");
			}
		}
		if (hour >= 16 && hour <= 22 && !nowEventFlg) {
			eventIconDisp (iconDinner);
		
		} else {
			iconDinner.GetComponent<Renderer> ().enabled = false;
		
		}
		if (hour >= 18 && hour <= 23 && !nowEventFlg) {
			eventIconDisp (iconBrush);
		
		} else {
			iconBrush.GetComponent<Renderer> ().enabled = false;
		}

		//鶏アイコン朝だけ表示
		if (hour >= 3 && hour <= 9 && !nowEventFlg) {
			eventIconDisp (iconHen);
		}else {
			iconHen.GetComponent<Renderer> ().enabled = false;
		}

	}

	/// <summary>
	/// アイコンを表示する
	/// </summary>
	/// <param name="icon">表示するアイコン</param>
	private void eventIconDisp(GameObject icon)
	{
		if (!icon.GetComponent<Renderer> ().enabled) {
			//アイコン表示
			icon.GetComponent<Renderer> ().enabled = true;
		}
	}

	/// <summary>
	/// エサが落ちてくるイベント開始時に画面を短時間だけフラッシュさせる。
	/// </summary>
	private void eventFlash() {
		// Four 0.05 s y-scale tweens with delays of 0, 0.05, 0.1 and 0.15 give two on/off blinks
		// in 0.2 s.
		GameObject flashPanel = GameObject.Find ("FlashPanel");
		iTween.ScaleTo (flashPanel, iTween.Hash ("y", 1f, "time", 0.05f));
		iTween.ScaleTo (flashPanel, iTween.Hash ("y", 0f, "time", 0.05f, "delay", 0.05f));
		iTween.ScaleTo (flashPanel, iTween.Hash ("y", 1f, "time", 0.05f, "delay", 0.1f));
		iTween.ScaleTo (flashPanel, iTween.Hash ("y", 0f, "time", 0.05f, "delay", 0.15f));
	}

	/// <summary>
	/// 表示させたいエサを抽選して表示するかを決める
	/// </summary>
	/// <param name="objName">表示させたいエサの名称</param>
	private void lotEventMove(string objName) {

		// The flash runs for every event, before the animation is chosen.
		eventFlash ();
		// The integer Range excludes its upper bound, so lot is 0–9, 10 values, which gives the
		// shares in the comments.
		float lot = UnityEngine.Random.Range (0, 10);

		//20%ルが横切る
		if (lot < 2) {
			// Lot values 0–1 land here, 2–4 expand, 5–7 drop and 8–9 go to Kuwa.
			eventMoveLu(objName);

			//30%エサが膨らむ処理
		} else if (lot < 5) {
			eventMoveExpand(objName);

			//30％上から落ちる
		} else if (lot < 8) {
			eventMoveDrop(objName);
		 } else {

			//20％クワが横切る
			eventMoveKuwa(objName);
		}
	}

	/// <summary>
	/// 指定するエサの
	/// 空を横にルが横切る
	/// </summary>
	/// <param name="objName">エサ名称</param>
	private void eventMoveLu(string objName) {
		// The object is loaded by objName (bone, pasta, daughnut or dinner). Its clone name
		// contains "(Clone)", which the touch pickup check relies on.
		GameObject addObj = Instantiate (Resources.Load (objName)) as GameObject;
		
		//オブジェクト追加
		addObj.transform.localScale = new Vector3 (0.2f, 0.2f, 1f);
		addObj.transform.position = new Vector3 (-2f, 3f, -3f);

		Hashtable param1 = new Hashtable ();
		param1.Add("x", 0.6f);
		param1.Add("y", 0.6f);
		param1.Add("z", 1.0f);
		param1.Add("time", 4f);
		param1.Add("delay", 0.5f);
		param1.Add ("oncomplete", "CompleteEvent");
		// CompleteEvent is attached only to the scale tween. That tween ends at 4.5 s, after the
		// path tween ends at 4 s, so pickup opens once both have stopped.
		param1.Add ("oncompletetarget", this.gameObject);


		//進物が表示され始めたときに鳴らす効果音
		eventJumpSound.GetComponent<AudioSource>().Play();

		//拡大処理
		iTween.ScaleTo (addObj, param1);
		
		//ルが横切る処理
		iTween.MoveTo(addObj, iTween.Hash("path", iTweenPath.GetPath("luPath"),"delay", 1.0f ,"time", 3.0f));
		//イベント処理中フラグを設定
		nowEventFlg = true;
		// nowEventFlg stays true until the food is tapped in Update. Meanwhile it blocks new
		// events and hides the hour-window icons.
		isMove = true;
	}
	
	/// <summary>
	/// 指定するエサの
	/// クワが横切る
	/// </summary>
	/// <param name="objName">エサ名称</param>
	private void eventMoveKuwa(string objName) {
		GameObject addObj = Instantiate (Resources.Load (objName)) as GameObject;
		//オブジェクト追加
		addObj.transform.localScale = new Vector3 (0.2f, 0.2f, 1f);
		// This matches eventMoveLu except for a lower starting point and the kuwaPath route.
		addObj.transform.position = new Vector3 (1.4f, -2.7f, -3f);
		
		Hashtable param1 = new Hashtable ();
		param1.Add("x", 0.6f);
		param1.Add("y", 0.6f);
		param1.Add("z", 1.0f);
		param1.Add("time", 4f);
		param1.Add("delay", 0.5f);
		param1.Add ("oncomplete", "CompleteEvent");
		param1.Add ("oncompletetarget", this.gameObject);
		
		eventJumpSound.GetComponent<AudioSource>().Play();
		
		//拡大処理
		iTween.ScaleTo (addObj, param1);
		//クワが横切る処理
		iTween.MoveTo(addObj, iTween.Hash("path", iTweenPath.GetPath("kuwaPath"), "delay", 1.0f, "time", 3.0f));
		
		//イベント処理中フラグを設定
		nowEventFlg = true;
		isMove = true;
	}

	/// <summary>
	/// 指定するエサの
	/// ふくらむ処理
	/// </summary>
	/// <param name="objName">エサ名称</param>
	private void eventMoveExpand(string objName) {
		GameObject addObj = Instantiate (Resources.Load (objName)) as GameObject;
		//オブジェクト追加
		addObj.transform.localScale = new Vector3 (0f, 0f, 1f);
		// The object starts at zero scale in the centre and grows to 0.6 over 2 s after a 0.5 s
		// delay, so CompleteEvent fires at 2.5 s.
		addObj.transform.position = new Vector3 (0f, 0f, -3f);
		
		Hashtable param1 = new Hashtable ();
		param1.Add("x", 0.6f);
		param1.Add("y", 0.6f);
		param1.Add("z", 1.0f);
		param1.Add("time", 2f);
		param1.Add("delay", 0.5f);
		param1.Add ("oncomplete", "CompleteEvent");
		param1.Add ("oncompletetarget", this.gameObject);
		
		
		eventJumpSound.GetComponent<AudioSource>().Play();
		//拡大処理
		iTween.ScaleTo (addObj, param1);
		
		//イベント処理中フラグを設定
		nowEventFlg = true;
		isMove = true;
	}

	/// <summary>
	/// 指定するエサの
	/// 上から落ちる
	/// </summary>
	/// <param name="objName">エサ名称</param>
	private void eventMoveDrop(string objName) {
		Hashtable param1 = new Hashtable ();
		param1.Add("x", 0f);
		param1.Add("y", 0f);
		param1.Add("z", -3.0f);
		param1.Add("time", 5f);
		//少し動きを停止してから移動を始める
		param1.Add("delay", 0.5f);
		param1.Add ("oncomplete", "CompleteEvent");
		param1.Add ("oncompletetarget", this.gameObject);
		
		//イベント処理中フラグを設定
		nowEventFlg = true;
		isMove = true;

		eventDropSound.GetComponent<AudioSource>().Play();
		
		GameObject addObj = Instantiate (Resources.Load (objName)) as GameObject;
		//オブジェクト追加
		addObj.transform.localScale = new Vector3 (0.6f, 0.6f, 1f);
		// The food starts far above the view at y 100 and falls to the origin over 5 s after a 0.5
		// s delay, keeping the same z of -3.
		addObj.transform.position = new Vector3 (0f, 100f, -3f);
		//エサが落ちる処理
		iTween.MoveTo (addObj, param1);
	}
	//鶏のイベントが終わったらはてなとクワを戻す
	void CompleteChikenEvent(){
		
		// This restores the question mark and kuwa hidden at the start of the hen event. Both
		// flags are cleared here because the hens leave no food to pick up.
		hatena.gameObject.SetActive(true);

		kuwa.gameObject.SetActive(true);

		//フラグを戻す
		nowEventFlg = false;
		isMove = false;
	}

	/// <summary>
	/// エサのエフェクト処理が終わったら移動中フラグを戻す
	/// </summary>
	void CompleteEvent() {
		//移動中フラグを戻す
		isMove = false;

		//効果音を鳴らす
		eventStrikeSound.GetComponent<AudioSource>().Play();

	}

	/// <summary>
	/// チュートリアル表示を閉じる
	/// </summary>
	public void closeTutorial() {
		// This restores the panel scale that Start set to zero before hiding the panel, so
		// openEventDesc later shows it at full size.
		eventDesc.transform.localScale = new Vector3 (1, 1, 1);
		eventDesc.SetActive (false);

		//効果音を鳴らす
		eventStrikeSound.GetComponent<AudioSource>().Play();
		
		GameObject Tutorial = GameObject.Find ("tutorial");
		
		Tutorial.SetActive (false);
		
		//操作表示し終えたら、はてなだけ表示する
		hatena.SetActive (true);
	}

	/// <summary>
	/// イベント時のポップアウトパネルを表示する
	/// </summary>
	/// <param name="objName">エサの名称</param>
	public void openEventDesc(string objName) {
		eventDesc.SetActive (true);

		Text innerText = eventDesc.GetComponentInChildren<Text> ();
		Image innerImage = GameObject.Find ("itemImage").GetComponentInChildren<Image> ();
		
		// The checks run in order on the clone name, so "pasta(Clone)" takes the second branch. A
		// name that matches none of them leaves the earlier image and text in place.
		if (objName.Contains ("bone")) {
			innerImage.sprite = iconBone.GetComponentInChildren<SpriteRenderer>().sprite;
			innerText.text = LanguageScript.getString("FREE_7_T");
		} else if (objName.Contains ("pasta")) {
			innerImage.sprite = iconLunch.GetComponentInChildren<SpriteRenderer>().sprite;
			innerText.text = LanguageScript.getString("FREE_12_T");
		} else if (objName.Contains ("daughnut")) {

			innerImage.sprite = iconOyatu.GetComponentInChildren<SpriteRenderer>().sprite;
			innerText.text = LanguageScript.getString("FREE_15_T");
		} else if (objName.Contains ("dinner")) {

			innerImage.sprite = iconDinner.GetComponentInChildren<SpriteRenderer>().sprite;
			innerText.text = LanguageScript.getString("FREE_19_T");
		}
	}

	/// <summary>
	/// イベント時のポップアウトパネルを閉じる
	/// </summary>
	public void closeEventDesc() {

		// Closing the panel replays the pickup sound.
		eventGetSound.GetComponent<AudioSource>().Play();
		//非表示にする
		eventDesc.SetActive (false);
	}

	/// <summary>
	/// デモの再生をオン/オフする
	/// </summary>
	public void demoPlay() {
		// Update reads this flag and turns the long hand automatically while it is on.
		if (isPlayDemo) {
			isPlayDemo = false;
		} else {
			isPlayDemo = true;
		}
	}

	//タイトルへ行く
	public void GoToMenu(){
		// Loads the menu scene by name.
		Application.LoadLevel("MenuScene");
	}
}
