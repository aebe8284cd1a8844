/*
 * The car game draws its screens through OnGUI, so these tests mostly press its buttons by screen
 * coordinates with click commands. They check which scene opens, which textures are drawn and
 * which values are saved in PlayerPrefs.
 */
using UnityEngine;
using Xunit;

// The car game (002_part): its OnGUI screens, clicked as the start clicks them.
public class CarTests
{
    [Fact]
    public void MainMenuSetsVolumesPlaysMusicAndOpensScreens()
    {
        // With no saved widths both bars are saved at 300, which gives full volume. A saved sound
        // width of 150 gives 0.5, so the music volume is the width over 300.
        Assert.Contains("sound bgSound volume 1", Play.Start("mainMenuScene"));
        Assert.Equal(300, PlayerPrefs.GetInt("progressBarWidth_FX"));
        Assert.Equal(300, PlayerPrefs.GetInt("progressBarWidth_Sound"));
        Assert.True(Play.Get<MainMenuController_Script>("MainMenuController").bgSoundsource.loop);
        Assert.Contains("open URL", Play.Do("call MainMenuController Ratebtn"));
        Assert.Contains("open URL", Play.Do("call MainMenuController Morebtn"));
        Assert.Contains("== settingsSoundMenu ==", Play.Do("call MainMenuController Setting", "wait 1"));
        Assert.Contains("sound bgSound volume 0.5", Play.Start("mainMenuScene", "progressBarWidth_Sound", 150, "SelectedPlayerCar", 4));
        Assert.Contains("== carGarageScene ==", Play.Do("call MainMenuController Playbtn", "wait 1"));
        // The play button saves car 1 as selected, although 4 was saved.
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedPlayerCar"));
    }

    [Fact]
    public void SettingsBarsStepBy30WithinTheirBounds()
    {
        Play.Start("settingsSoundMenu", "progressBarWidth_Sound", 300, "progressBarWidth_FX", 0);
        // On the sound bar, minus lowers 300 to 270 and draws the bar 270 wide, and two presses of
        // plus give 300 and then stay at 300. The FX bar stays at 0 on minus and rises to 30 on
        // plus, drawn 30 wide.
        Assert.Contains("Texture at 550,220 270x27", Play.Do("click 514 232"));
        Assert.Equal(270, PlayerPrefs.GetInt("progressBarWidth_Sound"));
        Play.Do("click 886 232", "click 886 232");
        Assert.Equal(300, PlayerPrefs.GetInt("progressBarWidth_Sound"));
        Play.Do("click 514 347");
        Assert.Equal(0, PlayerPrefs.GetInt("progressBarWidth_FX"));
        Assert.Contains("Texture at 550,335 30x27", Play.Do("click 886 347"));
        Assert.Equal(30, PlayerPrefs.GetInt("progressBarWidth_FX"));
        Assert.Contains("== mainMenuScene ==", Play.Do("click 280 671"));
    }

    [Fact]
    public void GarageDrivesTheCarsBetweenTheTargets()
    {
        Assert.Contains("sound bgSound volume 1", Play.Start("carGarageScene", "SelectedPlayerCar", 1, "progressBarWidth_Sound", 300));
        // After 120 frames the car has driven to z near -62.3, and car 1 shows no previous button.
        // Next swaps Car 1 for Car 2 and saves 2, and previous goes back the same way.
        Assert.DoesNotContain("previousButtonStyle", Play.Do("wait 120"));
        Assert.Equal(-62.3f, Play.At("Car 1").z, 1);
        Play.Do("click 957 374", "wait 120");
        Assert.Null(GameObject.Find("Car 1"));
        Assert.Equal(-62.3f, Play.At("Car 2").z, 1);
        Assert.Equal(2, PlayerPrefs.GetInt("SelectedPlayerCar"));
        Play.Do("click 67 374", "wait 120");
        Assert.Null(GameObject.Find("Car 2"));
        Assert.Equal(-62.3f, Play.At("Car 1").z, 1);
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedPlayerCar"));
        Assert.Contains("== LevelSelection ==", Play.Do("click 848 720"));
        Play.Start("carGarageScene", "SelectedPlayerCar", 1);
        Assert.Contains("== mainMenuScene ==", Play.Do("click 96 720"));
        // Back to the garage from level selection, on the last car.
        Play.Start("carGarageScene", "SelectedPlayerCar", 5);
        Play.Do("wait 120", "click 957 374", "wait 120", "click 848 720", "click 100 660", "wait 120");
        Assert.NotNull(GameObject.Find("Car 6"));
        Assert.DoesNotContain("Exception", Play.errors.ToString());
    }

    [Fact]
    public void GarageHidesNextOnTheLastCarAndIgnoresClicksWhileDriving()
    {
        // On car 6 no next button is drawn. A next click right after the start, before the car has
        // stopped, changes nothing.
        Assert.DoesNotContain("nextButtonStyle", Play.Start("carGarageScene", "SelectedPlayerCar", 6));
        Assert.NotNull(GameObject.Find("Car 6"));
        Play.Start("carGarageScene", "SelectedPlayerCar", 1);
        Play.Do("click 957 374", "wait 120");
        Assert.Null(GameObject.Find("Car 2"));
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedPlayerCar"));
    }

    [Fact]
    public void LevelSelectionOpensLevelOneAndLevelTwoOnceUnlocked()
    {
        string locked = Play.Start("LevelSelection");
        Assert.Contains("[button3]", locked);
        Assert.Contains("== LevelSelection ==", Play.Do("click 512 395"));
        // Level 2 shows the locked texture button3, so its click leaves the screen as it was,
        // while level 1 opens loading and saves 1 as the chosen level. With Level_Unlocked_2 at 2,
        // the second button opens level 2.
        Assert.Contains("== loadingScene ==", Play.Do("click 256 395"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level_Unlock"));
        Play.Start("LevelSelection", "Level_Unlocked_2", 2);
        Assert.Contains("== loadingScene ==", Play.Do("click 512 395"));
        Assert.Equal(2, PlayerPrefs.GetInt("Level_Unlock"));
        Play.Start("LevelSelection");
        Assert.Contains("== carGarageScene ==", Play.Do("click 100 660"));
    }

    [Fact]
    public void LoadingOpensTheChosenLevel()
    {
        Play.Start("loadingScene", "Level_Unlock", 1, "SelectedPlayerCar", 1);
        // Level 1 is still loading after 145 frames and opens within 10 more; level 2 opens
        // gamePlayScene2 within 125.
        Assert.Contains("== loadingScene ==", Play.Do("wait 145"));
        Assert.Contains("== gamePlayScene ==", Play.Do("wait 10"));
        Play.Start("loadingScene", "Level_Unlock", 2, "SelectedPlayerCar", 1);
        Assert.Contains("== gamePlayScene2 ==", Play.Do("wait 125"));
    }

    [Fact]
    public void MoreGamesBack()
    {
        Assert.Contains("== mainMenuScene ==", Play.Start("moreGamesScene") + Play.Do("click 150 698"));
    }
}
