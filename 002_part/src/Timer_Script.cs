using System.Collections;
using UnityEngine;

public class Timer_Script : MonoBehaviour {
	
	/// <summary>
	/// Finish time to racer's name, and the finish times (boxed floats) in ascending order once
	/// all six have finished; MissionCompleteController lists them.
	/// </summary>
	public static Hashtable tempHash = new Hashtable();
	public static UnityScript.Lang.Array timePositionArray = new UnityScript.Lang.Array();
	public string[] racerNames = {"Player", "Enemy 1", "Enemy 2", "Enemy 3", "Enemy 4", "Enemy 5"};
	public MissionCompleteController missionCompleteController;
	float raceTime;
	bool[] finished;
	
	void Start () {
		// Statics outlive a scene reload.
		tempHash = new Hashtable();
		timePositionArray = new UnityScript.Lang.Array();
		raceTime = 0;
		finished = new bool[6];
	}
	
	void Update () {
		raceTime += Time.deltaTime;
		int[] laps = {carsController_Script.player_lapCount, carsController_Script.enemy1_lapCount, carsController_Script.enemy2_lapCount,
			carsController_Script.enemy3_lapCount, carsController_Script.enemy4_lapCount, carsController_Script.enemy5_lapCount};
		for(int i = 0; i < 6; i++){
			// Two laps make the race, as the lap text's "/2" says.
			if(!finished[i] && laps[i] >= 2){
				finished[i] = true;
				// Each time keys its racer's name, so a car finishing in the same frame as another
				// is kept a thousandth of a second behind it.
				float finishTime = raceTime;
				while(tempHash.ContainsKey(finishTime))
					finishTime += 0.001f;
				tempHash[finishTime] = racerNames[i];
				timePositionArray.Add(finishTime);
				if(timePositionArray.length == 6){
					timePositionArray.sort();
					PlayerCar_Script.disableControls = true;
					missionCompleteController.enabled = true;
				}
			}
		}
	}
	
	/// <summary>
	/// A time in seconds as "mm:ss:ff", ff the hundredths.
	/// </summary>
	public static string setTimeFormatforDisplay(float time) {
		int minutes = Mathf.FloorToInt(time / 60);
		int seconds = Mathf.FloorToInt(time - minutes * 60);
		int hundredths = Mathf.FloorToInt((time - Mathf.FloorToInt(time)) * 100);
		return string.Format("{0:00}:{1:00}:{2:00}", minutes, seconds, hundredths);
	}
}
