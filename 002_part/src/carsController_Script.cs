/*
 * Runs the race HUD. Each frame it turns lap and checkpoint counters into a score per car, ranks
 * the player against five AI cars, builds the lap text and warns when the player faces against the
 * last checkpoint passed. Start must run first: it resets the static counters, activates the
 * chosen player car, hands that car to each AI car by message, and loads the sorted checkpoints
 * that the wrong-way test indexes. OnGUI draws the texts on a 1024x768 layout scaled to the
 * screen.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class carsController_Script : MonoBehaviour
{
    private float originalWidth;
    private float originalHeight;
    private Vector3 scale;
    public GUISkin skin;
    public GameObject[] playerCarArray;
    public GameObject[] enemyCarArray;
    public UnityScript.Lang.Array positionArray;
    private GameObject[] checkPointsArray;

    /// <summary>
    /// These counters are static, so every instance shares them and they can be reached by type
    /// name without a reference to this component.
    /// </summary>
    [NonSerialized]
    public static int player_lapCount;
    [NonSerialized]
    public static int enemy1_lapCount;
    [NonSerialized]
    public static int enemy2_lapCount;
    [NonSerialized]
    public static int enemy3_lapCount;
    [NonSerialized]
    public static int enemy4_lapCount;
    [NonSerialized]
    public static int enemy5_lapCount;

    /// <summary>
    /// Lap offsets that manageCarLaps derives from the lap counters, at 1200 per lap.
    /// </summary>
    public int player_lapCountCheck;
    public int enemy1_lapCountCheck;
    public int enemy2_lapCountCheck;
    public int enemy3_lapCountCheck;
    public int enemy4_lapCountCheck;
    public int enemy5_lapCountCheck;

    [NonSerialized]
    public static int player_checkPoint;
    [NonSerialized]
    public static int enemy1_checkPoint;
    [NonSerialized]
    public static int enemy2_checkPoint;
    [NonSerialized]
    public static int enemy3_checkPoint;
    [NonSerialized]
    public static int enemy4_checkPoint;
    [NonSerialized]
    public static int enemy5_checkPoint;

    public int player_Postion;
    public int enemy1_Postion;
    public int enemy2_Postion;
    public int enemy3_Postion;
    public int enemy4_Postion;
    public int enemy5_Postion;
    /// <summary>
    /// Holds the rank as "rank/6", for example "2/6"; it is static, so it can be read by type name.
    /// </summary>
    [NonSerialized]
    public static string positionText;
    private string lapText;
    private string wrongWayText;

    public GUIStyle randomTextStyle;
    public GUIStyle speedTextStyle;

    /// <summary>
    /// The GUI is laid out at this reference resolution, and OnGUI scales it to the real screen.
    /// </summary>
    public carsController_Script()
    {
        originalWidth = 1024f;
        originalHeight = 768f;
        positionArray = new UnityScript.Lang.Array();
    }

    public virtual void Start()
    {
        // Static fields outlive a scene reload, so the lap and checkpoint counters are reset on
        // every Start.
        player_lapCount = 0;
        enemy1_lapCount = 0;
        enemy2_lapCount = 0;
        enemy3_lapCount = 0;
        enemy4_lapCount = 0;
        enemy5_lapCount = 0;
        player_checkPoint = 0;
        enemy1_checkPoint = 0;
        enemy2_checkPoint = 0;
        enemy3_checkPoint = 0;
        enemy4_checkPoint = 0;
        enemy5_checkPoint = 0;

        // The stored car choice is 1-based, so a value of 1 selects element 0. The same index
        // picks the car sent to each AI and the car tested for wrong way.
        playerCarArray[PlayerPrefs.GetInt("SelectedPlayerCar")-1].SetActive(true);
        // Each AI car is found by object name and its component by type name, and it receives the
        // player car through a getPlayerCar message.
        GameObject.Find("Enemy_AICar01").GetComponent("AI_Script1").SendMessage("getPlayerCar", playerCarArray[PlayerPrefs.GetInt("SelectedPlayerCar")-1]);
        GameObject.Find("Enemy_AICar02").GetComponent("AI_Script").SendMessage("getPlayerCar", playerCarArray[PlayerPrefs.GetInt("SelectedPlayerCar")-1]);
        GameObject.Find("Enemy_AICar03").GetComponent("AI_Script2").SendMessage("getPlayerCar", playerCarArray[PlayerPrefs.GetInt("SelectedPlayerCar")-1]);
        GameObject.Find("Enemy_AICar04").GetComponent("AI_Script3").SendMessage("getPlayerCar", playerCarArray[PlayerPrefs.GetInt("SelectedPlayerCar")-1]);
        GameObject.Find("Enemy_AICar05").GetComponent("AI_Script3").SendMessage("getPlayerCar", playerCarArray[PlayerPrefs.GetInt("SelectedPlayerCar")-1]);

        // The tag search returns checkpoints in no guaranteed order, so the sorted array is what
        // wrongWayIndication indexes with player_checkPoint - 1.
        checkPointsArray = GameObject.FindGameObjectsWithTag("checkPoints");
        checkPointsArray = SortingGO_Script.SortArray(checkPointsArray);
    }

    public virtual void Update()
    {
        // Lap offsets are refreshed before the scores are ranked, so both steps use the same
        // frame's counters.
        manageCarLaps();
        displayPositions();
        displayLaps();
        wrongWayIndication();
    }

    public virtual void manageCarLaps()
    {
        // Lap counts 0 to 4 map to 1200 times the count. Any other count leaves the last offset in
        // place, so a count of 5 keeps the 4800 set at 4.
        switch (player_lapCount)
        {
            case 0: player_lapCountCheck = 0; break;
            case 1: player_lapCountCheck = 1200; break;
            case 2: player_lapCountCheck = 2400; break;
            case 3: player_lapCountCheck = 3600; break;
            case 4: player_lapCountCheck = 4800; break;
            default: break;
        }
        switch (enemy1_lapCount)
        {
            case 0: enemy1_lapCountCheck = 0; break;
            case 1: enemy1_lapCountCheck = 1200; break;
            case 2: enemy1_lapCountCheck = 2400; break;
            case 3: enemy1_lapCountCheck = 3600; break;
            case 4: enemy1_lapCountCheck = 4800; break;
            default: break;
        }
        switch (enemy2_lapCount)
        {
            case 0: enemy2_lapCountCheck = 0; break;
            case 1: enemy2_lapCountCheck = 1200; break;
            case 2: enemy2_lapCountCheck = 2400; break;
            case 3: enemy2_lapCountCheck = 3600; break;
            case 4: enemy2_lapCountCheck = 4800; break;
            default: break;
        }
        switch (enemy3_lapCount)
        {
            case 0: enemy3_lapCountCheck = 0; break;
            case 1: enemy3_lapCountCheck = 1200; break;
            case 2: enemy3_lapCountCheck = 2400; break;
            case 3: enemy3_lapCountCheck = 3600; break;
            case 4: enemy3_lapCountCheck = 4800; break;
            default: break;
        }
        switch (enemy4_lapCount)
        {
            case 0: enemy4_lapCountCheck = 0; break;
            case 1: enemy4_lapCountCheck = 1200; break;
            case 2: enemy4_lapCountCheck = 2400; break;
            case 3: enemy4_lapCountCheck = 3600; break;
            case 4: enemy4_lapCountCheck = 4800; break;
            default: break;
        }
        switch (enemy5_lapCount)
        {
            case 0: enemy5_lapCountCheck = 0; break;
            case 1: enemy5_lapCountCheck = 1200; break;
            case 2: enemy5_lapCountCheck = 2400; break;
            case 3: enemy5_lapCountCheck = 3600; break;
            case 4: enemy5_lapCountCheck = 4800; break;
            default: break;
        }
    }

    public virtual void displayLaps()
    {
        // Builds "laps/2" by string concatenation; for example, a lap count of 1 gives "1/2".
        lapText = RuntimeServices.op_Addition(RuntimeServices.op_Addition(player_lapCount.ToString(), "/"), "2");
    }

    public virtual void displayPositions()
    {
        // Example: one lap and 5 checkpoints score 1200 + 5 = 1205, which is ahead of any car on
        // lap 0 with fewer than 1205 checkpoints.
        player_Postion = player_checkPoint + player_lapCountCheck;
        positionArray[0] = enemy1_checkPoint + enemy1_lapCountCheck;
        positionArray[1] = enemy2_checkPoint + enemy2_lapCountCheck;
        positionArray[2] = enemy3_checkPoint + enemy3_lapCountCheck;
        positionArray[3] = enemy4_checkPoint + enemy4_lapCountCheck;
        positionArray[4] = enemy5_checkPoint + enemy5_lapCountCheck;
        // After sorting, the code reads index 4 as the leading AI score and index 0 as the
        // trailing one.
        positionArray.sort();

        int first = RuntimeServices.UnboxInt32(positionArray[4]);
        int second = RuntimeServices.UnboxInt32(positionArray[3]);
        int third = RuntimeServices.UnboxInt32(positionArray[2]);
        int fourth = RuntimeServices.UnboxInt32(positionArray[1]);
        int fifth = RuntimeServices.UnboxInt32(positionArray[0]);

        // A player's score that ties an AI score counts as ahead of it, so one branch always
        // matches.
        if (player_Postion >= first) {
            // Example: with AI scores 3, 8, 10, 15 and 20, a player score of 12 fails the first
            // two tests and matches the third (12 < 15 and 12 >= 10), giving "3/6".
            positionText = "1/6";
        }
        if (player_Postion < first && player_Postion >= second) {
            positionText = "2/6";
        }
        if (player_Postion < second && player_Postion >= third) {
            positionText = "3/6";
        }
        if (player_Postion < third && player_Postion >= fourth) {
            positionText = "4/6";
        }
        if (player_Postion < fourth && player_Postion >= fifth) {
            positionText = "5/6";
        }
        if (player_Postion < fifth) {
            positionText = "6/6";
        }
    }

    public virtual void wrongWayIndication()
    {
        // Before the first checkpoint there is none to point against. The warning shows only
        // when the car points against the last checkpoint's forward. Exactly perpendicular
        // counts as the right way.
        if (player_checkPoint == 0 || Vector3.Dot(checkPointsArray[player_checkPoint - 1].transform.forward, playerCarArray[PlayerPrefs.GetInt("SelectedPlayerCar")-1].transform.forward) >= 0) {
            wrongWayText = string.Empty;
        }
        else {
            // A negative dot product means the car's forward points more than 90 degrees away from
            // the checkpoint's forward.
            wrongWayText = "Wrong Way";
        }
    }

    public virtual void OnGUI()
    {
        // Example: at 2048x1536 both factors are 2, so the label placed at (380,160) lands at
        // (760,320).
        scale.x = Screen.width / originalWidth;
        scale.y = Screen.height / originalHeight;
        scale.z = 1f;
        // The previous matrix is saved here and restored at the end, so GUI code drawn after this
        // is not scaled.
        Matrix4x4 matrix = GUI.matrix;
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
        GUI.skin = skin;
        GUI.skin.button.fontSize = 30;
        GUI.skin.label.fontSize = 40;

        // This label is drawn even while paused; the pause flag hides only the rank and lap
        // labels.
        GUI.Label(new Rect(380f, 160f, 300f, 50f), wrongWayText, randomTextStyle);

        if (!PauseController_Script.paused)
        {
            GUI.Label(new Rect(10f, 102f, 100f, 50f), positionText, randomTextStyle);
            GUI.Label(new Rect(930f, 180f, 100f, 50f), lapText, randomTextStyle);

        }

        GUI.matrix = matrix;
    }
}
