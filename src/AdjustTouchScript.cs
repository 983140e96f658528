/*
 * Runs one timed round of the clock-setting game: the player drags the minute hand until the clock
 * shows the displayed time, while the hour hand and a sky image follow it. Update dispatches on
 * playStatus: 0 tutorial, 1 ready countdown, 2 new question, 3 dragging, 4 verdict, 5 time-up, 6
 * result. The buttons call closeTutorial, pushOkButton, closeTimeup and retry to move between
 * these states. One timer runs from negative values during the countdown up to 60 seconds of play,
 * and countDownTimer forces time-up from any state that calls it. Answers update per-hour and
 * per-minute counts in PlayerPrefs, and result saves the level's high score for AdjustMenuScript.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class AdjustTouchScript : MonoBehaviour
{
    public GameObject Tyosin;
    public GameObject Tansin;
    public GameObject Sky;
    public AudioSource seikaiSound;
    public AudioSource hazureSound;
    public AudioSource hueSound;
    public Sprite luYatta;
    public Sprite luFutsu;
    public Sprite luZannen;

    /// <summary>
    /// The minute hand's own AudioSource; state 3 plays it while the hand moves and stops it when
    /// the hand holds still.
    /// </summary>
    private AudioSource nejiSound;

    private GameObject lu;
    private GameObject luSleep;
    private GameObject kuwa;
    private GameObject kuwaSleep;
    private GameObject tutorialPanel;
    private GameObject seikaiPanel;
    private GameObject hazurePanel;
    private GameObject readyPanel;
    private GameObject timeupPanel;
    private GameObject resultPanel;
    private GameObject okButton;

    private AudioSource[] bgms;

    /// <summary>
    /// The device time at start, then the time the hands show; hour runs 0 to 23 and is compared
    /// with the answer in pushOkButton.
    /// </summary>
    private int minutes = 1;
    private int beforeHour;
    private int hour;
    /// <summary>
    /// Unity's Z rotation grows counterclockwise, so the clock hands use negative values: the
    /// minute hand turns -6° per minute, and the hour hand turns -30° per hour plus -0.5° per
    /// minute. beginHourAngle is the hour hand at the full hour and shifts 30° each time the minute
    /// hand passes twelve.
    /// </summary>
    private float beginTyosinAngle;
    private float beginHourAngle;
    private float beginTansinAngle;
    /// <summary>
    /// Persists between frames, so a held drag aims at the last point read.
    /// </summary>
    private Vector3 tapPoint = Vector3.zero;
    private bool tapped;
    private int playStatus;
    /// <summary>
    /// Stays negative during the countdown before play and runs 0 to 60 during play. It starts at
    /// -6, is set to -4 when the tutorial closes and to -6 on retry.
    /// </summary>
    private float timer = -6f;
    private int currentPoint;
    private int answerHour;
    private int answerMinutes;
    private bool isHue;
    /// <summary>
    /// Shared by the verdict display (1.5 s) and the time-up display (3 s).
    /// </summary>
    private float winDispTimer;
    private bool isSeikai;
    private int level = 1; //1:lv1 2:lv2 3:lv3

    /// <summary>
    /// Counts plays and reads the level stored by the menu; 0, the default for a missing key,
    /// becomes 1. It then sets both hands to the device time. Example: at 15:20 the minute hand
    /// goes to -120° and the hour hand to -460°, the same as -100°, the 3:20 position.
    /// </summary>
    private void Start()
    {
        int playCount = PlayerPrefs.GetInt("ADJUST_PLAY_COUNT", 0);
        PlayerPrefs.SetInt("ADJUST_PLAY_COUNT", playCount + 1);

        level = PlayerPrefs.GetInt("ADJUST_LV");
        if (level == 0) level = 1;

        lu = GameObject.Find("lu");
        kuwa = GameObject.Find("kuwa");
        luSleep = GameObject.Find("sleeplu");
        kuwaSleep = GameObject.Find("sleepkuwa");
        tutorialPanel = GameObject.Find("TutorialPanel");
        seikaiPanel = GameObject.Find("SeikaiPanel");
        hazurePanel = GameObject.Find("HazurePanel");
        readyPanel = GameObject.Find("ReadyPanel");
        timeupPanel = GameObject.Find("TimeUpPanel");
        resultPanel = GameObject.Find("ResultPanel");
        okButton = GameObject.Find("OkButton");

        hour = DateTime.Now.Hour;
        minutes = DateTime.Now.Minute;

        bgms = GameObject.Find("Main Camera").GetComponents<AudioSource>();

        beginTyosinAngle = -6f * minutes;
        beginTansinAngle = -30f * hour - 0.5f * minutes;
        beginHourAngle = -30f * hour;

        Tyosin.transform.rotation = Quaternion.Euler(new Vector3(0, 0, beginTyosinAngle));

        Tansin.transform.rotation = Quaternion.Euler(new Vector3(0, 0, beginTansinAngle));
        nejiSound = Tyosin.GetComponent<AudioSource>();
        nejiSound.Stop();
    }

    private void Update()
    {
        // Every panel except the tutorial is hidden each frame until closeTutorial moves on.
        if (playStatus == 0)
        {
            //All panel close
            seikaiPanel.SetActive(false);
            hazurePanel.SetActive(false);
            readyPanel.SetActive(false);
            timeupPanel.SetActive(false);
            resultPanel.SetActive(false);
            okButton.SetActive(false);
        }

        // States 1 to 5 call countDownTimer but state 6 does not, so the clock stops once the
        // result shows.
        if (playStatus == 1)
        {
            ready();
            countDownTimer();
        }
        else if (playStatus == 2)
        {
            countDownTimer();
            question();
        }
        else if (playStatus == 3)
        {
            countDownTimer();
            answer();

            // These are the hand angles before this frame's drag. The hour hand is offset from its
            // value, and the minute hand's value decides whether twelve is crossed. eulerAngles
            // returns 0 to 360, unlike the negative angles set in Start.
            beginTansinAngle = Tansin.transform.rotation.eulerAngles.z;
            beginTyosinAngle = Tyosin.transform.rotation.eulerAngles.z;
            // Touch input takes precedence over the mouse. A press grabs the hand only if it
            // starts on the collider named tyosin (or, with the mouse, one tagged tyosin). Once
            // grabbed, the hand follows the pointer anywhere until the touch ends or the button is
            // released.
            if (Input.touchCount > 0)
            {
                if (Input.touches[0].phase != TouchPhase.Ended)
                {
                    Vector3 pointVec = Input.touches[0].position;
                    pointVec.z = 10f;
                    tapPoint = Camera.main.ScreenToWorldPoint(pointVec);

                    Collider2D tapped2D = Physics2D.OverlapPoint(tapPoint);
                    if (tapped2D != null && tapped2D.name == "tyosin" && !tapped)
                    {
                        tapped = true;
                    }
                }
                else
                {
                    tapped = false;
                }
            }
            else if (Input.GetMouseButton(0))
            {
                Vector3 pointMouse = Input.mousePosition;
                pointMouse.z = 10f;
                tapPoint = Camera.main.ScreenToWorldPoint(pointMouse);

                Collider2D tapped2D = Physics2D.OverlapPoint(tapPoint);
                if (tapped2D != null && tapped2D.gameObject.tag == "tyosin" && !tapped)
                {
                    tapped = true;
                }
            }

            // Converts Unity's counterclockwise Z into clockwise degrees from twelve, keeping 0 as
            // 0. Example: Z 270 gives 90, three o'clock.
            float beforeAngle = Tyosin.transform.rotation.eulerAngles.z;
            if (beforeAngle != 0)
            {
                beforeAngle = 360 - beforeAngle;
            }

            // Gives the angle from straight up to the tap point, seen from the world origin, which
            // the code treats as the clock centre. The result is 0 to 180, so points left of
            // centre are mirrored below. Example: a tap at (-1, 0) gives 90, then 270, nine
            // o'clock.
            float toAngle = Vector3.Angle(new Vector3(0f, 1f, 0), tapPoint);

            if (tapped)
            {
                if (tapPoint.x < 0)
                {
                    toAngle = 360 - toAngle;
                }

                float fixedEulerAngle = 360 - Tyosin.transform.rotation.eulerAngles.z;

                // LerpAngle clamps its factor to 1, and Time.time exceeds 1 after the first
                // second, so the hand jumps straight to the pointer's angle. Negating the result
                // returns it to Unity's sign.
                Tyosin.transform.eulerAngles = new Vector3(0, 0, Mathf.LerpAngle(fixedEulerAngle, toAngle, Time.time) * -1);
            }

            float afterAngle = Tyosin.transform.rotation.eulerAngles.z;
            if (afterAngle != 0)
            {
                afterAngle = 360 - afterAngle;
            }

            if (Input.GetMouseButtonUp(0))
            {
                tapped = false;
            }

            if (beforeAngle != afterAngle && !nejiSound.isPlaying)
            {
                nejiSound.Play();
            }

            if (beforeAngle == afterAngle && nejiSound.isPlaying)
            {
                nejiSound.Stop();
            }

            // The hour hand moves a twelfth of the minute hand's change: 60° on the minute hand
            // turns the hour hand 5°. Changes of 120° or more in one frame are skipped here and
            // left to the crossing checks below. Crossing twelve is one of them: 350 to 5 reads as
            // -345.
            float rotateAngle = (afterAngle - beforeAngle) / 12;
            if (rotateAngle > -10f && rotateAngle < 10f)
            {
                Tansin.transform.rotation = Quaternion.Euler(new Vector3(0, 0, beginTansinAngle - rotateAngle));
                if (rotateAngle != 0f && !nejiSound.isPlaying)
                {
                    nejiSound.Play();
                }
            }

            beforeHour = hour;
            // When the minute hand passes twelve clockwise (from under 45° to over 315° or to 0 in
            // Unity's angle), the hour goes up and the hour hand snaps to the next hour mark; twelve
            // itself is the new hour. The mirrored block below handles moving backwards.
            if (beginTyosinAngle < 45 && beginTyosinAngle != 0)
            {
                if (Tyosin.transform.rotation.eulerAngles.z > 315 || Tyosin.transform.rotation.eulerAngles.z == 0)
                {
                    hour = beforeHour + 1;
                    Tansin.transform.rotation = Quaternion.Euler(new Vector3(0, 0, beginHourAngle - 30));
                    beginTansinAngle = beginHourAngle - 30;
                    beginHourAngle = beginHourAngle - 30;
                }
            }

            if (beginTyosinAngle > 315f || beginTyosinAngle == 0)
            {
                if (Tyosin.transform.rotation.eulerAngles.z < 45 && Tyosin.transform.rotation.eulerAngles.z != 0)
                {
                    hour = beforeHour - 1;
                    Tansin.transform.rotation = Quaternion.Euler(new Vector3(0, 0, beginHourAngle));
                    beginTansinAngle = beginHourAngle;
                    beginHourAngle = beginHourAngle + 30;
                }
            }

            // Keeps hour in 0 to 23: passing twelve forward at 23 wraps to 0, and passing it
            // backward at 0 wraps to 23.
            if (hour >= 24)
            {
                hour = 0;
                beforeHour = 23;
            }
            else if (hour < 0)
            {
                hour = 23;
                beforeHour = 0;
            }

            // Clock minutes come from the hand angle at 6° each, truncated. For example, a Unity Z
            // of 240 gives 120° clockwise, which is 20 minutes, and a Z of 0 gives minute 0.
            minutes = ((int)( 360 - Tyosin.transform.rotation.eulerAngles.z)) / 6 % 60;
            // The sky turns half the hour hand's clockwise angle, so it makes one full turn in 24
            // hours. Example: 18:00 gives (540 + 0) / 2 = 270°.
            Vector3 skyRotateVec = new Vector3(0, 0, (30f * hour + 0.5f * minutes) / 2);
            Sky.transform.rotation = Quaternion.Euler(skyRotateVec);
        }
        else if (playStatus == 4)
        {
            countDownTimer();
            judge();
        }
        else if (playStatus == 5)
        {
            countDownTimer();
            timeup();
        }
        else if (playStatus == 6)
        {
            result();
        }
    }

    /// <summary>
    /// Leaves state 0 and starts the ready countdown with four seconds to go.
    /// </summary>
    public void closeTutorial()
    {
        tutorialPanel.SetActive(false);
        timer = -4f;
        playStatus++;
    }

    public void closeTimeup()
    {
        timeupPanel.SetActive(false);
        playStatus++;
    }

    /// <summary>
    /// (int) truncates toward zero, so the ready text shows while timer is -1 or below. In the last
    /// second the start text shows and the whistle plays once. Example: -3.7 gives sec 3, and -0.4
    /// gives sec 0. Once timer reaches 0, the question state begins.
    /// </summary>
    public void ready()
    {
        readyPanel.SetActive(true);

        if (timer < 0)
        {
            int sec = (int)timer * -1;

            if (sec > 0)
            {
                readyPanel.GetComponentInChildren<Text>().text = LanguageScript.getString("ADJUST_READY_T");
            }
            else
            {
                if (!isHue)
                {
                    isHue = true;
                    hueSound.Play();
                }
                readyPanel.GetComponentInChildren<Text>().text = LanguageScript.getString("ADJUST_START_T");
            }
            // countDownTimer, called after this in the same frame, advances the timer.
        }
        else
        {
            readyPanel.SetActive(false);
            playStatus++;
        }
    }

    /// <summary>
    /// Random.Range with ints excludes its maximum. So the hour is 0 to 11, and the minutes are 0
    /// or 30 on level 1, quarter hours on level 2 and any multiple of 5 otherwise. The question
    /// shows zero-padded: hour 7 and minute 5 give 07:05. The state moves to 3 in the same frame,
    /// so each pass makes one question.
    /// </summary>
    private void question()
    {
        answerHour = UnityEngine.Random.Range(0, 12);

        if (level == 1)
        {
            answerMinutes = UnityEngine.Random.Range(0, 2) * 30;
        }
        else if (level == 2)
        {
            answerMinutes = UnityEngine.Random.Range(0, 4) * 15;
        }
        else
        {
            answerMinutes = UnityEngine.Random.Range(0, 12) * 5;
        }

        var questionString = string.Empty;
        if (answerHour < 10)
        {
            questionString = "0" + answerHour.ToString();
        }
        else
        {
            questionString = answerHour.ToString();
        }

        if (answerMinutes < 10)
        {
            questionString = questionString + ":0" + answerMinutes.ToString();
        }
        else
        {
            questionString = questionString + ":" + answerMinutes.ToString();
        }

        GameObject.Find("question").GetComponentInChildren<Text>().text = questionString;

        playStatus++;
    }

    /// <summary>
    /// Shows 60 minus the truncated timer; for example, 12.7 shows 48. During the countdown it
    /// shows 60.
    /// </summary>
    private void countDownTimer()
    {
        if (timer >= 60f)
        {
            timeupPanel.SetActive(true);
            timer = 60f;
            // Jumping straight to state 5 ends the game even in the middle of a verdict, so the
            // verdict's display timer starts again for the time-up display.
            if (playStatus == 4)
            {
                winDispTimer = 0;
            }
            playStatus = 5;
            GameObject.Find("time").GetComponentInChildren<Text>().text = 0.ToString();
        }
        else
        {
            timer += Time.deltaTime;
            if (timer < 0)
            {
                GameObject.Find("time").GetComponentInChildren<Text>().text = 60.ToString();
            }
            else
            {
                GameObject.Find("time").GetComponentInChildren<Text>().text = (60 - (int)timer).ToString();
            }
        }
    }

    public void answer()
    {
        okButton.SetActive(true);
    }

    /// <summary>
    /// Acts only in state 3, so taps while a verdict shows are ignored. An answer counts as right
    /// within one minute of the target, read as AM (answerHour) or PM (answerHour + 12), because
    /// hour runs 0 to 23. Example: 3:30 is 210 minutes, so 209 to 211 or 929 to 931 is right.
    /// </summary>
    public void pushOkButton()
    {
        if (playStatus == 3)
        {
            playStatus++;
            int answerHourMinutes = (answerHour * 60) + answerMinutes;
            int answerHourMinutesMin = answerHourMinutes - 1;
            int answerHourMinutesMax = answerHourMinutes + 1;
            int pmHourMinutes = ((answerHour + 12) * 60) + answerMinutes;
            int pmHourMinutesMin = pmHourMinutes - 1;
            int pmHourMinutesMax = pmHourMinutes + 1;
            int currentMinutes = (hour * 60 + minutes);
            if ((currentMinutes >= answerHourMinutesMin && currentMinutes <= answerHourMinutesMax)
                || (currentMinutes >= pmHourMinutesMin && currentMinutes <= pmHourMinutesMax))
            {
                seikaiSound.Play();
                seikaiPanel.SetActive(true);
                isSeikai = true;
                // A right answer adds ten points and one right count for this hour and minute
                // mark; AdjustMenuScript ranks these counts.
                currentPoint += 10;

                var ok_hour = PlayerPrefs.GetInt("ADJUST_OK_HOUR" + answerHour.ToString());
                PlayerPrefs.SetInt("ADJUST_OK_HOUR" + answerHour.ToString(), ok_hour + 1);

                var ok_min = PlayerPrefs.GetInt("ADJUST_OK_MIN" + answerMinutes.ToString());
                PlayerPrefs.SetInt("ADJUST_OK_MIN" + answerMinutes.ToString(), ok_min + 1);

                PlayerPrefs.Save();
            }
            else
            {
                hazureSound.Play();
                hazurePanel.SetActive(true);
                isSeikai = false;
                // A wrong answer costs five seconds, with the timer capped at 60. It also takes
                // off ten points unless the score is already 0; since points change only by ten,
                // they never go negative.
                timer += 5f;
                if (timer >= 60f)
                {
                    timer = 60f;
                }

                if (currentPoint > 0)
                {
                    currentPoint -= 10;
                }

                var ng_hour = PlayerPrefs.GetInt("ADJUST_NG_HOUR" + answerHour.ToString());
                PlayerPrefs.SetInt("ADJUST_NG_HOUR" + answerHour.ToString(), ng_hour + 1);

                var ng_min = PlayerPrefs.GetInt("ADJUST_NG_MIN" + answerMinutes.ToString());
                PlayerPrefs.SetInt("ADJUST_NG_MIN" + answerMinutes.ToString(), ng_min + 1);

                PlayerPrefs.Save();
            }
            GameObject.Find("point").GetComponentInChildren<Text>().text = currentPoint.ToString();
        }
    }

    /// <summary>
    /// Shows the verdict for 1.5 seconds, then hides its panel and returns to state 2 for a new
    /// question. The round's timer keeps running meanwhile.
    /// </summary>
    public void judge()
    {
        okButton.SetActive(false);
        winDispTimer += Time.deltaTime;
        if (winDispTimer > 1.5f)
        {
            winDispTimer = 0;
            if (isSeikai)
            {
                seikaiPanel.SetActive(false);
            }
            else
            {
                hazurePanel.SetActive(false);
            }
            playStatus = 2;
        }
    }

    /// <summary>
    /// Plays the whistle in frames where the display timer is at most 0.1 s. After 3 seconds it
    /// swaps the time-up panel for the result panel.
    /// </summary>
    private void timeup()
    {
        if (winDispTimer <= 0.1f)
        {
            hueSound.Play();
        }

        winDispTimer += Time.deltaTime;
        if (winDispTimer > 3f)
        {
            timeupPanel.SetActive(false);
            winDispTimer = 0;
            playStatus = 6;
            resultPanel.SetActive(true);
        }
    }

    /// <summary>
    /// Runs every frame in state 6. Scores up to 30 get the bad text and sprite, up to 60 the
    /// normal ones and above that the good ones; for example, 40 is normal. The level's high-score
    /// key is written only when the score beats it.
    /// </summary>
    private void result()
    {
        Text[] resultText = GameObject.Find("ResultPanel").GetComponentsInChildren<Text>();
        resultText[0].text = currentPoint.ToString() + LanguageScript.getString("POINT_T");

        var resultImage = GameObject.Find("luResult").GetComponent<Image>();
        if (currentPoint <= 30)
        {
            resultText[1].text = LanguageScript.getString("RESULT_BAD_T");

            resultImage.GetComponent<RectTransform>().sizeDelta = new Vector2(540, 480);
            resultImage.GetComponent<RectTransform>().anchoredPosition = new Vector2(-250, 438);
            resultImage.sprite = luZannen;
        }
        else if (currentPoint <= 60)
        {
            resultText[1].text = LanguageScript.getString("RESULT_NORMAL_T");

            resultImage.GetComponent<RectTransform>().sizeDelta = new Vector2(560, 560);
            resultImage.GetComponent<RectTransform>().anchoredPosition = new Vector2(-245, 438);
            resultImage.sprite = luFutsu;
        }
        else
        {
            resultText[1].text = LanguageScript.getString("RESULT_GOOD_T");

            resultImage.GetComponent<RectTransform>().sizeDelta = new Vector2(540, 550);
            resultImage.GetComponent<RectTransform>().anchoredPosition = new Vector2(-250, 438);
            resultImage.sprite = luYatta;
        }

        var highscore = PlayerPrefs.GetInt("ADJUST_HIGH_LV" + level.ToString());
        if (currentPoint > highscore)
        {
            var key = "ADJUST_HIGH_LV" + level.ToString();
            PlayerPrefs.SetInt(key, currentPoint);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Starts a new round at state 1 with a six-second countdown, zero points and the whistle
    /// re-armed. The hands and the question text stay as they were.
    /// </summary>
    public void retry()
    {
        playStatus = 1;
        timer = -6f;
        currentPoint = 0;
        GameObject.Find("time").GetComponentInChildren<Text>().text = 60.ToString();
        GameObject.Find("point").GetComponentInChildren<Text>().text = 0.ToString();
        seikaiPanel.SetActive(false);
        hazurePanel.SetActive(false);
        resultPanel.SetActive(false);
        isHue = false;
    }

    public void GoToAdjustMenu()
    {
        Application.LoadLevel("AdjustMenuScene");
    }
}
