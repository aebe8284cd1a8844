/*
 * Most tests open a bike level through Play.Level, with optional saved pairs. They hold or tap the
 * touch buttons by calling methods on the scripts object and advance frames with wait. Positions
 * are read back out of the screen text with Play.Line and Play.Read, and effects are checked
 * through static flags of BodyTrigger, GamePlayDesign and Motorcycle_Controller, the bike's
 * Rigidbody and PlayerPrefs. Many checks rest on frame counts, that is, on where the bike has got
 * to on level 1's track after that many frames.
 */
using UnityEngine;
using Xunit;

// A bike level (GamePlay): the countdown, the touch buttons and what the bike meets on the track.
public class LevelTests
{
    /// <summary>
    /// Looked up on each use, so after a restart it gives the controller of the bike now in the
    /// scene.
    /// </summary>
    static Motorcycle_Controller Bike { get { return Play.Get<Motorcycle_Controller>("Bike 0"); } }

    [Fact]
    public void LevelStartShowsLevelBikeAndLives()
    {
        Play.Start("MainMenu", "bike1", 1);
        // Bike 1 is owned through the saved bike1 key, selected in the garage and taken into level
        // 2. The screen shows floor 0 only, the bike at the start x of -47 and 4 lives on both
        // labels.
        string screen = Play.Do("call MainMenu MainMenuButtons garage", "call MainMenu MainMenuButtons nextB",
            "call MainMenu MainMenuButtons select", "call MainMenu LevelSelection 2", "wait 1");
        Assert.NotNull(Play.Line(screen, "floor 0"));
        Assert.Null(Play.Line(screen, "floor 1"));
        Assert.NotNull(Play.Line(screen, "Level 2"));
        Assert.Equal("Bike 1 at (-47.0, 0.0, 0.0)", Play.Line(screen, "Bike 1"));
        Assert.Contains("lives: \"4\"", screen);
        Assert.Contains("livesX: \"x 4\"", screen);
        Assert.True(Play.Get<GamePlayDesign>("scripts").ContAndrewardVideoButton[0].activeSelf);
    }

    [Fact]
    public void LivesLabelsAndButtonsFollowTheLivesLeft()
    {
        Play.Start("MainMenu");
        // Each continue uses a life. After two, the second ContAndrewardVideoButton is the only
        // one shown; after a third, lives reads 0, livesX reads x 1 and only the third is shown.
        Play.Do("call MainMenu LevelSelection 1", "wait 1", "call scripts GameButtonDesign continue", "call scripts GameButtonDesign continue");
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
        // One frame in, the countdown shows 3 under a red signal, and GO shows 150 frames later.
        // Thirty frames after that the HUD replaces the countdown and the signal turns green, and
        // 90 more bring the timer to 00:01.
        string three = Play.Do("call MainMenu LevelSelection 1", "wait 1");
        Assert.Contains("countdown: \"3\"", three);
        Assert.Contains("[SignalLightRed]", Play.Line(three, "FSignal"));
        Assert.Contains("countdown: \"GO!\"", Play.Do("wait 150"));
        string go = Play.Do("wait 30");
        Assert.Contains("HUD", go);
        Assert.DoesNotContain("countdown", go);
        Assert.Contains("[SignalLightGreen]", Play.Line(go, "FSignal"));
        Assert.Contains("time: \"00:01\"", Play.Do("wait 90"));
    }

    [Fact]
    public void TouchButtonsDriveTheBike()
    {
        Play.Level(1);
        // Accelerating for 20 frames drives forward, braking for 30 reverses, and holding left for
        // 30 leans the bike 40 to 50 degrees.
        Play.Do("call scripts AccButton true", "wait 20");
        Assert.True(Bike.accelerate && Bike.body.velocity.x > 0f);
        Play.Do("call scripts AccButton false", "call scripts BrakeingButton true", "wait 30");
        Assert.True(Bike.body.velocity.x < 0f);
        Play.Do("call scripts BrakeingButton false", "call scripts LeftButton true", "wait 30");
        Assert.InRange(Bike.transform.eulerAngles.z, 40f, 50f);
        float speed = Bike.body.velocity.x;
        Play.Do("call scripts LeftButton false", "call scripts JumpButton", "call scripts NosButton");
        // Jump and NOS act within the call: more than 4 upward, forward speed more than 9 above
        // before, and both flags already cleared.
        Assert.True(Bike.body.velocity.y > 4f && Bike.body.velocity.x > speed + 9f && !Bike.isJump && !Bike.isNos);
        string landed = Play.Do("call scripts RightButton true", "wait 30", "call scripts RightButton false", "wait 40");
        // After leaning right and landing, the bike is back at y and z of 0.0; 200 more frames of
        // accelerating reach the finish.
        Assert.Matches(@"^Bike 0 at \(-?[0-9.]+, 0\.0, 0\.0\)$", Play.Line(landed, "Bike 0"));
        Play.Do("call scripts AccButton true", "wait 200");
        Assert.True(BodyTrigger.finish);
    }

