// The host's scenes, in build order: each method builds the objects, names, tags, children and
// field values that its scripts look up. Art and sounds are blank placeholders named after their
// field, and so are GUIStyles, so the screen can tell the buttons apart.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Scenes
{
    /// <summary>
    /// Program.Start calls Register on every start, so this flag keeps each scene from being added
    /// twice.
    /// </summary>
    static bool registered;

    public static void Register()
    {
        if (registered) return;
        registered = true;
        // MainMenu is added first, so it is the scene Program.Start loads as 0 when no scene is
        // named.
        Host.AddScene("MainMenu", MainMenuScene);
        Host.AddScene("GamePlay", GamePlayScene);
        // bgSoundsource is an AudioSource, a type Fill leaves alone, so it is set here on a
        // separate "Music" object.
        Host.AddScene("mainMenuScene", () => Script<MainMenuController_Script>("MainMenuController", "Playbtn", "Setting", "Ratebtn", "Morebtn").bgSoundsource = Obj("Music").AddComponent<AudioSource>());
        Host.AddScene("settingsSoundMenu", () => Script<settingSoundVolumeController_Script>("SettingsController"));
        Host.AddScene("carGarageScene", GarageScene);
        Host.AddScene("LevelSelection", () => Script<levelSelection>("LevelSelection"));
        // Script has just made the Canvas that Find returns, so the label has to be added after
        // the Script call.
        Host.AddScene("loadingScene", () => { Script<LoadingScript>("Loading"); Label(GameObject.Find("Canvas"), "loading", "Loading..."); });
        // Both race scenes use one builder, so they are built identically.
        Host.AddScene("gamePlayScene", RaceScene);
        Host.AddScene("gamePlayScene2", RaceScene);
        Host.AddScene("moreGamesScene", () => Script<MoreGamesController_Script>("MoreGamesController"));
    }

    /// <summary>
    /// With active false the object still exists and can be reached through its parent's transform,
    /// but GameObject.Find no longer returns it.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = null)
    {
        GameObject g = new GameObject(name);
        if (parent != null) g.transform.parent = parent.transform;
        if (tag != null) g.tag = tag;
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// Position and rotation are local, so a child is placed relative to its parent, and yaw turns
    /// it about y only.
    /// </summary>
    static GameObject Place(GameObject g, float x, float y, float z, float yaw = 0f)
    {
        g.transform.localPosition = new Vector3(x, y, z);
        g.transform.localRotation = Quaternion.Euler(0f, yaw, 0f);
        return g;
    }

    /// <summary>
    /// Size gives the box's extent on x, y and z, and trigger true makes it a volume the scripts'
    /// OnTriggerEnter handlers react to instead of a solid box.
    /// </summary>
    static Collider Box(GameObject g, float x, float y, float z, bool trigger = false)
    {
        Collider c = g.AddComponent<Collider>();
        c.size = new Vector3(x, y, z);
        c.isTrigger = trigger;
        return c;
    }

    static Text Label(GameObject parent, string name, string text, bool active = true)
    {
        Text t = Obj(name, parent, active).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static Button Btn(GameObject parent, string name, bool active = true)
    {
        // Every button also gets an Image, so the screen can show a sprite on it once one is set.
        Button b = Obj(name, parent, active).AddComponent<Button>();
        b.gameObject.AddComponent<Image>();
        return b;
    }

    /// <summary>
    /// Makes a blank asset with just a name, for fields that need a particular placeholder rather
    /// than one named after the field.
    /// </summary>
    static T Art<T>(string name) where T : Object, new() { return new T { name = name }; }

    // Every art, sound and style field left empty gets a placeholder named after the field.
    static T Fill<T>(T script) where T : Component
    {
        // Only public instance fields are visited, so private and static fields are never filled.
        foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // Set fields are kept, and array fields such as sprite lists are not among the handled
            // types, so builders assign those themselves after Fill.
            if (f.GetValue(script) != null) continue;
            // A GUIStyle named after its field lets the drawn-controls list show which style a
            // textless OnGUI button used.
            if (f.FieldType == typeof(GUIStyle)) f.SetValue(script, new GUIStyle { name = f.Name });
            else if (f.FieldType == typeof(Texture) || f.FieldType == typeof(AudioClip) || f.FieldType == typeof(Material) || f.FieldType == typeof(Sprite))
            {
                // Each of the four asset types needs a public parameterless constructor for
                // Activator to make it.
                Object art = (Object)Activator.CreateInstance(f.FieldType);
                art.name = f.Name;
                f.SetValue(script, art);
            }
        }
        return script;
    }

    // An OnGUI screen of the car game: its script, with an AudioSource for its button sound, and
    // uGUI buttons for the methods that they call.
    static T Script<T>(string name, params string[] buttons) where T : Component
    {
        // Each call makes a new Canvas root, so a scene built through Script has one Canvas, which
        // the screen finds by name.
        GameObject canvas = Obj("Canvas");
        foreach (string b in buttons) Btn(canvas, b);
        GameObject g = Obj(name);
        g.AddComponent<AudioSource>();
        // The script comes back filled, so callers can still set the fields Fill skips, such as
        // bgSoundsource.
        return Fill(g.AddComponent<T>());
    }

    static void MainMenuScene()
    {
        GameObject canvas = Obj("Canvas");
        MainMenu m = Fill(Obj("MainMenu").AddComponent<MainMenu>());
        m.backText = Label(canvas, "back", "MAIN MENU");
        m.coinsText = Label(canvas, "coins", "0");
        m.LivesText = Label(canvas, "lives", "");
        // Level stars below all start as element 0, so element 0 of LevelStarSprite is the
        // unearned look.
        m.MusicOnOffSprite = new[] { Art<Sprite>("MusicOn"), Art<Sprite>("MusicOff") };
        m.LevelStarSprite = new[] { Art<Sprite>("StarEmpty"), Art<Sprite>("StarEarned") };
        m.temp = new[] { "Lean back to land on the rear wheel.", "Nitro gives a burst of speed.", "Checkpoints keep your stars." };

        m.NewGamePanel = Obj("NewGamePanel", canvas);
        foreach (string b in new[] { "career", "garage", "setting", "quit", "reward", "rateUs", "GameLink1", "GameLink2" })
            Btn(m.NewGamePanel, b);
        m.musicButton = Btn(m.NewGamePanel, "music");
        m.hintsText = Label(m.NewGamePanel, "hint", "");
        GameObject rewardFailed = Obj("RewardFailed", m.NewGamePanel, false);
        Label(rewardFailed, "notice", "No video available");
        Btn(rewardFailed, "close");

        m.LevelSelctionPanel = Obj("LevelSelctionPanel", canvas, false);
        m.LevelChildSelctionPanel = new GameObject[3];
        for (int page = 0; page < 3; page++)
        {
            // Only the first page starts active, and the other two are built hidden.
            m.LevelChildSelctionPanel[page] = Obj("Page " + (page + 1), m.LevelSelctionPanel, page == 0);
            for (int i = 0; i < 15; i++)
            {
                // Levels are numbered across pages as page * 15 + i + 1, so page index 1 and i 4
                // give "Level 20".
                Button level = Btn(m.LevelChildSelctionPanel[page], "Level " + (page * 15 + i + 1));
                // All 45 level buttons start locked, which the screen shows as "(button, locked)".
                level.interactable = false;
                for (int s = 0; s < 3; s++) Obj("star", level.gameObject).AddComponent<Image>().sprite = m.LevelStarSprite[0];
            }
        }
        Btn(m.LevelSelctionPanel, "Lback");

        // The store is the garage panel itself: select closes the garage by hiding it.
        m.garagePanel = m.StoreUpgradePanel = Obj("garagePanel", canvas, false);
        GameObject models = Obj("Models", m.StoreUpgradePanel);
        m.Bikes = new GameObject[3];
        // The panel's Models images are inactive while the platform bikes of the same names are
        // active, so Find("Bike 0") returns the platform bike.
        GameObject platform = Obj("BikePaltform");
        for (int i = 0; i < 3; i++)
        {
            Obj("Bike " + i, models, false).AddComponent<Image>();
            m.Bikes[i] = Obj("Bike " + i, platform);
        }
        Btn(m.StoreUpgradePanel, "nextB");
        Btn(m.StoreUpgradePanel, "prevB");
        Btn(m.StoreUpgradePanel, "select");
        // The price label lives inside the purchase button, which starts hidden.
        Label(Btn(m.StoreUpgradePanel, "purchase", false).gameObject, "price", "");
        Label(m.StoreUpgradePanel, "NotEnoughCoins", "Not enough coins", false);

        m.QuitPanel = Obj("QuitPanel", canvas, false);
        Btn(m.QuitPanel, "quitYes");
        Btn(m.QuitPanel, "back");
        m.settingPanel = Obj("settingPanel", canvas, false);
        Btn(m.settingPanel, "control");
        Btn(m.settingPanel, "back");
        m.ad1 = Obj("ad1", canvas);
        Btn(m.ad1, "adclose");
        m.LoadingPanel = Obj("LoadingPanel", canvas, false);
        Label(m.LoadingPanel, "loading", "Loading...");
    }

    static void GamePlayScene()
    {
        GameObject canvas = Obj("Canvas");
        // The "scripts" tag lets this object be found by tag as well as by name.
        GamePlayDesign d = Fill(Obj("scripts", null, true, "scripts").AddComponent<GamePlayDesign>());
        d.TimerText = Label(canvas, "countdown", "");
        // The time label sits under raceTimer, which starts hidden, so no time shows until
        // raceTimer is turned on.
        d.GameTimerText = Label(Obj("raceTimer", canvas, false), "time", "");
        d.lives = new[] { Label(canvas, "lives", ""), Label(canvas, "livesX", "") };
        d.HUD = Obj("HUD", canvas, false);
        foreach (string b in new[] { "AccButton", "BrakeingButton", "LeftButton", "RightButton", "JumpButton", "NosButton", "LevelPause" })
            Btn(d.HUD, b);

        d.LevelFailPanel = Obj("LevelFailPanel", canvas, false);
        d.ContAndrewardVideoButton = new GameObject[3];
        string[] failButtons = { "continue", "watchvideo", "buyLives", "home", "restart", "rate", "link1" };
        for (int i = 0; i < failButtons.Length; i++)
        {
            Button b = Btn(d.LevelFailPanel, failButtons[i]);
            // The first three fail buttons, continue, watchvideo and buyLives, are also kept in
            // ContAndrewardVideoButton so they can be handled as a group.
            if (i < 3) d.ContAndrewardVideoButton[i] = b.gameObject;
        }
        GameObject rewardFailed = Obj("RewardFailed", d.LevelFailPanel, false);
        Label(rewardFailed, "notice", "No video available");
        Btn(rewardFailed, "close");
        d.LevelCompletePanel = Obj("LevelCompletePanel", canvas, false);
        foreach (string b in new[] { "home", "restart", "next", "rate", "link1", "link2" }) Btn(d.LevelCompletePanel, b);
        d.LevelPausePanel = Obj("LevelPausePanel", canvas, false);
        foreach (string b in new[] { "LevelResume", "home", "restart" }) Btn(d.LevelPausePanel, b);

        d.FSignal = Obj("FSignal");
        d.FSignal.AddComponent<Renderer>().material = Art<Material>("SignalLightRed");
        // Each level's floor carries the track, top at y -0.8 where the wheels rest, with a gap
        // under the loose ground block.
        d.floors = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            d.floors[i] = Obj("floor " + i, null, false);
            d.floors[i].AddComponent<Renderer>();
            // Width 39.5 around x -40.25 spans -60 to -20.5, and around 0.25 spans -19.5 to 20,
            // leaving the one-unit gap from -20.5 to -19.5 under the block at x -20.
            Box(Place(Obj("track", d.floors[i]), -40.25f, -1.3f, 0f), 39.5f, 1f, 20f);
            Box(Place(Obj("track", d.floors[i]), 0.25f, -1.3f, 0f), 39.5f, 1f, 20f);
        }
        d.LevelsToEnable = Obj("LevelsToEnable");
        // Level roots "Level 1" to "Level 45" match the menu's level buttons, and all start
        // hidden.
        for (int i = 1; i <= 45; i++) Obj("Level " + i, d.LevelsToEnable, false).AddComponent<Renderer>();
        d.BikesToEnable = Obj("BikesToEnable");
        // Each bike is built inactive, so none drives until one is activated.
        for (int i = 0; i < 3; i++) Bike(d.BikesToEnable, i);

        GameObject sounds = Obj("AudioSources");
        Obj("star sound", sounds).AddComponent<AudioSource>();
        Obj("mine sound", sounds).AddComponent<AudioSource>();
        Obj("CoinSmoke").AddComponent<ParticleSystem>();

        // The track runs along +x from the spawn at -47, the landmine behind it, the fan before the
        // finish and fan2 past it.
        for (int i = 1; i <= 3; i++) Box(Place(Obj("star " + i, null, true, "star" + i), -46f + 4f * i, 0f, 0f), 1f, 1f, 1f, true);
        Box(Place(Obj("CheckPoint", null, true, "CheckPoint"), -30f, 0f, 0f), 1f, 4f, 4f, true);
        GameObject pipe = Place(Obj("pipe", null, true, "pipe"), -26f, 0f, 0f);
        pipe.AddComponent<Renderer>().material = Art<Material>("pipeOrigMat");
        Box(pipe, 2f, 3f, 3f, true);
        GameObject ground = Place(Obj("Ground", null, true, "Ground"), -20f, -1f, 0f);
        Rigidbody block = ground.AddComponent<Rigidbody>();
        // FreezeAll holds the block in place despite its Rigidbody.
        block.drag = block.angularDrag = 10f;
        block.constraints = RigidbodyConstraints.FreezeAll;
        Box(ground, 1f, 1f, 1f);
        Box(Place(Obj("fan", null, true, "fan"), -14f, 0f, 0f), 2f, 10f, 4f, true);
        // The finish is 40 high, so a bike well up in the air still passes through it.
        Box(Place(Obj("Finish", null, true, "Finish"), -6f, 0f, 0f), 1f, 40f, 4f, true);
        Box(Place(Obj("fan2", null, true, "fan2"), 2f, 0f, 0f), 2f, 40f, 4f, true);

        GameObject mine = Place(Obj("landmine"), -53f, 0f, 0f);
        mine.AddComponent<landmines>();
        Box(mine, 1f, 1f, 1f, true);
        // The explosion starts inactive at the mine's own position, with its Light handed to the
        // flare script.
        GameObject explosion = Obj("explosion", mine, false);
        explosion.transform.localPosition = Vector3.zero;
        PPFXLightFlare flare = explosion.AddComponent<PPFXLightFlare>();
        flare.li = explosion.AddComponent<Light>();
        flare.fadeTime = 1f;
        explosion.AddComponent<PPFXPhysicForce>();
        explosion.AddComponent<PPFXCountdownDestruct>().time = 3f;
        Obj("mine", mine).transform.localPosition = Vector3.zero;

        CheckPointMap map = Obj("minimap", canvas).AddComponent<CheckPointMap>();
        // The markers are children of the minimap, so when they move, the screen shows them as
        // moved elements with their positions.
        map.MPlayer = Obj("player marker", map.gameObject).transform;
        map.MStar1 = Obj("star1 marker", map.gameObject).transform;
        map.Mstar2 = Obj("star2 marker", map.gameObject).transform;
        map.Mstar3 = Obj("star3 marker", map.gameObject).transform;

        // A top-down camera over a floor tagged "plane", where a click moves the cube.
        GameObject cam = Obj("Main Camera", null, true, "MainCamera");
        cam.AddComponent<Camera>().orthographicSize = 30f;
        cam.transform.position = new Vector3(0f, 20f, 100f);
        // Looking straight down from y 20 over z 100, the orthographic half-height of 30 covers
        // the 60-wide floor centred at (0, 0, 100).
        cam.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
        Box(Place(Obj("floor", null, true, "plane"), 0f, 0f, 100f), 60f, 1f, 60f);
        Place(Obj("cube"), 10f, 0f, 100f).AddComponent<PPFXClickMoveSmooth>().gameObject.AddComponent<Renderer>();
        PPFXRandomPosition flag = Place(Obj("flag"), -47f, 5f, 5f).AddComponent<PPFXRandomPosition>();
        flag.gameObject.AddComponent<Renderer>();
        // Only the flag's x axis is switched on, with the given amplitude and turbulence ranges.
        flag.amplitude = new Vector2(0.05f, 0.1f);
        flag.turbulence = new Vector2(1f, 2f);
        flag.xAxis = true;
    }

    static void Bike(GameObject parent, int index)
    {
        // Each bike gets the OurPlayer tag and starts inactive.
        GameObject bike = Obj("Bike " + index, parent, false, "OurPlayer");
        bike.AddComponent<Motorcycle_Controller>();
        bike.AddComponent<Rigidbody>().drag = 1f;
        Box(bike, 2f, 1.5f, 1f);
        foreach (string name in new[] { "front wheel", "rear wheel" })
        {
            // The wheels sit 1.6 apart at y -0.5 with size 0.6, so their bottoms are at y -0.8,
            // the track's top, when the bike is at y 0.
            GameObject wheel = Place(Obj(name, bike), name == "front wheel" ? 0.8f : -0.8f, -0.5f, 0f);
            Fill(wheel.AddComponent<Wheels>());
            Box(wheel, 0.6f, 0.6f, 0.6f);
        }
        GameObject body = Place(Obj("body", bike, true, "BikeBody"), 0f, 0.3f, 0f);
        // BodyTrigger sits on the body child, so its trigger handler reacts only to what the body
        // box enters, not the wheels.
        body.AddComponent<BodyTrigger>();
        Box(body, 1f, 0.6f, 0.6f);
    }

    static void GarageScene()
    {
        GarageController_Script garage = Script<GarageController_Script>("GarageController");
        garage.bgSoundsource = Obj("Music").AddComponent<AudioSource>();
        GameObject cars = Obj("Cars");
        garage.grageCarsArray = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            // All six cars start at the same point, z -79.96838, and start inactive.
            GameObject car = Place(Obj("Car " + (i + 1), cars, false), -29.47121f, -11.43495f, -79.96838f);
            car.AddComponent<Rigidbody>();
            car.AddComponent<GarageCar_Script>();
            Box(car, 2f, 1f, 4f);
            garage.grageCarsArray[i] = car;
        }
        // The cars drive along +z: 17.5 from the start to target 1, 10 from there to target 2.
        GameObject target1 = Place(Obj("Target1"), -29.47121f, -11.43495f, -59.96838f);
        target1.AddComponent<GarageTarget1Controller_Script>();
        // Centres 20 apart, less the car's half-length 2 and the target's half-depth 0.5, give the
        // 17.5 the cars drive before touching target 1.
        Box(target1, 10f, 10f, 1f);
        GameObject target2 = Place(Obj("Target2"), -29.47121f, -11.43495f, -49.96838f);
        target2.AddComponent<GarageTarget2Controller_Script1>();
        Box(target2, 10f, 10f, 1f);
        garage.targetArray = new[] { target1, target2 };
        // The floor's top, at -12.43495 + 0.5, is level with the bottoms of the 1-high cars at
        // -11.43495, and along z it spans -95 to -35, under the whole path.
        Box(Place(Obj("floor"), -29.47121f, -12.43495f, -65f), 20f, 1f, 60f);
    }

    // A round track of radius 25.5, round (0, 0, 0), driven clockwise from (25.5, 0, 0): holding Up
    // and Right drives the player's car round it.
    const float radius = 25.5f;

    static Vector3 OnTrack(float degrees, float offset = 0f)
    {
        float a = degrees * Mathf.Deg2Rad;
        // Negating z makes the angle run clockwise seen from above: 90 degrees gives (0, 0.5,
        // -25.5), and offset 2.5 at 0 degrees gives x 28.
        return new Vector3((radius + offset) * (float)Math.Cos(a), 0.5f, -(radius + offset) * (float)Math.Sin(a));
    }

    static GameObject Car(string name, float offset, float ahead)
    {
        GameObject car = Obj(name);
        // At angle 0 the track heads toward -z, so subtracting ahead on z places the car further
        // along it, and yaw 180 faces it that way.
        car.transform.position = OnTrack(0f, offset) + new Vector3(0f, 0f, -ahead);
        car.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
        car.AddComponent<Rigidbody>();
        Box(car, 2f, 1f, 4f);
        return car;
    }

    static void RaceScene()
    {
        carsController_Script race = Fill(Obj("CarsController").AddComponent<carsController_Script>());
        race.playerCarArray = new GameObject[6];
        // The skid mark is a prefab: kept under an inactive object, its copies are active.
        GameObject skidMark = Obj("skid mark", Obj("prefabs", null, false));
        skidMark.AddComponent<Renderer>();
        for (int i = 0; i < 6; i++)
        {
            GameObject car = Car("PlayerCar " + (i + 1), 0f, 0f);
            // All six player cars share the start point and are built inactive.
            car.SetActive(false);
            car.AddComponent<PlayerCar_Script>();
            for (int w = 0; w < 4; w++)
            {
                // Even w sits at x -1 and odd w at x 1, while w 0 and 1 sit at z 1.5 and w 2 and 3
                // at z -1.5.
                WheelCollider wheelCollider = Place(Obj("wheel collider " + w, car), w % 2 == 0 ? -1f : 1f, 0f, w < 2 ? 1.5f : -1.5f).AddComponent<WheelCollider>();
                wheelCollider.radius = 0.4f;
                WheelAlignment_Script wheel = Obj("wheel " + w, car).AddComponent<WheelAlignment_Script>();
                wheel.gameObject.AddComponent<Renderer>();
                wheel.CorrespondingCollider = wheelCollider;
                wheel.SlipPrefab = skidMark;
            }
            race.playerCarArray[i] = car;
        }
        // SelectedPlayerCar is 1-based, and out-of-range values are clamped, so 0 or unset picks
        // car 1 and 9 picks car 6.
        GameObject chosen = race.playerCarArray[Mathf.Clamp(PlayerPrefs.GetInt("SelectedPlayerCar") - 1, 0, 5)];
        // The chase camera starts behind the chosen car, at its distance and height.
        GameObject chase = Obj("Camera");
        // The chosen car faces -z, so +10 on z puts the camera behind it.
        chase.transform.position = chosen.transform.position + new Vector3(0f, 5f, 10f);
        chase.transform.rotation = chosen.transform.rotation;
        chase.AddComponent<Camera>();
        chase.AddComponent<SmoothFollow>().target = chosen.transform;
        for (int i = 0; i < 5; i++)
        {
            // Enemies alternate inside (-2.5) and outside (2.5) the line, start 2, 1, 0, -1 and -2
            // ahead, and get speeds 17 to 21.
            GameObject car = Car("Enemy_AICar0" + (i + 1), i % 2 == 0 ? -2.5f : 2.5f, 2f - i);
            // Enemy 1 gets AI_Script1, enemy 2 AI_Script, enemy 3 AI_Script2, and enemies 4 and 5
            // AI_Script3, all of which drive as AI_Script.
            AI_Script script = i == 0 ? car.AddComponent<AI_Script1>() : i == 1 ? car.AddComponent<AI_Script>()
                : i == 2 ? (AI_Script)car.AddComponent<AI_Script2>() : car.AddComponent<AI_Script3>();
            script.enemyNumber = i + 1;
            script.speed = 17f + i;
        }

        WayPoint2[] wayPoints = new WayPoint2[16];
        for (int i = 0; i < 16; i++)
        {
            wayPoints[i] = Obj("WayPoint " + i).AddComponent<WayPoint2>();
            wayPoints[i].transform.position = OnTrack(22.5f * i);
        }
        // The modulo closes the ring, so waypoint 15 leads back to waypoint 0, and waypoint 1, at
        // 22.5 degrees, is marked as the start.
        for (int i = 0; i < 16; i++) wayPoints[i].next = wayPoints[(i + 1) % 16];
        wayPoints[1].isStart = true;
        // Each checkpoint faces the way round, for the wrong-way warning.
        for (int i = 0; i < 8; i++)
        {
            // Names CheckPoint1 to CheckPoint8 sort ordinally in track order, which the lap rule
            // numbers by; a "CheckPoint10" would sort before "CheckPoint2".
            GameObject checkPoint = Obj("CheckPoint" + (i + 1), null, true, "checkPoints");
            checkPoint.transform.position = OnTrack(45f * i);
            // Yaw 45i + 180 starts at the cars' 180 facing and turns 45 per checkpoint, as the
            // track does.
            checkPoint.transform.rotation = Quaternion.Euler(0f, 45f * i + 180f, 0f);
            Box(checkPoint, 8f, 8f, 8f, true);
        }
        Box(Place(Obj("ground"), 0f, -0.5f, 0f), 200f, 1f, 200f);

        MissionCompleteController board = Fill(Obj("MissionComplete").AddComponent<MissionCompleteController>());
        // The board stays disabled until Timer_Script enables it once all six racers have
        // finished.
        board.enabled = false;
        Obj("Timer").AddComponent<Timer_Script>().missionCompleteController = board;
        SoundController_Script sound = Obj("Sounds").AddComponent<SoundController_Script>();
        sound.ESoundsource = Obj("effects", sound.gameObject).AddComponent<AudioSource>();
        sound.LSoundsource = Obj("loop", sound.gameObject).AddComponent<AudioSource>();
        Fill(Obj("Pause").AddComponent<PauseController_Script>()).gameObject.AddComponent<AudioSource>();
        GameObject miniMap = Obj("MiniMapCamera");
        miniMap.AddComponent<Camera>();
        // The minimap camera follows the same chosen car as the chase camera.
        miniMap.AddComponent<CameraFollow2DJS>().target = chosen.transform;
    }
}
