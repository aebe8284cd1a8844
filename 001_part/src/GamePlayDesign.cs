/*
 * Runs a level scene. Awake chooses a floor by level parity and enables the chosen level and bike
 * children; Start resets time, shows lives, places the player at the saved checkpoint x or the
 * default start, and picks one of three continue buttons. Update runs a countdown, then a race
 * clock until BodyTrigger.finish is set. Button handlers reload scenes and reset the static flags,
 * which live on across scene loads and carry stars and checkpoint progress between attempts.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePlayDesign : MonoBehaviour
{
    public static bool isRewardShown, isLevelComplete, isReward2;
    float StartTimer, GameStartTimer;
    /// <summary>
    /// Respawn x used by Start when isCheckPointCollected is true; otherwise Start resets it to
    /// -47.
    /// </summary>
    public static float CheckPoints;
    int minutes;
    int seconds;
    string niceTime;
    public static bool isCheckPointCollected = false;
    [HideInInspector]
    public static bool[] isStar = new bool[3];
    public Text TimerText;
    public Text GameTimerText;
    public Text[] lives;
    public Material SignalLightGreen;
    public GameObject FSignal, HUD, LevelsToEnable, BikesToEnable;
    GameObject Player;
    public GameObject LevelFailPanel, LevelCompletePanel, LevelPausePanel;
    public Text LevelCompleteScore, BFScore, FFScore, coinsScore,
                timeScore, totalScore;
    /// <summary>
    /// Elapsed race time in whole seconds, e.g. 125.7 s gives minutes 2, seconds 5, timeS 125.
    /// </summary>
    public static float timeS;
    public GameObject[] floors;
    public GameObject[] ContAndrewardVideoButton;
    public static int livesTemp;
    private static GamePlayDesign instance;
    /// <summary>
    /// Finds the component on first use and caches it; after a scene reload the cached object is
    /// destroyed, Unity's null check turns true, and the search runs again.
    /// </summary>
    public static GamePlayDesign Instance
    {
        get 
        {
            if (instance == null)
            {
                instance = FindObjectOfType<GamePlayDesign>();
            }
            return instance; 
        }
    }
    void Awake()
    {
        isLevelComplete = false;
        // Even level numbers use floors[0], odd ones floors[1].
        if (MainMenu.CurrentLevel % 2 == 0)
        {
            floors[0].SetActive(true);
        }
        else
        {
            floors[1].SetActive(true);
        }
        // CurrentLevel is 1-based, so level 1 enables child 0.
        LevelsToEnable.transform.GetChild(MainMenu.CurrentLevel - 1).gameObject.SetActive(true);
        BikesToEnable.transform.GetChild(MainMenu.CurrentBike).gameObject.SetActive(true);
        BikesToEnable.transform.GetChild(MainMenu.CurrentBike).parent = null;
    }
    // Use this for initialization
    void Start()
    {
        // LevelPause sets timeScale to 0 and the global value survives a scene load, so it must be
        // reset here.
        Time.timeScale = 1;
        isRewardShown = false;
        // Counts down through 3, 2, 1 and "GO!" before the race clock starts; see Update.
        StartTimer = 3.499f;
        lives[0].text = Mathf.Clamp(MainMenu.Currentlives, 0, MainMenu.Currentlives).ToString();
        lives[1].text = "x " + Mathf.Clamp(MainMenu.Currentlives, 1, MainMenu.Currentlives);
        // Saves the count only when it is between 0 and the stored value, so this step can lower
        // the saved lives but never raise them.
        if (MainMenu.Currentlives >= 0 && MainMenu.Currentlives <= PlayerPrefs.GetInt("lives"))
        {
            PlayerPrefs.SetInt("lives", MainMenu.Currentlives);
        }
        Player = GameObject.FindGameObjectWithTag("OurPlayer");
        // After a checkpoint, continue reloads the scene and the player respawns at the saved x.
        if (isCheckPointCollected)
        {
            Player.transform.position = new Vector3(CheckPoints, 0, 0);
            print(Player.name);
            print("Alex");
        }
        else
        {
            CheckPoints = -47;
            Player.transform.position = new Vector3(CheckPoints, 0, 0);
            
        }
        print(CheckPoints);
        // Exactly one of the three buttons shows: index 0 when lives are above 0, index 1 at
        // exactly 0, index 2 when negative.
        if (MainMenu.Currentlives == 0)
        {
            ContAndrewardVideoButton[0].SetActive(false);
            ContAndrewardVideoButton[1].SetActive(true);
            ContAndrewardVideoButton[2].SetActive(false);
        }
        else if (MainMenu.Currentlives < 0)
        {
            ContAndrewardVideoButton[0].SetActive(false);
            ContAndrewardVideoButton[1].SetActive(false);
            ContAndrewardVideoButton[2].SetActive(true);
        }
        else
        {
            ContAndrewardVideoButton[0].SetActive(true);
            ContAndrewardVideoButton[1].SetActive(false);
            ContAndrewardVideoButton[2].SetActive(false);
        }
    }
    // Update is called once per frame
    void Update()
    {
        // Above 0.5 the text shows the rounded count while StartTimer is above 1, e.g. 2.4 shows
        // "2", then "GO!" until it drops to 0.5.
        if (StartTimer > 0.5f)
        {
            StartTimer -= Time.deltaTime;
            if (StartTimer > 1f)
            {
                TimerText.text = StartTimer.ToString("F0");
            }
            else
            {
                TimerText.text = "GO!";
            }
        }
        else if (StartTimer >= 0f)
        {
            // This branch repeats on each frame until StartTimer falls below 0, hiding the text,
            // setting the green signal and showing the HUD.
            StartTimer -= Time.deltaTime;
            TimerText.gameObject.SetActive(false);
            FSignal.GetComponent<Renderer>().material = SignalLightGreen;
            HUD.SetActive(true);
        }
        else if (BodyTrigger.finish == false)
        {
            // The race clock runs only after the countdown ends and stops for good once
            // BodyTrigger.finish is true.
            GameStartTimer += Time.deltaTime;
            GameTimerText.transform.parent.gameObject.SetActive(true);
            minutes = Mathf.FloorToInt(GameStartTimer / 60F);
            seconds = Mathf.FloorToInt(GameStartTimer - minutes * 60);
            GameTimerText.text = string.Format("{0:00}:{1:00}", minutes, seconds);
            timeS = (minutes * 60) + seconds;
        }
    }
    public void GameButtonDesign(string BtnNme)
    {        
        if (BtnNme == "home")
        {
            Application.LoadLevel(0);
        }
        else if (BtnNme == "restart")
        {
            // Bike 0 restarts with 2 lives, bike 1 with 4, any other bike with 8.
            MainMenu.Currentlives = (MainMenu.CurrentBike == 0) ? 2 : (MainMenu.CurrentBike == 1) ? 4 : 8;

            BodyTrigger.Star = 0;
            isStar[0] = isStar[1] = isStar[2] = false;
            isCheckPointCollected = false;
            Application.LoadLevel(Application.loadedLevel);
        }
        else if (BtnNme == "next")
        {
            // The flag stays true for scene 0; Awake clears it again the next time a level loads.
            GamePlayDesign.isLevelComplete = true;
            isCheckPointCollected = false;
            isStar[0] = isStar[1] = isStar[2] = false;
            Application.LoadLevel(0);
        }
        else if (BtnNme == "continue")
        {
            // Stars are kept when a checkpoint was reached, because the player respawns past them;
            // continue spends one life, which can take the count below zero and so shows button 2
            // on reload.
            if (isCheckPointCollected == false)
            {
                BodyTrigger.Star = 0;
                isStar[0] = isStar[1] = isStar[2] = false;
            }
            MainMenu.Currentlives--;
            Application.LoadLevel(Application.loadedLevel);
        }
        else if (BtnNme == "watchvideo")
        {
            AdsManager.Instance.ShowRewardedUnityApplovin();
        }
        else if (BtnNme == "close")
        {
            // Child 7 of the fail panel is the element rewardFail shows; close hides it again.
            LevelFailPanel.transform.GetChild(7).gameObject.SetActive(false);
        }
        else if (BtnNme == "rate")
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app1");
        }
        else if (BtnNme == "link1")
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app2");
        }
        else if (BtnNme == "link2")
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app3");
        }
    }
    /// <summary>
    /// Shows the same button as Start does when lives are above zero.
    /// </summary>
    public void reward()
    {
        ContAndrewardVideoButton[0].SetActive(true);
        ContAndrewardVideoButton[1].SetActive(false);
        ContAndrewardVideoButton[2].SetActive(false);

    }
    public void rewardFail()
    {
        LevelFailPanel.transform.GetChild(7).gameObject.SetActive(true);
    }
    public void InappReward()
    {
        // Sets lives to 10, saves them, then reloads the level so Start rebuilds the UI from the
        // new count.
        MainMenu.Currentlives = 10;
        PlayerPrefs.SetInt("lives", MainMenu.Currentlives);
        lives[0].text = MainMenu.Currentlives.ToString();
        lives[1].text =  "X " + MainMenu.Currentlives;
        Application.LoadLevel(Application.loadedLevel);
    }
    public void LevelPause()
    {
        HUD.SetActive(false);
        LevelPausePanel.SetActive(true);
        AdsManager.Instance.ShowFailedads();
        // With timeScale at 0, deltaTime is 0, so both Update timers freeze until LevelResume.
        Time.timeScale = 0f;
    }
    public void LevelResume()
    {
        HUD.SetActive(true);
        LevelPausePanel.SetActive(false);
        Time.timeScale = 1f;
    }
    public void LevelFail()
    {
        HUD.SetActive(false);
        // Invoke uses scaled time, so pausing during the 2-second delay postpones the fail panel.
        Invoke("Fail", 2f);
    }
    public void LevelComplete()
    {
        HUD.SetActive(false);
        // Keeps the best star count per level under a key built from the zero-based level index; a
        // lower result never overwrites it.
        if (PlayerPrefs.GetInt("star" + (MainMenu.CurrentLevel - 1)) <= BodyTrigger.Star)
        {
            PlayerPrefs.SetInt("star" + (MainMenu.CurrentLevel - 1), BodyTrigger.Star);
            
        }
        // Unlocks the next level; the menu holds 45 level buttons, 0-44.
        if (MainMenu.CurrentLevel > PlayerPrefs.GetInt("levels") && MainMenu.CurrentLevel < 45)
        {
            PlayerPrefs.SetInt("levels", MainMenu.CurrentLevel);
        }
        Invoke("Complete", 2f);
    }
    void Fail()
    {
        LevelFailPanel.SetActive(true);
        AdsManager.Instance.ShowFailedads();
    }
    void Complete()
    {
        LevelCompletePanel.SetActive(true);
    }
    /// <summary>
    /// Each input handler looks up the player by tag on every call: true sets the controller flag
    /// and false clears it.
    /// </summary>
    public void AccButton(bool use)
    {
        if (use)
            GameObject.FindGameObjectWithTag("OurPlayer").GetComponent<Motorcycle_Controller>().isAccBtn = true;
        else
            GameObject.FindGameObjectWithTag("OurPlayer").GetComponent<Motorcycle_Controller>().isAccBtn = false;
    }
    public void BrakeingButton(bool use)
    {
        if (use)
            GameObject.FindGameObjectWithTag("OurPlayer").GetComponent<Motorcycle_Controller>().isBrakeBtn = true;
        else
            GameObject.FindGameObjectWithTag("OurPlayer").GetComponent<Motorcycle_Controller>().isBrakeBtn = false;
    }
    public void LeftButton(bool use)
    {
        if (use)
            GameObject.FindGameObjectWithTag("OurPlayer").GetComponent<Motorcycle_Controller>().isLeftBtn = true;
        else
            GameObject.FindGameObjectWithTag("OurPlayer").GetComponent<Motorcycle_Controller>().isLeftBtn = false;
    }
    public void RightButton(bool use)
    {
        if (use)
            GameObject.FindGameObjectWithTag("OurPlayer").GetComponent<Motorcycle_Controller>().isRightBtn = true;
        else
            GameObject.FindGameObjectWithTag("OurPlayer").GetComponent<Motorcycle_Controller>().isRightBtn = false;
    }
    /// <summary>
    /// Jump and nitro flags are only ever set true here.
    /// </summary>
    public void JumpButton()
    {
        GameObject.FindGameObjectWithTag("OurPlayer").GetComponent<Motorcycle_Controller>().isJump = true;
    }
    public void NosButton()
    {
        GameObject.FindGameObjectWithTag("OurPlayer").GetComponent<Motorcycle_Controller>().isNos = true;
    }
}
