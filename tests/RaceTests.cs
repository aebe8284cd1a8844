/*
 * Each test restarts the race scene through Play with car 2 selected, drives it by holding arrow
 * keys and waiting frames, and then checks the printed screen, live object positions or static
 * fields of the game scripts. Clicks use fixed screen coordinates, so they depend on the layout
 * the screen text reports. Because the engine state is one shared static world, a new Race call
 * throws away everything the previous one set up. A few tests skip play and call the static
 * helpers for time text, checkpoint sorting and lap counting directly.
 */
using UnityEngine;
using Xunit;

// The car race (gamePlayScene): the player's car on the arrow keys, five AI cars on the
// waypoints, checkpoints and laps, pause and the results board.
public class RaceTests
{
    /// <summary>
    /// Saves SelectedPlayerCar as 2 and progressBarWidth_FX as 150 as ints before the scene loads.
    /// It returns what the commands printed, followed by the screen.
    /// </summary>
    static string Race(params string[] commands)
    {
        Play.Start("gamePlayScene", "SelectedPlayerCar", 2, "progressBarWidth_FX", 150);
        return Play.Do(commands);
    }

    /// <summary>
    /// Reads the live transform and not the screen text, so it sees the car's exact current
    /// position.
    /// </summary>
    static Vector3 Car { get { return Play.At("PlayerCar 2"); } }

    [Fact]
    public void HudShowsPositionAndLaps()
    {
        string start = Race();
        // All six tie at the start.
        Assert.Contains("Label at 10,102 100x50: \"1/6\"", start);
        Assert.Contains("Label at 930,180 100x50: \"0/2\"", start);
        // After 650 frames of holding both keys, the player's car leads and has finished one lap.
        string ahead = Play.Do("hold UpArrow", "hold RightArrow", "wait 650");
        Assert.Contains("\"1/6\"", ahead);
        Assert.Contains("\"1/2\"", ahead);
        // A new race with no input for 200 frames leaves the player last, since all five AI cars
        // have pulled ahead.
        Assert.Contains("\"6/6\"", Race("wait 200"));
    }

    [Fact]
    public void WrongWayWhenFacingBack()
    {
        // The warning first shows somewhere between frame 118 and frame 121 of the held turn.
        Assert.DoesNotContain("Wrong Way", Race("hold LeftArrow", "wait 118"));
        Assert.Contains("Wrong Way", Play.Do("wait 3"));
    }

    [Fact]
    public void ArrowKeysDriveUntilPaused()
    {
        Race("hold UpArrow", "wait 60");
        // A precision of 0 rounds both values to whole units, so z only needs to round to -20.
        Assert.Equal(-20f, Car.z, 0);
        Assert.Equal(25.5f, Car.x, 1);
        // The button at 950,287 pauses the game. While paused, timeScale is 0 and controls are
        // off, so z stays exactly the same.
        Play.Do("click 950 287");
        float z = Car.z;
        Play.Do("wait 30");
        Assert.True(PlayerCar_Script.disableControls);
        Assert.Equal(z, Car.z);
    }

    [Fact]
    public void AiCarsFollowTheWaypointsAndCountCheckpoints()
    {
        Race("wait 5");
        Vector3 start = Play.At("Enemy_AICar04");
        Play.Do("wait 10");
        float nearPlayer = Vector3.Distance(start, Play.At("Enemy_AICar04"));
        Play.Do("wait 60");
        start = Play.At("Enemy_AICar04");
        Play.Do("wait 10");
        // Over the same 10 frames, car 4 covers about twice the distance later in the race as it
        // did near the start. A precision of 0 accepts ratios from 1.5 to 2.5.
        Assert.Equal(2f, Vector3.Distance(start, Play.At("Enemy_AICar04")) / nearPlayer, 0);
        Play.Do("wait 300");
        Assert.True(carsController_Script.enemy4_checkPoint > 3);
        Assert.InRange(Play.At("Enemy_AICar04").magnitude, 22f, 28f);
    }