    [Fact]
    public void ContinueRespawnsAtTheCheckpointWithTheStars()
    {
        // 100 frames of accelerating pass the checkpoint. Continuing puts the bike back at x -30
        // with its 3 stars kept, leaves star2 and its minimap marker gone and leaves one life.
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
        // 50 frames pick up star1 but stop short of the checkpoint, so continuing starts over at
        // -47 with no stars and star1 back.
        Play.Do("call scripts AccButton true", "wait 50", "call scripts GameButtonDesign continue");
        Assert.Equal(-47f, Play.At("Bike 0").x);
        Assert.Equal(0, BodyTrigger.Star);
        Assert.NotNull(GameObject.FindGameObjectWithTag("star1"));
    }

    [Fact]
    public void FinishSavesStarsUnlocksTheNextLevelAndShowsThePanel()
    {
        // Level 3's stars are saved under star2, so finishing with 3 stars raises the saved 1 to
        // 3, and levels becomes 3. The timer text read at the finish is unchanged 120 frames
        // later, when the complete panel shows.
        Play.Level(3, "star2", 1);
        string finished = Play.Do("call scripts AccButton true", "wait 180");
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
        // On level 45 the saved 44 levels are left as they were.
        Play.Level(45, "levels", 44);
        Play.Do("call scripts AccButton true", "wait 180");
        Assert.True(BodyTrigger.finish);
        Assert.Equal(44, PlayerPrefs.GetInt("levels"));
    }

    [Fact]
    public void LandmineCrashesAndFailsTheLevel()
    {
        Play.Level(1);
        // Braking rolls the bike back onto the landmine within 80 frames, which brings the crash,
        // the mine sound, the explosion and the loss of the HUD. The fail panel and an
        // interstitial ad follow 120 frames later, by which time the bike has moved.
        string screen = Play.Do("call scripts BrakeingButton true", "wait 80");
        Assert.True(Motorcycle_Controller.crash);
        Assert.Contains("sound mine sound volume 1", screen);
        Assert.NotNull(Play.Line(screen, "explosion"));
        Assert.DoesNotContain("HUD", screen);
        string failed = Play.Do("wait 120");
        Assert.Contains("LevelFailPanel", failed);
        Assert.Contains("ad: interstitial would show", failed);
        Assert.NotEqual(Play.Line(screen, "Bike 0"), Play.Line(failed, "Bike 0"));
    }

    [Fact]
    public void LevelButtons()
    {
        Play.Level(1);
        Assert.Contains("open URL", Play.Do("call scripts GameButtonDesign rate"));
        Assert.Contains("open URL", Play.Do("call scripts GameButtonDesign link1"));
        Assert.Contains("open URL", Play.Do("call scripts GameButtonDesign link2"));
        // Restart after the checkpoint clears the stars, the checkpoint and the first star flag,
        // puts the bike back at -47 and leaves 2 lives. Next from a level goes to the menu's level
        // panel, not the new game panel.
        Play.Do("call scripts AccButton true", "wait 100", "call scripts GameButtonDesign restart");
        Assert.True(BodyTrigger.Star == 0 && !GamePlayDesign.isCheckPointCollected && !GamePlayDesign.isStar[0]);
        Assert.Equal(-47f, Play.At("Bike 0").x);
        Assert.Equal(2, MainMenu.Currentlives);
        Assert.Contains("== MainMenu ==", Play.Do("call scripts GameButtonDesign home"));
        Play.Do("call MainMenu LevelSelection 1", "wait 1");
        string next = Play.Do("call scripts GameButtonDesign next");
        Assert.Contains("== MainMenu ==", next);
        Assert.Contains("LevelSelctionPanel", next);
        Assert.DoesNotContain("NewGamePanel", next);
    }

