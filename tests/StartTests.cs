using UnityEngine;
using Xunit;

// The start itself: every scene loads and runs with no exception logged.
public class StartTests
{
    [Fact]
    public void EverySceneLoadsWithNoExceptionLogged()
    {
        foreach (string scene in new[] { "MainMenu", "GamePlay", "mainMenuScene", "settingsSoundMenu", "carGarageScene",
            "LevelSelection", "loadingScene", "gamePlayScene", "gamePlayScene2", "moreGamesScene" })
        {
            Play.Start(scene, "SelectedPlayerCar", 1);
            Assert.Equal(scene, Host.sceneName);
            Play.Do("wait 30");
            Assert.DoesNotContain("Exception", Play.errors.ToString());
        }
    }
}
