/*
 * Drives the main menu scene. Start restores saved coins, lives, bike, music state, unlocked
 * levels and stars from PlayerPrefs into the UI, then starts a hint loop. Button events arrive as
 * strings through MainMenuButtons, which switches panels, toggles settings, pages through the bike
 * garage and buys bikes. Escape and the "back" button share BackPressOPerations. bikeIndex is the
 * state shared by the garage buttons, "select" and LevelSelection, which turns it into a starting
 * life count before storing the chosen level in a static field and loading the next scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class MainMenu : MonoBehaviour
{
    public GameObject NewGamePanel, LevelSelctionPanel, garagePanel;
    /// <summary>
    /// The three level pages, 15 buttons each: level i sits on page i / 15 at child i % 15, and
    /// each button's children 0 to 2 are its star images.
    /// </summary>
    public GameObject[] LevelChildSelctionPanel;
    public GameObject StoreUpgradePanel, QuitPanel, MCamera, BikePaltform;
    public GameObject settingPanel, ad1;
    public GameObject LoadingPanel;
    public Text hintsText;
    public static bool isrewardCoins;
    public Button musicButton;
    /// <summary>
    /// True means sound on, stored as "music" 0; that is the default value, so a fresh install
    /// starts with sound.
    /// </summary>
    bool isMusic = false;
    /// <summary>
    /// Index 0 is the sound-on sprite, index 1 the sound-off sprite.
    /// </summary>
    public Sprite[] MusicOnOffSprite;

    bool isGarage = false;

    /// <summary>
    /// Only index 1 is assigned here, to earned stars; unearned star images keep the sprite the
    /// scene gives them.
    /// </summary>
    public Sprite[] LevelStarSprite;

    /// <summary>
    /// Static, so the value outlives the scene load started by LevelSelection.
    /// </summary>
    public static int CurrentLevel = 1;

    public static int CurrentBike = 0;

    public static int Currentlives = 0;

    /// <summary>
    /// Mirror of the saved "lives" count, added on top of each bike's base lives.
    /// </summary>
    public static int ReusableLives = 0;

    private static MainMenu instance;

    /// <summary>
    /// Hint strings picked at random by the hints coroutine.
    /// </summary>
    public string[] temp;

    public GameObject[] ControlImage;
    bool isControl;
    public Text backText, coinsText, LivesText;

    /// <summary>
    /// Bike shown in the garage; it starts as the saved bike and wraps within Bikes as next and
    /// previous are pressed.
    /// </summary>
    int bikeIndex = 0;

    /// <summary>
    /// Display models in the same order as the store panel's child 0 entries and the "bike"+index
    /// ownership keys.
    /// </summary>
    public GameObject[] Bikes;

    public static MainMenu Instance
    {
        get
        {
            // Cached after the first lookup; it stays null while no MainMenu exists in the scene.
            if (instance == null)
            {
                instance = FindObjectOfType<MainMenu>();
            }
            return instance;
        }

    }

    public static bool isAcceleormeter;

    void apilink()
    {
    }
    void Start()
    {
        // Home from the pause panel leaves the time scale at 0.
        Time.timeScale = 1;
        // Defaults to 0 when no lives have been saved.
        ReusableLives = PlayerPrefs.GetInt("lives", 0);
        LivesText.text = ReusableLives + " Lives";

        // Resets the shared star flags and the star counter before any level is chosen from this
        // menu.
        GamePlayDesign.isStar[0] = false;
        GamePlayDesign.isStar[1] = false;
        GamePlayDesign.isStar[2] = false;
        isrewardCoins = false;
        coinsText.text = PlayerPrefs.GetInt("coins").ToString();
        // Bike 0 is always marked owned, so it never shows a price.
        PlayerPrefs.SetInt("bike" + 0, 1);

        BodyTrigger.Star = 0;

        isGarage = false;
        GamePlayDesign.isCheckPointCollected = false;

        // Hide every model, then show only the saved bike ("bikes" defaults to 0) and its matching
        // entry under the store panel's child 0.
        foreach (GameObject bike in Bikes)
        {
            bike.SetActive(false);
        }

        Bikes[PlayerPrefs.GetInt("bikes")].SetActive(true);
        StoreUpgradePanel.transform.GetChild(0).GetChild(PlayerPrefs.GetInt("bikes")).gameObject.SetActive(true);
        // The garage, the lives and the level start from the saved bike.
        CurrentBike = bikeIndex = PlayerPrefs.GetInt("bikes");

        // A "music" value of 0 means sound on; any other value pauses all audio through
        // AudioListener.pause.
        if (PlayerPrefs.GetInt("music") == 0)
        {
            isMusic = true;
            musicButton.image.sprite = MusicOnOffSprite[0];
            AudioListener.pause = false;
        }
        else
        {
            isMusic = false;
            musicButton.image.sprite = MusicOnOffSprite[1];
            AudioListener.pause = true;
        }

        // The saved "levels" value is the highest unlocked index, and the bound is inclusive: with
        // levels = 17, all 15 buttons of page 0 and children 0 to 2 of page 1 (levels 15, 16, 17)
        // become interactable.
        for (int i = 0; i <= PlayerPrefs.GetInt("levels"); i++)
        {
            if (i < 15)
            {
                print("tester" + i);
                LevelChildSelctionPanel[0].transform.GetChild(i).GetComponent<Button>().interactable = true;
                print(i + " : " + PlayerPrefs.GetInt("star" + i));
                // A saved "star"+i of k lights the first k star images; with 2, children 0 and 1
                // get LevelStarSprite[1] and child 2 keeps its sprite.
                if (PlayerPrefs.GetInt("star" + i) >= 1)
                {
                    LevelChildSelctionPanel[0].transform.GetChild(i).GetChild(0).GetComponent<Image>().sprite = LevelStarSprite[1];
                }
                if (PlayerPrefs.GetInt("star" + i) >= 2)
                {
                    LevelChildSelctionPanel[0].transform.GetChild(i).GetChild(1).GetComponent<Image>().sprite = LevelStarSprite[1];
                }
                if (PlayerPrefs.GetInt("star" + i) >= 3)
                {
                    LevelChildSelctionPanel[0].transform.GetChild(i).GetChild(2).GetComponent<Image>().sprite = LevelStarSprite[1];
                }
            }
            else if (i < 30)
            {
                print("tester" + i);
                LevelChildSelctionPanel[1].transform.GetChild(i - 15).GetComponent<Button>().interactable = true;
                print(i + " : " + PlayerPrefs.GetInt("star" + i));
                if (PlayerPrefs.GetInt("star" + i) >= 1)
                {
                    LevelChildSelctionPanel[1].transform.GetChild(i - 15).GetChild(0).GetComponent<Image>().sprite = LevelStarSprite[1];
                }
                if (PlayerPrefs.GetInt("star" + i) >= 2)
                {
                    LevelChildSelctionPanel[1].transform.GetChild(i - 15).GetChild(1).GetComponent<Image>().sprite = LevelStarSprite[1];
                }
                if (PlayerPrefs.GetInt("star" + i) >= 3)
                {
                    LevelChildSelctionPanel[1].transform.GetChild(i - 15).GetChild(2).GetComponent<Image>().sprite = LevelStarSprite[1];
                }
            }
            else
            {
                print("tester" + i);
                LevelChildSelctionPanel[2].transform.GetChild(i - 30).GetComponent<Button>().interactable = true;
                print(i + " : " + PlayerPrefs.GetInt("star" + i));
                if (PlayerPrefs.GetInt("star" + i) >= 1)
                {
                    LevelChildSelctionPanel[2].transform.GetChild(i - 30).GetChild(0).GetComponent<Image>().sprite = LevelStarSprite[1];
                }
                if (PlayerPrefs.GetInt("star" + i) >= 2)
                {
                    LevelChildSelctionPanel[2].transform.GetChild(i - 30).GetChild(1).GetComponent<Image>().sprite = LevelStarSprite[1];
                }
                if (PlayerPrefs.GetInt("star" + i) >= 3)
                {
                    LevelChildSelctionPanel[2].transform.GetChild(i - 30).GetChild(2).GetComponent<Image>().sprite = LevelStarSprite[1];
                }
            }
        }
        // Locked buttons, which the loop above left non-interactable, lose their three star
        // images.
        for (int i = 0; i < 15; i++)
        {
            if (!LevelChildSelctionPanel[0].transform.GetChild(i).GetComponent<Button>().interactable)
            {
                LevelChildSelctionPanel[0].transform.GetChild(i).GetChild(0).gameObject.SetActive(false);
                LevelChildSelctionPanel[0].transform.GetChild(i).GetChild(1).gameObject.SetActive(false);
                LevelChildSelctionPanel[0].transform.GetChild(i).GetChild(2).gameObject.SetActive(false);
            }

        }
        for (int i = 0; i < 15; i++)
        {
            if (!LevelChildSelctionPanel[1].transform.GetChild(i).GetComponent<Button>().interactable)
            {
                LevelChildSelctionPanel[1].transform.GetChild(i).GetChild(0).gameObject.SetActive(false);
                LevelChildSelctionPanel[1].transform.GetChild(i).GetChild(1).gameObject.SetActive(false);
                LevelChildSelctionPanel[1].transform.GetChild(i).GetChild(2).gameObject.SetActive(false);
            }

        }
        for (int i = 0; i < 15; i++)
        {
            if (!LevelChildSelctionPanel[2].transform.GetChild(i).GetComponent<Button>().interactable)
            {
                LevelChildSelctionPanel[2].transform.GetChild(i).GetChild(0).gameObject.SetActive(false);
                LevelChildSelctionPanel[2].transform.GetChild(i).GetChild(1).gameObject.SetActive(false);
                LevelChildSelctionPanel[2].transform.GetChild(i).GetChild(2).gameObject.SetActive(false);
            }

        }

        // After a finished level, the menu opens straight on level selection.
        if (GamePlayDesign.isLevelComplete)
        {
            LevelSelctionPanel.SetActive(true);
            NewGamePanel.SetActive(false);
        }

        StartCoroutine(hints());
    }

    void Update()
    {
        Debug.Log("current" + CurrentLevel);
        // Escape, which is also the Android back key in Unity, follows the same path as the
        // on-screen back button.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            BackPressOPerations();
        }
    }

    /// <summary>
    /// Dispatches every menu button by the string set on it; an unmatched name does nothing.
    /// isGarage is cleared first and set again only by the garage branches.
    /// </summary>
    public void MainMenuButtons(string ButtonName)
    {
        isGarage = false;
        if (ButtonName == "career")
        {
            NewGamePanel.SetActive(false);
            LevelSelctionPanel.SetActive(true);
            backText.text = "LEVELS";
        }
        else if (ButtonName == "garage")
        {
            isGarage = true;
            NewGamePanel.SetActive(false);
            garagePanel.SetActive(true);
            backText.text = "GARAGE";
        }
        else if (ButtonName == "setting")
        {
            NewGamePanel.SetActive(false);
            settingPanel.SetActive(true);
            backText.text = "Setting";
        }
        else if (ButtonName == "music")
        {
            // Flips the same state that Start read, stores it and applies it at once.
            isMusic = !isMusic;
            if (isMusic)
            {
                PlayerPrefs.SetInt("music", 0);
                musicButton.image.sprite = MusicOnOffSprite[0];
                AudioListener.pause = false;
            }
            else
            {
                PlayerPrefs.SetInt("music", 1);
                musicButton.image.sprite = MusicOnOffSprite[1];
                AudioListener.pause = true;

            }
            
        }
        else if (ButtonName == "Lback")
        {
            // Pages forward through the three level pages, wrapping from page 2 back to page 0; if
            // no page is active, nothing changes.
            if (LevelChildSelctionPanel[0].activeSelf)
            {
                LevelChildSelctionPanel[0].SetActive(false);
                LevelChildSelctionPanel[1].SetActive(true);
                LevelChildSelctionPanel[2].SetActive(false);
            }
            else if (LevelChildSelctionPanel[1].activeSelf)
            {
                LevelChildSelctionPanel[0].SetActive(false);
                LevelChildSelctionPanel[1].SetActive(false);
                LevelChildSelctionPanel[2].SetActive(true);
            }
            else if (LevelChildSelctionPanel[2].activeSelf)
            {
                LevelChildSelctionPanel[0].SetActive(true);
                LevelChildSelctionPanel[1].SetActive(false);
                LevelChildSelctionPanel[2].SetActive(false);
            }
        }
        else if (ButtonName == "back")
        {
            BackPressOPerations();
        }
        else if (ButtonName == "control")
        {
            // Stored as the text "true" or "false" under "control".
            isControl = !isControl;
            PlayerPrefs.SetString("control", isControl ? "true" : "false");
        }
        else if (ButtonName == "adclose")
        {
            ad1.SetActive(false);
        }
        else if (ButtonName == "nextB")
        {
            // Next and previous share one routine: hide all models and store entries, step
            // bikeIndex with wraparound (from the last bike to 0 here), show the new bike, then
            // set the buttons from its ownership.
            foreach (GameObject bike in Bikes)
            {
                bike.SetActive(false);
            }


            foreach (Transform child in StoreUpgradePanel.transform.GetChild(0))
            {
                child.gameObject.SetActive(false);
            }
            isGarage = true;
            bikeIndex++;
            if (bikeIndex > Bikes.Length - 1)
            {
                bikeIndex = 0;
            }
            Bikes[bikeIndex].SetActive(true);
            StoreUpgradePanel.transform.GetChild(0).GetChild(bikeIndex).gameObject.SetActive(true);
            // Unowned bike: child 3's button is disabled and child 4 shows the price, bikeIndex ×
            // 5000, so bike 2 reads 10000.
            if (PlayerPrefs.GetInt("bike" + bikeIndex) != 1)
            {
                StoreUpgradePanel.transform.GetChild(3).GetComponent<Button>().interactable = false;
                StoreUpgradePanel.transform.GetChild(4).GetComponent<Button>().gameObject.SetActive(true);
                StoreUpgradePanel.transform.GetChild(4).GetChild(0).GetComponent<Text>().text = (bikeIndex * 5000) + string.Empty;
            }
            else
            {
                StoreUpgradePanel.transform.GetChild(3).GetComponent<Button>().interactable = true;
                StoreUpgradePanel.transform.GetChild(4).GetComponent<Button>().gameObject.SetActive(false);
            }


        }
        else if (ButtonName == "prevB")
        {
            foreach (GameObject bike in Bikes)
            {
                bike.SetActive(false);
            }


            foreach (Transform child in StoreUpgradePanel.transform.GetChild(0))
            {
                child.gameObject.SetActive(false);
            }
            isGarage = true;
            // Stepping back from bike 0 wraps to the last bike.
            bikeIndex--;
            if (bikeIndex < 0)
            {
                bikeIndex = Bikes.Length - 1;
            }
            Bikes[bikeIndex].SetActive(true);
            StoreUpgradePanel.transform.GetChild(0).GetChild(bikeIndex).gameObject.SetActive(true);
            if (PlayerPrefs.GetInt("bike" + bikeIndex) != 1)
            {
                StoreUpgradePanel.transform.GetChild(3).GetComponent<Button>().interactable = false;
                StoreUpgradePanel.transform.GetChild(4).GetComponent<Button>().gameObject.SetActive(true);
                StoreUpgradePanel.transform.GetChild(4).GetChild(0).GetComponent<Text>().text = (bikeIndex * 5000) + string.Empty;
            }
            else
            {
                StoreUpgradePanel.transform.GetChild(3).GetComponent<Button>().interactable = true;
                StoreUpgradePanel.transform.GetChild(4).GetComponent<Button>().gameObject.SetActive(false);
            }
        }
        else if (ButtonName == "select")
        {
            StoreUpgradePanel.SetActive(false);
            NewGamePanel.SetActive(true);
            // Only this branch saves the garage choice as "bikes"; next and previous change
            // bikeIndex but not the saved bike.
            PlayerPrefs.SetInt("bikes", bikeIndex);
            CurrentBike = bikeIndex;
            // Base lives by bike: 2 for bike 0, 4 for bike 1 and 8 for any other, plus the saved
            // lives, so bike 2 with 3 saved lives starts with 11.
            Currentlives = bikeIndex == 0 ? 2 : bikeIndex == 1 ? 4 : 8;
            Currentlives += ReusableLives;


        }
        else if (ButtonName == "sound")
        {
            BackPressOPerations();
        }
        else if (ButtonName == "purchase")
        {

            isGarage = true;
            print(bikeIndex + ":" + (bikeIndex * 5000));
            // The price is bikeIndex × 5000 coins; with 12000 coins, buying bike 2 leaves 2000 and
            // enables child 3 at once.
            if (PlayerPrefs.GetInt("coins") >= bikeIndex * 5000)
            {
                StoreUpgradePanel.transform.GetChild(4).gameObject.SetActive(false);
                StoreUpgradePanel.transform.GetChild(3).GetComponent<Button>().interactable = true;
                PlayerPrefs.SetInt("bike" + bikeIndex, 1);
                PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - bikeIndex * 5000);
                coinsText.text = PlayerPrefs.GetInt("coins").ToString();
            }
            else
            {

                // With too few coins, child 5 shows for one second. Invoke finds HideCoins by
                // name, so renaming that method breaks this.
                StoreUpgradePanel.transform.GetChild(5).gameObject.SetActive(true);
                Invoke("HideCoins", 1);
            }
        }
        else if (ButtonName == "quit")
        {
            NewGamePanel.SetActive(false);
            QuitPanel.SetActive(true);
        }
        else if (ButtonName == "quitYes")
        {
            Application.Quit();
        }
        else if (ButtonName == "close")
        {
            // Hides the same main-panel child that rewardFail shows.
            NewGamePanel.transform.GetChild(10).gameObject.SetActive(false);
        }
        else if (ButtonName == "reward")
        {
            AdsManager.Instance.ShowRewardedUnityApplovin();
        }
        else if (ButtonName == "rateUs")
        {
        }
        else if (ButtonName == "GameLink1")
        {
        }
        else if (ButtonName == "GameLink2")
        {
        }

    }

    public void rewardCoins()
    {


        // Adds 100 coins and refreshes the label from the stored total.
        PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 100);
        coinsText.text = PlayerPrefs.GetInt("coins").ToString();

    }
    public void rewardFail()
    {
        NewGamePanel.transform.GetChild(10).gameObject.SetActive(true);
    }

    public void SetLives()
    {
        // Reads "lives" into both the label and ReusableLives, so the two agree after the saved
        // value changes.
        LivesText.text = PlayerPrefs.GetInt("lives") + " Lives";
        ReusableLives = PlayerPrefs.GetInt("lives", 0);
    }

    void HideCoins()
    {
        StoreUpgradePanel.transform.GetChild(5).gameObject.SetActive(false);
    }

    /// <summary>
    /// levelNum is stored for the gameplay scene, which must be the next scene in the build order.
    /// Lives use bikeIndex: the saved bike, or the one the garage buttons last showed.
    /// </summary>
    public void LevelSelection(int levelNum)
    {
        CurrentLevel = levelNum;
        Application.LoadLevelAsync(Application.loadedLevel + 1);
        LoadingPanel.SetActive(true);
        // Same 2/4/8 base as the "select" branch, plus ReusableLives.
        Currentlives = bikeIndex == 0 ? 2 : bikeIndex == 1 ? 4 : 8;
        Currentlives += ReusableLives;
        AdsManager.Instance.ShowAdmobApplovinUnity();
    }




    void BackPressOPerations()
    {
        // Panels are checked in this order, and only the first active one is closed; from the main
        // panel, back opens the quit panel and requests an ad instead of leaving.
        if (NewGamePanel.activeSelf)
        {


            NewGamePanel.SetActive(false);
            QuitPanel.SetActive(true);
            AdsManager.Instance.ShowAdmobApplovinUnity();
        }
        else if (garagePanel.activeSelf)
        {

            garagePanel.SetActive(false);
            NewGamePanel.SetActive(true);
        }
        else if (LevelSelctionPanel.activeSelf)
        {
            LevelSelctionPanel.SetActive(false);
            NewGamePanel.SetActive(true);
            backText.text = "MAIN MENU";
        }

        else if (StoreUpgradePanel.activeSelf)
        {
            // The store returns to level selection, not to the main panel.
            StoreUpgradePanel.SetActive(false);
            LevelSelctionPanel.SetActive(true);
            backText.text = "LEVELS";
        }

        else if (QuitPanel.activeSelf)
        {
            QuitPanel.SetActive(false);
            NewGamePanel.SetActive(true);
        }
        else if (settingPanel.activeSelf)
        {

            settingPanel.SetActive(false);
            NewGamePanel.SetActive(true);
        }
    }

    /// <summary>
    /// Shows a random hint every three seconds. temp must not be empty. The first pick leaves out
    /// the last entry; the second pick, three seconds later, includes it.
    /// </summary>
    IEnumerator hints()
    {
        while (true)
        {
            int i = Random.Range(0, temp.Length - 1);
            hintsText.text = temp[i];
            yield return new WaitForSeconds(3);
            i = Random.Range(0, temp.Length);
            hintsText.text = temp[i];
            yield return new WaitForSeconds(3);

        }
    }

}