    [Fact]
    public void PauseAndResume()
    {
        Play.Level(1);
        // While paused, the bike's line is the same after 30 frames. After resume, 10 frames of
        // accelerating carry it further along x than where it paused; home then leads to a garage
        // where Bike 1 can't be bought.
        string paused = Play.Do("call scripts AccButton true", "wait 10", "call scripts LevelPause");
        Assert.Contains("LevelPausePanel", paused);
        Assert.DoesNotContain("HUD", paused);
        Assert.Equal(Play.Line(paused, "Bike 0"), Play.Line(Play.Do("wait 30"), "Bike 0"));
        string resumed = Play.Do("call scripts LevelResume", "call scripts AccButton true", "wait 10");
        Assert.DoesNotContain("LevelPausePanel", resumed);
        Assert.Contains("AccButton", resumed);
        Assert.True(Play.Read(resumed, "Bike 0").x > Play.Read(paused, "Bike 0").x);
        Play.Do("call scripts LevelPause", "call scripts GameButtonDesign home");
        Assert.Contains("NotEnoughCoins", Play.Do("call MainMenu MainMenuButtons garage", "call MainMenu MainMenuButtons nextB", "call MainMenu MainMenuButtons purchase"));
        Assert.DoesNotContain("NotEnoughCoins", Play.Do("wait 60"));
    }

    [Fact]
    public void RewardVideoInALevel()
    {
        Play.Level(1);
        // Two continues leave the second button shown, and a watched video brings back the first.
        // With no video, child 7 of the fail panel shows until close, and InappReward sets lives
        // to 10 and saves them.
        Play.Do("call scripts GameButtonDesign continue", "call scripts GameButtonDesign continue");
        GameObject[] buttons = Play.Get<GamePlayDesign>("scripts").ContAndrewardVideoButton;
        Play.Do("call scripts GameButtonDesign watchvideo");
        Assert.True(buttons[0].activeSelf && !buttons[1].activeSelf);
        AdsManager.noVideoLoaded = true;
        Play.Do("call scripts GameButtonDesign watchvideo");
        Assert.True(Play.Get<GamePlayDesign>("scripts").LevelFailPanel.transform.GetChild(7).gameObject.activeSelf);
        Play.Do("call scripts GameButtonDesign close");
        Assert.False(Play.Get<GamePlayDesign>("scripts").LevelFailPanel.transform.GetChild(7).gameObject.activeSelf);
        Assert.Contains("lives: \"10\"", Play.Do("call scripts InappReward"));
        Assert.Equal(10, PlayerPrefs.GetInt("lives"));
    }

    [Fact]
    public void WheelPicksUpAStar()
    {
        Play.Level(1);
        // 50 frames in, a wheel picks up star1: the first star flag is set and Star is 1. Its
        // object is gone, with a sound and a CoinSmoke effect at x -42, and only star2's marker is
        // left on the minimap.
        string screen = Play.Do("call scripts AccButton true", "wait 50");
        Assert.True(GamePlayDesign.isStar[0] && !GamePlayDesign.isStar[1]);
        Assert.Equal(1, BodyTrigger.Star);
        Assert.Null(GameObject.FindGameObjectWithTag("star1"));
        Assert.Contains("sound star sound volume 1", screen);
        Assert.Contains("effect CoinSmoke", screen);
        Assert.Equal(-42f, Play.At("CoinSmoke").x);
        Assert.DoesNotContain("star1 marker", screen);
        Assert.Contains("star2 marker", screen);
    }

    [Fact]
    public void FanPipeAndPushBackZones()
    {
        Play.Level(1);
        // 110 frames in, the pipe shows its see-through material, and 20 frames later its own
        // again. Another 23 frames lift the bike in the fan, and 30 more reach the finish, so held
        // is read after 183 frames of accelerating; 60 frames on, a push-back zone sends the bike
        // backwards.
        Assert.Contains("[pipeTranMat]", Play.Line(Play.Do("call scripts AccButton true", "wait 110"), "pipe"));
        Assert.Contains("[pipeOrigMat]", Play.Line(Play.Do("wait 20"), "pipe"));
        Play.Do("wait 23");
        Assert.True(Bike.body.velocity.y > 1f);
        float held = Play.Read(Play.Do("wait 30"), "Bike 0").x;
        Assert.True(BodyTrigger.finish);
        Play.Do("wait 60");
        Assert.True(Bike.body.velocity.x < 0f);
        // Letting go in the fan: no forward push.
        Play.Level(1);
        // This run accelerates for 153 frames and coasts for 29, 182 in all, and must end behind
        // held.
        Assert.True(held > Play.Read(Play.Do("call scripts AccButton true", "wait 153", "call scripts AccButton false", "wait 29"), "Bike 0").x);
    }

