using UnityEngine;
using Xunit;

// A bike level (GamePlay): the countdown, the touch buttons and what the bike meets on the track.
public class LevelTests
{
    static Motorcycle_Controller Bike { get { return Play.Get<Motorcycle_Controller>("Bike 0"); } }

    [Fact]
    public void LevelStartShowsLevelBikeAndLives()
    {
        Play.Start("MainMenu", "bike1", 1);
        string screen = Play.Do("call MainMenu MainMenuButtons garage", "call MainMenu MainMenuButtons nextB",
            "call MainMenu MainMenuButtons select", "call MainMenu LevelSelection 2");
        Assert.True(GameObject.Find("floor 0") != null && GameObject.Find("floor 1") == null);
        Assert.True(GameObject.Find("LevelsToEnable").transform.GetChild(1).gameObject.activeSelf);
        Assert.Equal(-47f, Play.At("Bike 1").x);
        Assert.Contains("lives: \"4\"", screen);
        Assert.Contains("livesX: \"x 4\"", screen);
        Assert.True(Play.Get<GamePlayDesign>("scripts").ContAndrewardVideoButton[0].activeSelf);
    }

    [Fact]
    public void LivesLabelsAndButtonsFollowTheLivesLeft()
    {
        Play.Start("MainMenu");
        Play.Do("call MainMenu LevelSelection 1", "call scripts GameButtonDesign continue", "call scripts GameButtonDesign continue");
        GameObject[] buttons = Play.Get<GamePlayDesign>("scripts").ContAndrewardVideoButton;
        Assert.True(buttons[1].activeSelf && !buttons[0].activeSelf && !buttons[2].activeSelf);
        string screen = Play.Do("call scripts GameButtonDesign continue");
        Assert.Contains("lives: \"0\"", screen);
        Assert.Contains("livesX: \"x 1\"", screen);
        buttons = Play.Get<GamePlayDesign>("scripts").ContAndrewardVideoButton;
        Assert.True(buttons[2].activeSelf && !buttons[0].activeSelf && !buttons[1].activeSelf);
    }

    [Fact]
    public void CountdownThenRaceTimer()
    {
        Play.Start("MainMenu");
        Assert.Contains("countdown: \"3\"", Play.Do("call MainMenu LevelSelection 1"));
        Assert.Contains("countdown: \"GO!\"", Play.Do("wait 150"));
        string go = Play.Do("wait 30");
        Assert.Contains("HUD", go);
        Assert.DoesNotContain("countdown", go);
        Assert.Equal("SignalLightGreen", GameObject.Find("FSignal").GetComponent<Renderer>().material.name);
        Assert.Contains("time: \"00:01\"", Play.Do("wait 90"));
    }

    [Fact]
    public void TouchButtonsDriveTheBike()
    {
        Play.Level(1);
        Play.Do("call scripts AccButton true", "wait 20");
        Assert.True(Bike.accelerate && Bike.body.velocity.x > 0f);
        Play.Do("call scripts AccButton false", "call scripts BrakeingButton true", "wait 30");
        Assert.True(Bike.body.velocity.x < 0f);
        Play.Do("call scripts BrakeingButton false", "call scripts LeftButton true", "wait 30");
        Assert.InRange(Bike.transform.eulerAngles.z, 40f, 50f);
        float speed = Bike.body.velocity.x;
        Play.Do("call scripts LeftButton false", "call scripts JumpButton", "call scripts NosButton");
        Assert.True(Bike.body.velocity.y > 4f && Bike.body.velocity.x > speed + 9f && !Bike.isJump && !Bike.isNos);
    }

    [Fact]
    public void ContinueRespawnsAtTheCheckpointWithTheStars()
    {
        Play.Level(1);
        Play.Do("call scripts AccButton true", "wait 100");
        Assert.True(GamePlayDesign.isCheckPointCollected);
        string screen = Play.Do("call scripts GameButtonDesign continue");
        Assert.Equal(-30f, Play.At("Bike 0").x);
        Assert.Equal(3, BodyTrigger.Star);
        Assert.Null(GameObject.FindGameObjectWithTag("star2"));
        Assert.DoesNotContain("star2 marker", screen);
        Assert.Contains("lives: \"1\"", screen);
    }

    [Fact]
    public void ContinueWithoutTheCheckpointStartsOverWithNoStars()
    {
        Play.Level(1);
        Play.Do("call scripts AccButton true", "wait 50", "call scripts GameButtonDesign continue");
        Assert.Equal(-47f, Play.At("Bike 0").x);
        Assert.Equal(0, BodyTrigger.Star);
        Assert.NotNull(GameObject.FindGameObjectWithTag("star1"));
    }

    [Fact]
    public void FinishSavesStarsUnlocksTheNextLevelAndShowsThePanel()
    {
        Play.Level(3, "star2", 1);
        string finished = Play.Do("call scripts AccButton true", "wait 170");
        Assert.True(BodyTrigger.finish);
        Assert.DoesNotContain("HUD", finished);
        Assert.Equal(3, PlayerPrefs.GetInt("star2"));
        Assert.Equal(3, PlayerPrefs.GetInt("levels"));
        string time = Play.Get<GamePlayDesign>("scripts").GameTimerText.text;
        Assert.Contains("LevelCompletePanel", Play.Do("wait 120"));
        Assert.Equal(time, Play.Get<GamePlayDesign>("scripts").GameTimerText.text);
    }

    [Fact]
    public void TheLastLevelUnlocksNoMore()
    {
        Play.Level(45, "levels", 44);
        Play.Do("call scripts AccButton true", "wait 170");
        Assert.True(BodyTrigger.finish);
        Assert.Equal(44, PlayerPrefs.GetInt("levels"));
    }

    [Fact]
    public void LandmineCrashesAndFailsTheLevel()
    {
        Play.Level(1);
        string screen = Play.Do("call scripts BrakeingButton true", "wait 80");
        Assert.True(Motorcycle_Controller.crash);
        Assert.True(GameObject.Find("AudioSources").transform.GetChild(1).GetComponent<AudioSource>().isPlaying);
        Assert.NotNull(GameObject.Find("explosion"));
        Assert.DoesNotContain("HUD", screen);
        float x = Play.At("Bike 0").x;
        Assert.Contains("LevelFailPanel", Play.Do("wait 120"));
        Assert.NotEqual(x, Play.At("Bike 0").x);
    }
}
