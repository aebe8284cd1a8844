/*
 * Each test opens a scene with Play.Start, giving saved progress as pairs of key and value, then
 * drives it with Play.Do: calling a method on a named object, pressing a key or waiting some
 * frames. The screen text that comes back lists panels, labels with their quoted text and buttons
 * with their sprite in brackets. The assertions search that text and also read PlayerPrefs, static
 * fields of the game's classes and objects found by name.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The bike game (001_part), driven from the start with typed commands.
public class BikeTests
{
    [Fact]
    public void MenuStartRestoresProgress()
    {
        // A saved music value of 1 means muted, so the listener is paused and the button shows
        // MusicOff. With star1 at 2, the star images at indices 1 and 2 under page 1's child 1
        // show earned and empty. With levels at 16, page 2's child 1 opens while child 2 stays
        // locked with its first child hidden.
        string screen = Play.Start("MainMenu", "lives", 3, "coins", 500, "bikes", 1, "music", 1, "levels", 16, "star1", 2);
        Assert.Contains("lives: \"3 Lives\"", screen);
        Assert.Contains("coins: \"500\"", screen);
        Assert.Contains("music (button) [MusicOff]", screen);
        Assert.True(AudioListener.pause);
        Assert.True(GameObject.Find("Bike 1").activeSelf);
        MainMenu menu = Play.Get<MainMenu>("MainMenu");
        Assert.Contains(menu.hintsText.text, menu.temp);
        Transform page1 = menu.LevelChildSelctionPanel[0].transform, page2 = menu.LevelChildSelctionPanel[1].transform;
        Assert.Equal("StarEarned", page1.GetChild(1).GetChild(1).GetComponent<Image>().sprite.name);
        Assert.Equal("StarEmpty", page1.GetChild(1).GetChild(2).GetComponent<Image>().sprite.name);
        Assert.True(page2.GetChild(1).GetComponent<Button>().interactable);
        Assert.False(page2.GetChild(2).GetComponent<Button>().interactable);
        Assert.False(page2.GetChild(2).GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void MenuPanelsOpenAndGoBack()
    {
        Play.Start("MainMenu");
        Assert.Contains("back: \"LEVELS\"", Play.Do("call MainMenu MainMenuButtons career"));
        // Lback steps through the level pages and wraps: from Page 1 to Page 2, then Page 3, then
        // back to Page 1.
        Assert.Contains("Page 2", Play.Do("call MainMenu MainMenuButtons Lback"));
        Assert.Contains("Page 3", Play.Do("call MainMenu MainMenuButtons Lback"));
        Assert.Contains("Page 1", Play.Do("call MainMenu MainMenuButtons Lback"));
        // Escape from the level panel goes back to the main menu, whose back label reads MAIN
        // MENU.
        Assert.Contains("back: \"MAIN MENU\"", Play.Do("key Escape"));
        Assert.Contains("garagePanel", Play.Do("call MainMenu MainMenuButtons garage"));
        Assert.Contains("NewGamePanel", Play.Do("call MainMenu MainMenuButtons back"));
        Assert.Contains("settingPanel", Play.Do("call MainMenu MainMenuButtons setting"));
        string fromSettings = Play.Do("call MainMenu MainMenuButtons back");
        Assert.Contains("NewGamePanel", fromSettings);
        Assert.DoesNotContain("settingPanel", fromSettings);
        Assert.DoesNotContain("LevelSelctionPanel", fromSettings);
        string quit = Play.Do("call MainMenu MainMenuButtons quit");
        Assert.Contains("QuitPanel", quit);
        Assert.DoesNotContain("NewGamePanel", quit);
        string fromQuit = Play.Do("key Escape");
        Assert.Contains("NewGamePanel", fromQuit);
        Assert.DoesNotContain("QuitPanel", fromQuit);
        Play.Do("call MainMenu MainMenuButtons quit");
        // adclose hides ad1 while the quit panel is open.
        Assert.DoesNotContain("ad1", Play.Do("call MainMenu MainMenuButtons adclose"));
        Play.Do("call MainMenu MainMenuButtons quitYes");
        Assert.True(Host.quit);
        // Host.quit is static, so it is cleared for the tests that follow.
        Host.quit = false;
    }

    [Fact]
    public void MusicToggleIsSaved()
    {
        Play.Start("MainMenu");
        string off = Play.Do("call MainMenu MainMenuButtons music");
        Assert.Contains("[MusicOff]", off);
        Assert.Contains("sound paused", off);
        // The saved value is 1 while the music is off and 0 once it is back on.
        Assert.Equal(1, PlayerPrefs.GetInt("music"));
        string on = Play.Do("call MainMenu MainMenuButtons music");
        Assert.Contains("[MusicOn]", on);
        Assert.DoesNotContain("sound paused", on);
        Assert.Equal(0, PlayerPrefs.GetInt("music"));
    }

    [Fact]
    public void ControlToggleSwitchesTheBikeToTilt()
    {
        Play.Start("MainMenu");
        // Holding left for 60 frames with a tilt of -0.5 leans the bike 40 to 50 degrees. The
        // second run holds right, and 265 to 275 is the same lean the other way, since eulerAngles
        // reports -95 to -85 as 265 to 275.
        Play.Do("call MainMenu MainMenuButtons control", "call MainMenu LevelSelection 1", "tilt -0.5", "call scripts LeftButton true", "wait 60");
        Assert.Equal("true", PlayerPrefs.GetString("control"));
        Assert.InRange(GameObject.Find("Bike 0").transform.eulerAngles.z, 40f, 50f);
        Play.Start("MainMenu");
        Play.Do("call MainMenu LevelSelection 1", "tilt -0.5", "call scripts RightButton true", "wait 60");
        Assert.InRange(GameObject.Find("Bike 0").transform.eulerAngles.z, 265f, 275f);
    }

    [Fact]
    public void GarageBrowsesRoundTheBikes()
    {
        Play.Start("MainMenu");
        // The garage opens on Bike 0, and nextB shows the locked Bike 1 at 5000. Two more presses
        // wrap back to Bike 0, and prevB from there gives Bike 2, so the garage cycles through
        // bikes 0 to 2.
        string bike1 = Play.Do("call MainMenu MainMenuButtons garage", "call MainMenu MainMenuButtons nextB");
        Assert.Contains("select (button, locked)", bike1);
        Assert.Contains("price: \"5000\"", bike1);
        string bike0 = Play.Do("call MainMenu MainMenuButtons nextB", "call MainMenu MainMenuButtons nextB");
        Assert.Contains("Bike 0", bike0);
        Assert.Contains("select (button)", bike0);
        Assert.DoesNotContain("purchase", bike0);
        Assert.Contains("Bike 2", Play.Do("call MainMenu MainMenuButtons prevB"));
        Assert.True(GameObject.Find("BikePaltform").transform.GetChild(2).gameObject.activeSelf);
    }

    [Fact]
    public void PurchaseTakesThePriceOrShowsTheNotice()
    {
        Play.Start("MainMenu", "coins", 6000);
        // Bike 1 costs 5000, so 6000 coins leave 1000 and bike1 is saved as owned. Bike 2 can't be
        // paid from the 1000 left, so the notice shows, nothing is saved and the notice is gone 60
        // frames later.
        string bought = Play.Do("call MainMenu MainMenuButtons garage", "call MainMenu MainMenuButtons nextB", "call MainMenu MainMenuButtons purchase");
        Assert.Contains("coins: \"1000\"", bought);
        Assert.Contains("select (button)", bought);
        Assert.Equal(1, PlayerPrefs.GetInt("bike1"));
        string tooDear = Play.Do("call MainMenu MainMenuButtons nextB", "call MainMenu MainMenuButtons purchase");
        Assert.Contains("NotEnoughCoins", tooDear);
        Assert.Equal(0, PlayerPrefs.GetInt("bike2"));
        Assert.DoesNotContain("NotEnoughCoins", Play.Do("wait 60"));
    }

    [Fact]
    public void SelectSavesTheBikeAndItsLives()
    {
        Play.Start("MainMenu", "bike2", 1, "lives", 3);
        // prevB from Bike 0 wraps to Bike 2, owned through the saved bike2 key. Select saves it,
        // goes back to the new game panel and sets Currentlives to 11 although 3 were saved.
        string selected = Play.Do("call MainMenu MainMenuButtons garage", "call MainMenu MainMenuButtons prevB", "call MainMenu MainMenuButtons select");
        Assert.Contains("NewGamePanel", selected);
        Assert.DoesNotContain("garagePanel", selected);
        Assert.Equal(2, PlayerPrefs.GetInt("bikes"));
        Assert.Equal(2, MainMenu.CurrentBike);
        Assert.Equal(11, MainMenu.Currentlives);
    }

    [Fact]
    public void RewardVideoInTheMenu()
    {
        Play.Start("MainMenu", "coins", 50);
        // The menu reward adds 100 coins, taking 50 to 150. Once noVideoLoaded is set, the coins
        // stay at 150 and a notice shows until close.
        Assert.Contains("coins: \"150\"", Play.Do("call MainMenu MainMenuButtons reward"));
        AdsManager.noVideoLoaded = true;
        string failed = Play.Do("call MainMenu MainMenuButtons reward");
        Assert.Contains("coins: \"150\"", failed);
        Assert.Contains("No video available", failed);
        Assert.DoesNotContain("No video available", Play.Do("call MainMenu MainMenuButtons close"));
    }

    [Fact]
    public void LevelChoiceLoadsTheLevel()
    {
        // The bike saved in an earlier run.
        Play.Start("MainMenu", "lives", 1, "bikes", 1);
        // Choosing level 5 first shows the loading panel while still in the menu scene. One waited
        // frame later GamePlay has opened with the saved Bike 1.
        string loading = Play.Do("call MainMenu MainMenuButtons career", "call MainMenu LevelSelection 5");
        Assert.Contains("== MainMenu ==", loading);
        Assert.Contains("LoadingPanel", loading);
        string level = Play.Do("wait 1");
        Assert.Contains("== GamePlay ==", level);
        Assert.Contains("Bike 1 at", level);
        Assert.Equal(5, MainMenu.CurrentLevel);
        Assert.Equal(5, MainMenu.Currentlives);
    }
}