    [Fact]
    public void LooseGroundFallsAwayAfterAWheelTouchesIt()
    {
        Play.Level(1);
        // 140 frames in, the loose ground still has drag 10. Twenty frames later it is freed with
        // no drag and no constraints, falls below y -2 within 30 frames and has left the screen 90
        // frames after that.
        Play.Do("call scripts AccButton true", "wait 140");
        Rigidbody block = Play.Get<Rigidbody>("Ground");
        Assert.Equal(10f, block.drag);
        Play.Do("wait 20");
        Assert.True(block.drag == 0f && block.angularDrag == 0f && block.constraints == RigidbodyConstraints.None);
        Assert.True(Play.Read(Play.Do("wait 30"), "Ground").y < -2f);
        Assert.Null(Play.Line(Play.Do("wait 90"), "Ground"));
    }

    [Fact]
    public void MinimapMarkerFollowsThePlayer()
    {
        Play.Level(1);
        string screen = Play.Do("call scripts AccButton true", "wait 30");
        // The player marker takes the bike's x, which has left the -47 start, while star2's marker
        // stays at -38.
        Assert.Equal(Play.Read(screen, "Bike 0").x, Play.Read(screen, "player marker").x);
        Assert.NotEqual(-47f, Play.Read(screen, "player marker").x);
        Assert.Equal(-38f, Play.Read(screen, "star2 marker").x);
    }

    [Fact]
    public void ExplosionFadesPushesAndGoes()
    {
        Play.Level(1);
        Play.Do("call scripts BrakeingButton true", "wait 50");
        // before is taken 50 frames into braking, after the mine has gone off; the check below
        // compares it, scaled by a drag factor of 1 - 1/60 for each of 30 frames, with the
        // velocity 30 frames later.
        Vector3 before = Bike.body.velocity;
        string fading = Play.Line(Play.Do("wait 30"), "explosion");
        Assert.DoesNotContain("light 1.00", fading);
        Assert.DoesNotContain("light 0.00", fading);
        // Drag alone would only have slowed it.
        Assert.True(Vector3.Distance(before * (float)System.Math.Pow(1 - 1 / 60.0, 30), Bike.body.velocity) > 0.3f);
        // 60 frames after the fading check the light is out, and 100 frames after that the
        // explosion is removed.
        Assert.Contains("light 0.00", Play.Line(Play.Do("wait 60"), "explosion"));
        Assert.Null(Play.Line(Play.Do("wait 100"), "explosion"));
    }

    [Fact]
    public void ExplosionForceRule()
    {
        Play.Start("GamePlay");
        Rigidbody near = new GameObject("near").AddComponent<Rigidbody>(), far = new GameObject("far").AddComponent<Rigidbody>();
        near.transform.position = new Vector3(4f, 0f, 0f);
        far.transform.position = new Vector3(11f, 0f, 0f);
        // With force 10 and radius 10 around the origin, the body 4 units away gets velocity (8,
        // 0, 0), while the one 11 away, past the radius, gets none.
        near.AddExplosionForce(10f, Vector3.zero, 10f, Vector3.zero, ForceMode.Impulse);
        far.AddExplosionForce(10f, Vector3.zero, 10f, Vector3.zero, ForceMode.Impulse);
        Assert.Equal(new Vector3(8f, 0f, 0f), near.velocity);
        Assert.Equal(Vector3.zero, far.velocity);
    }

    [Fact]
    public void ClickMovesTheCubeOneMoveAtATime()
    {
        Play.Level(1);
        // The second click comes 5 frames into the first move and is dropped, so the cube ends
        // near x 2 with z 100. A later click on its own moves it to between -20 and -17.9.
        Vector3 cube = Play.Read(Play.Do("click 512 384", "wait 5", "click 256 384", "wait 120"), "cube");
        Assert.InRange(cube.x, 1.5f, 2.01f);
        Assert.Equal(100f, cube.z);
        Assert.InRange(Play.Read(Play.Do("click 256 384", "wait 120"), "cube").x, -20f, -17.9f);
        // Twice the speed, there within a quarter of a second.
        Play.Get<PPFXClickMoveSmooth>("cube").speed = 10f;
        Assert.InRange(Play.Read(Play.Do("click 512 384", "wait 15"), "cube").x, -2.01f, -1.5f);
    }

    [Fact]
    public void FlagWobbles()
    {
        // Two windows, so that one swing's turning point can't hide the wobble.
        float a = Play.Read(Play.Level(1), "flag").x, b = Play.Read(Play.Do("wait 30"), "flag").x, c = Play.Read(Play.Do("wait 30"), "flag").x;
        Assert.False(a == b && b == c);
    }
}
