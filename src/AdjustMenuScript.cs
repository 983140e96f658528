/*
 * Runs the level-select menu for the clock-setting game and its statistics panel. A level button
 * stores the chosen level in PlayerPrefs under ADJUST_LV, stops the music and starts an iTween
 * value loop. That loop's handler blinks the button's image and, once its summed time passes three
 * seconds, loads AdjustScene. Opening the statistics panel first fills its texts from the
 * PlayerPrefs keys that AdjustTouchScript writes (high scores per level, and right and wrong
 * counts per hour and minute mark), then scales the panel open. The other methods slide the two
 * ranking panels past each other or load other scenes.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdjustMenuScript : MonoBehaviour
{

    public AudioSource choiseSound;
    public AudioSource bgm;
    public AudioSource windowSound;
    /// <summary>
    /// Found by name in Start; each fade handler reads the image of its matching button.
    /// </summary>
    private GameObject lv1Menu;
    private GameObject lv2Menu;
    private GameObject lv3Menu;
    private GameObject recordMenu;
    private GameObject seisekiPanel;
    /// <summary>
    /// Colour reused by the fade handlers. Start copies it from each found button in turn, so it
    /// ends with the colour of the last one found, and the handlers change only its alpha.
    /// </summary>
    private Color alpha;
    /// <summary>
    /// Set by the first level tap so that later taps during the fade do nothing; the scene is
    /// replaced before it would need clearing.
    /// </summary>
    private bool tapped;
    /// <summary>
    /// Sum of Time.deltaTime over fade callbacks, shared by all three handlers.
    /// </summary>
    private float timer;
    /// <summary>
    /// GameObject.Find returns only active objects, so these buttons and the panel must be active
    /// when the scene starts.
    /// </summary>
    private void Start()
    {

        lv1Menu = GameObject.Find("Lv1Button");
        if (lv1Menu)
        {
            alpha = lv1Menu.GetComponent<Image>().color;
        }

        lv2Menu = GameObject.Find("Lv2Button");
        if (lv2Menu)
        {
            alpha = lv2Menu.GetComponent<Image>().color;
        }

        lv3Menu = GameObject.Find("Lv3Button");
        if (lv3Menu)
        {
            alpha = lv3Menu.GetComponent<Image>().color;
        }

        seisekiPanel = GameObject.Find("SeisekiPanel");
    }

    /// <summary>
    /// Fills every text on the statistics panel. A high score of 0, which is also what GetInt
    /// returns for a missing key, shows as "--". The method then ranks three hours and three minute
    /// marks, using right-answer counts for the tokui arrays and wrong-answer counts for the nigate
    /// arrays.
    /// </summary>
    private void calcSeiseki()
    {

        int lv1HighScore = PlayerPrefs.GetInt("ADJUST_HIGH_LV1");
        int lv2HighScore = PlayerPrefs.GetInt("ADJUST_HIGH_LV2");
        int lv3HighScore = PlayerPrefs.GetInt("ADJUST_HIGH_LV3");

        if(lv1HighScore != 0)
        {
            GameObject.Find("HighScore1").GetComponentInChildren<Text>().text = lv1HighScore.ToString();
        }
        else
        {
            GameObject.Find("HighScore1").GetComponentInChildren<Text>().text = "--";
        }

        if (lv2HighScore != 0)
        {
            GameObject.Find("HighScore2").GetComponentInChildren<Text>().text =lv2HighScore.ToString();
        }
        else
        {
            GameObject.Find("HighScore2").GetComponentInChildren<Text>().text = "--";
        }

        if (lv3HighScore != 0)
        {
            GameObject.Find("HighScore3").GetComponentInChildren<Text>().text = lv3HighScore.ToString();
        }
        else
        {
            GameObject.Find("HighScore3").GetComponentInChildren<Text>().text = "--";
        }
        

        // Each array is a ranking slot {hour or minute value, count}, and slot 1 ranks highest.
        // The value 99 marks an empty slot, and its count of 0 lets any positive count take the
        // slot.
        int[] tokuiHour1 = new int[2] { 99, 0 };
        int[] tokuiHour2 = new int[2] { 99, 0 };
        int[] tokuiHour3 = new int[2] { 99, 0 };
        int[] nigateHour1 = new int[2] { 99, 0 };
        int[] nigateHour2 = new int[2] { 99, 0 };
        int[] nigateHour3 = new int[2] { 99, 0 };
        int[] tokuiMin1 = new int[2] { 99, 0 };
        int[] tokuiMin2 = new int[2] { 99, 0 };
        int[] tokuiMin3 = new int[2] { 99, 0 };
        int[] nigateMin1 = new int[2] { 99, 0 };
        int[] nigateMin2 = new int[2] { 99, 0 };
        int[] nigateMin3 = new int[2] { 99, 0 };
        // Covers hours 0 to 11 and minute marks 0 to 55 in steps of 5, the same keys that
        // pushOkButton writes for its questions.
        for (int i = 0; i < 12; i++)
        {
            int hour = i;
            int hourOk = PlayerPrefs.GetInt("ADJUST_OK_HOUR" + hour.ToString());
            int hourNg = PlayerPrefs.GetInt("ADJUST_NG_HOUR" + hour.ToString());

            int min = i * 5;
            int minOk = PlayerPrefs.GetInt("ADJUST_OK_MIN" + min.ToString());
            int minNg = PlayerPrefs.GetInt("ADJUST_NG_MIN" + min.ToString());
            // A count that beats or ties slot 3 takes that slot, then moves up past slot 2 and
            // slot 1 wherever it beats or ties them, pushing each displaced entry down one. Counts
            // of 0 never enter. Example with hour counts 2→5, 4→3, 7→5: after hour 2 the slots are
            // {2,5},{99,0},{99,0}; after hour 4 they are {2,5},{4,3},{99,0}; after hour 7 they are
            // {7,5},{2,5},{4,3}, so a tie goes to the later hour.
            if (tokuiHour3[1] <= hourOk && hourOk > 0)
            {
                tokuiHour3 = new int[2] {hour, hourOk};
                if (tokuiHour2[1] <= hourOk)
                {
                    tokuiHour3 = new int[] { tokuiHour2[0], tokuiHour2[1] };
                    tokuiHour2 = new int[2] { hour, hourOk };
                }
                if (tokuiHour1[1] <= hourOk)
                {
                    tokuiHour2 = new int[] { tokuiHour1[0], tokuiHour1[1] };
                    tokuiHour1 = new int[2] { hour, hourOk };
                }
            }

            // The same insertion, applied to wrong-answer counts per hour.
            if (nigateHour3[1] <= hourNg && hourNg > 0)
            {
                nigateHour3 = new int[2] { hour, hourNg };
                if (nigateHour2[1] <= hourNg)
                {
                    nigateHour3 = new int[] { nigateHour2[0], nigateHour2[1] };
                    nigateHour2 = new int[2] { hour, hourNg };
                }
                if (nigateHour1[1] <= hourNg)
                {
                    nigateHour2 = new int[] { nigateHour1[0], nigateHour1[1] };
                    nigateHour1 = new int[2] { hour, hourNg };
                }
            }
            
            // The same ranking for minute marks; the stored value is the minute itself, such as
            // 35, not the loop index.
            if (tokuiMin3[1] <= minOk && minOk > 0)
            {
                tokuiMin3 = new int[2] { min, minOk };
                if (tokuiMin2[1] <= minOk)
                {
                    tokuiMin3 = new int[] { tokuiMin2[0], tokuiMin2[1] };
                    tokuiMin2 = new int[2] { min, minOk };
                }
                if (tokuiMin1[1] <= minOk)
                {
                    tokuiMin2 = new int[] { tokuiMin1[0], tokuiMin1[1] };
                    tokuiMin1 = new int[2] { min, minOk };
                }
            }

            if (nigateMin3[1] <= minNg && minNg > 0)
            {
                nigateMin3 = new int[2] { min, minNg };
                if (nigateMin2[1] <= minNg)
                {
                    nigateMin3 = new int[] { nigateMin2[0], nigateMin2[1] };
                    nigateMin2 = new int[2] { min, minNg };
                }
                if (nigateMin1[1] <= minNg)
                {
                    nigateMin2 = new int[] { nigateMin1[0], nigateMin1[1] };
                    nigateMin1 = new int[2] { min, minNg };
                }
            }
        }
        // Slots still holding 99 show "--". Filled slots show their hour or minute followed by the
        // localized suffix.
        if (tokuiHour1[0] != 99)
        {
            GameObject.Find("TokuiHour1").GetComponentInChildren<Text>().text = tokuiHour1[0].ToString() + LanguageScript.getString("OCLOCK_T");
        }
        else{
            GameObject.Find("TokuiHour1").GetComponentInChildren<Text>().text = "--";
        }

        if (tokuiHour2[0] != 99)
        {
            GameObject.Find("TokuiHour2").GetComponentInChildren<Text>().text = tokuiHour2[0].ToString() + LanguageScript.getString("OCLOCK_T");
        }
        else
        {
            GameObject.Find("TokuiHour2").GetComponentInChildren<Text>().text = "--";
        }

        if (tokuiHour3[0] != 99)
        {
            GameObject.Find("TokuiHour3").GetComponentInChildren<Text>().text = tokuiHour3[0].ToString() + LanguageScript.getString("OCLOCK_T");
        }
        else
        {
            GameObject.Find("TokuiHour3").GetComponentInChildren<Text>().text = "--";
        }

        if (tokuiMin1[0] != 99)
        {
            GameObject.Find("TokuiMin1").GetComponentInChildren<Text>().text = tokuiMin1[0].ToString() + LanguageScript.getString("MIN_T");
        }
        else
        {
            GameObject.Find("TokuiMin1").GetComponentInChildren<Text>().text = "--";
        }

        if (tokuiMin2[0] != 99)
        {
            GameObject.Find("TokuiMin2").GetComponentInChildren<Text>().text = tokuiMin2[0].ToString() + LanguageScript.getString("MIN_T");
        }
        else
        {
            GameObject.Find("TokuiMin2").GetComponentInChildren<Text>().text = "--";
        }
        if (tokuiMin3[0] != 99)
        {
            GameObject.Find("TokuiMin3").GetComponentInChildren<Text>().text = tokuiMin3[0].ToString() + LanguageScript.getString("MIN_T");
        }
        else
        {
            GameObject.Find("TokuiMin3").GetComponentInChildren<Text>().text = "--";
        }

        if (nigateHour1[0] != 99)
        {
            GameObject.Find("NigateHour1").GetComponentInChildren<Text>().text = nigateHour1[0].ToString() + LanguageScript.getString("OCLOCK_T");
        }
        else
        {
            GameObject.Find("NigateHour1").GetComponentInChildren<Text>().text = "--";
        }

        if (nigateHour2[0] != 99)
        {
            GameObject.Find("NigateHour2").GetComponentInChildren<Text>().text = nigateHour2[0].ToString() + LanguageScript.getString("OCLOCK_T");
        }
        else
        {
            GameObject.Find("NigateHour2").GetComponentInChildren<Text>().text = "--";
        }

        if (nigateHour3[0] != 99)
        {
            GameObject.Find("NigateHour3").GetComponentInChildren<Text>().text = nigateHour3[0].ToString() + LanguageScript.getString("OCLOCK_T");
        }
        else
        {
            GameObject.Find("NigateHour3").GetComponentInChildren<Text>().text = "--";
        }

        if (nigateMin1[0] != 99)
        {
            GameObject.Find("NigateMin1").GetComponentInChildren<Text>().text = nigateMin1[0].ToString() + LanguageScript.getString("MIN_T");
        }
        else
        {
            GameObject.Find("NigateMin1").GetComponentInChildren<Text>().text = "--";
        }
        if (nigateMin2[0] != 99)
        {
            GameObject.Find("NigateMin2").GetComponentInChildren<Text>().text = nigateMin2[0].ToString() + LanguageScript.getString("MIN_T");
        }
        else
        {
            GameObject.Find("NigateMin2").GetComponentInChildren<Text>().text = "--";
        }
        if (nigateMin3[0] != 99)
        {
            GameObject.Find("NigateMin3").GetComponentInChildren<Text>().text = nigateMin3[0].ToString() + LanguageScript.getString("MIN_T");
        }
        else
        {
            GameObject.Find("NigateMin3").GetComponentInChildren<Text>().text = "--";
        }
    }

    private void Update()
    {
    }

    /// <summary>
    /// Reloading the scene recreates this component, so tapped, timer and the panels all start
    /// over.
    /// </summary>
    public void BackToAdjustMenu()
    {
        Application.LoadLevel("AdjustMenuScene");
    }

    /// <summary>
    /// Stores level 1 for AdjustTouchScript.Start to read. It then blinks the button with a
    /// ping-pong iTween value from 1 to 0 over 0.2 s, and each value goes to UpdateHandlerLv1.
    /// GoToLv2 and GoToLv3 differ only in their level and handler.
    /// </summary>
    public void GoToLv1()
    {
        if (!tapped)
        {
            PlayerPrefs.SetInt("ADJUST_LV", 1);
            tapped = true;
            bgm.Stop();
            choiseSound.Play();
            iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 0.2f, "looptype", iTween.LoopType.pingPong, "onupdate", "UpdateHandlerLv1"));
        }
    }

    public void GoToLv2()
    {
        if (!tapped)
        {
            PlayerPrefs.SetInt("ADJUST_LV", 2);
            tapped = true;
            bgm.Stop();
            choiseSound.Play();
            iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 0.2f, "looptype", iTween.LoopType.pingPong, "onupdate", "UpdateHandlerLv2"));
        }
    }

    public void GoToLv3()
    {
        if (!tapped)
        {
            PlayerPrefs.SetInt("ADJUST_LV", 3);
            tapped = true;
            bgm.Stop();
            choiseSound.Play();
            iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 0.2f, "looptype", iTween.LoopType.pingPong, "onupdate", "UpdateHandlerLv3"));
        }
    }

    /// <summary>
    /// iTween calls this on every update of the tween. It applies the tweened alpha and adds the
    /// frame time. The ping-pong never ends by itself, so the scene load after more than three
    /// seconds is what leaves the menu.
    /// </summary>
    void UpdateHandlerLv1(float value)
    {
        alpha.a = value;
        lv1Menu.GetComponent<Image>().color = alpha;

        timer += Time.deltaTime;
        if(timer > 3f)
        {
            Application.LoadLevel("AdjustScene");
        }
    }

    void UpdateHandlerLv2(float value)
    {
        alpha.a = value;
        lv2Menu.GetComponent<Image>().color = alpha;

        timer += Time.deltaTime;
        if (timer > 3f)
        {
            Application.LoadLevel("AdjustScene");
        }
    }

    void UpdateHandlerLv3(float value)
    {
        alpha.a = value;
        lv3Menu.GetComponent<Image>().color = alpha;

        timer += Time.deltaTime;
        if (timer > 3f)
        {
            Application.LoadLevel("AdjustScene");
        }
    }

    /// <summary>
    /// Fills the texts before scaling the panel's y to 1 over one second, so the panel opens
    /// already filled.
    /// </summary>
    public void openSeiseki()
    {
        windowSound.Play();
        calcSeiseki();
        iTween.ScaleTo(seisekiPanel, iTween.Hash("y", 1, "time", 1f));
    }

    /// <summary>
    /// Scales y back to 0 and leaves the texts as they were.
    /// </summary>
    public void closeSeiseki()
    {
        windowSound.Play();
        iTween.ScaleTo(seisekiPanel, iTween.Hash("y", 0, "time", 1f));
    }

    /// <summary>
    /// Moves the tokui panel out to x 1800 and the nigate panel to where the tokui panel stood,
    /// both over one second.
    /// </summary>
    public void changeNigate()
    {
        GameObject tokuiPanel = GameObject.Find("TokuiPanel");
        float posX = tokuiPanel.transform.position.x;

        GameObject nigatePanel = GameObject.Find("NigatePanel");

        iTween.MoveTo(tokuiPanel, iTween.Hash("x", 1800f , "time", 1f));
        iTween.MoveTo(nigatePanel, iTween.Hash("x", posX, "time", 1f));
    }

    /// <summary>
    /// Does the reverse of changeNigate: the tokui panel takes the nigate panel's current x, and
    /// the nigate panel leaves to x -1800.
    /// </summary>
    public void changeTokui()
    {
        GameObject tokuiPanel = GameObject.Find("TokuiPanel");
        GameObject nigatePanel = GameObject.Find("NigatePanel");
        float posX = nigatePanel.transform.position.x;

        iTween.MoveTo(tokuiPanel, iTween.Hash("x", posX, "time", 1f));
        iTween.MoveTo(nigatePanel, iTween.Hash("x", -1800f, "time", 1f));
    }

    public void GoToMenu()
    {
        Application.LoadLevel("MenuScene");
    }
}