    [Fact]
    public void PauseMutesAndResumeRestartAndMainMenuWork()
    {
        string paused = Race("click 950 287", "wait 1");
        Assert.Contains("[resumeButtonSyle]", paused);
        // Pausing hides the lap label along with the rest of the HUD.
        Assert.DoesNotContain("Label at 930,180", paused);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(0f, GameObject.Find("effects").GetComponent<AudioSource>().volume);
        Play.Do("click 675 320", "wait 1");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0.5f, GameObject.Find("effects").GetComponent<AudioSource>().volume);
        Assert.False(PlayerCar_Script.disableControls);
        // Restarting from the pause menu must set timeScale back to 1, or the reloaded race would
        // stay frozen.
        Assert.Contains("== loadingScene ==", Play.Do("click 950 287", "click 675 460"));
        Assert.Equal(1f, Time.timeScale);
        Race("click 950 287");
        Assert.Contains("== mainMenuScene ==", Play.Do("click 675 600"));
        Assert.True(MainMenuController_Script.isFromGamePlay);
    }

    [Fact]
    public void ResultsBoardListsAllSixByTime()
    {
        // The board is not up after 900 frames but appears within the next 500.
        Assert.DoesNotContain("resultboardTexture", Race("hold UpArrow", "hold RightArrow", "wait 900"));
        string board = Play.Do("wait 500");
        Assert.Contains("resultboardTexture", board);
        Assert.Contains("Label at 300,165 400x400: \"Player\"", board);
        foreach (string racer in new[] { "Enemy 1", "Enemy 2", "Enemy 3", "Enemy 4", "Enemy 5" })
            Assert.Contains("\"" + racer + "\"", board);
        Assert.True(PlayerCar_Script.disableControls);
        Assert.Equal(2, PlayerPrefs.GetInt("Level_Unlocked_2"));
        // The finish times must be sorted from fastest to slowest.
        for (int i = 1; i < 6; i++)
            Assert.True((float)Timer_Script.timePositionArray[i - 1] <= (float)Timer_Script.timePositionArray[i]);
        Assert.Contains("== gamePlayScene2 ==", Play.Do("click 800 445"));
        // Main menu and restart, each from the board of another race.
        Assert.Contains("== mainMenuScene ==", Race("hold UpArrow", "hold RightArrow", "wait 1400", "click 800 545"));
        Assert.Contains("== loadingScene ==", Race("hold UpArrow", "hold RightArrow", "wait 1400", "click 800 645"));
    }

    [Fact]
    public void TimeFormatAndCheckpointOrder()
    {
        // 75.5 seconds becomes 01 minutes, 15 seconds and 50 hundredths.
        Assert.Equal("01:15:50", Timer_Script.setTimeFormatforDisplay(75.5f));
        GameObject ten = new GameObject("CheckPoint10"), two = new GameObject("CheckPoint2");
        // CheckPoint10 must sort before CheckPoint2, the order a text comparison of the names
        // gives.
        Assert.Equal(new[] { ten, two }, SortingGO_Script.SortArray(new[] { two, ten }));
    }

    [Fact]
    public void LapRuleCountsCheckpointsInOrder()
    {
        Race();
        GameObject[] checkPoints = SortingGO_Script.SortArray(GameObject.FindGameObjectsWithTag("checkPoints"));
        int count = 1, laps = 0;
        // count holds the index of the next checkpoint expected. Checkpoint 2 is out of order, so
        // it changes nothing.
        SortingGO_Script.countCheckPoint(checkPoints[2], ref count, ref laps);
        Assert.Equal(1, count);
        SortingGO_Script.countCheckPoint(checkPoints[1], ref count, ref laps);
        Assert.Equal(2, count);
        // With count at 8, checkpoint 0 wraps count back to 1 and adds one lap. Passing checkpoint
        // 0 again adds no second lap.
        count = 8;
        SortingGO_Script.countCheckPoint(checkPoints[0], ref count, ref laps);
        Assert.Equal(1, count);
        Assert.Equal(1, laps);
        SortingGO_Script.countCheckPoint(checkPoints[0], ref count, ref laps);
        Assert.Equal(1, laps);
    }

    [Fact]
    public void CamerasFollowThePlayersCar()
    {
        string screen = Race("hold UpArrow", "wait 120");
        Vector3 car = Play.Read(screen, "PlayerCar 2"), camera = Play.Read(screen, "Camera");
        // While driving straight, the camera sits 5 units above the car and 10 units along z from
        // it.
        Assert.Equal(new Vector3(car.x, car.y + 5f, car.z + 10f), camera);
        Vector3 map = Play.Read(screen, "MiniMapCamera");
        Assert.True(map.x == car.x && map.y == car.y);
        // Turning, the camera follows the car's heading a little behind it.
        screen = Play.Do("hold RightArrow", "wait 20");
        float carYaw = Play.Read(screen, "PlayerCar 2", "turned").y, cameraYaw = Play.Read(screen, "Camera", "turned").y;
        // While turning, the camera's yaw lags behind the car's yaw.
        Assert.True(180f < cameraYaw && cameraYaw < carYaw);
        // The straight-line offset is √(5² + 10²) ≈ 11.18, so the turn may move the camera only a
        // little off it.
        Assert.InRange(Vector3.Distance(Play.Read(screen, "PlayerCar 2"), Play.Read(screen, "Camera")), 11f, 11.3f);
    }

    [Fact]
    public void WheelsSitOnTheGroundSpinAndSkid()
    {
        Assert.Equal(0.4f, Play.Read(Race(), "wheel 1").y);
        string before = Play.Do("hold UpArrow", "wait 3"), after = Play.Do("wait 1");
        foreach (string wheel in new[] { "wheel 0", "wheel 1", "wheel 2", "wheel 3" })
            Assert.NotEqual(Play.Read(before, wheel, "turned"), Play.Read(after, wheel, "turned"));
        Assert.Null(Play.Line(after, "skid mark"));
        // Slid sideways between two frames, each wheel drops a skid mark.
        Transform car = GameObject.Find("PlayerCar 2").transform;
        // Moving the car 0.1 units along its right axis between two frames creates sideways slip
        // at every wheel.
        car.position += car.right * 0.1f;
        string skid = Play.Do("wait 1");
        Assert.Equal(4, System.Linq.Enumerable.Count(skid.Split('\n'), line => line.StartsWith("skid mark at")));
    }
}
