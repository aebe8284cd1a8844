/*
 * Draws the results screen over a full-canvas backdrop. A board lists six rows of finish results
 * read from Timer_Script, and buttons restart, return to the main menu, or go on to the second
 * level. Each row pairs the value tempHash stores under a time with that time as formatted by
 * Timer_Script. Every GUI pass also writes the level 2 unlock setting.
 */
using UnityEngine;
using Boo.Lang.Runtime;
using Boo.Lang;

public class MissionCompleteController : MonoBehaviour {
	private float originalWidth = 1024f;
	private float originalHeight = 768f;
	private Vector3 scale;
	public GUISkin skin;
	private GameObject[] destroyObjects;
	
	public StartUpSoundController_Script startUpSoundController;
	
	public Texture gameCompleteTexture;
	
	public Texture resultboardTexture;
	
	public GUIStyle bgLayerStyle;
	public GUIStyle labelsSyle;
	public GUIStyle restartButtonSyle;
	public GUIStyle mainMenuButtonSyle;
	public GUIStyle nextButtonSyle;
	
	
	
	// Use this for initialization
	void Start () {
		destroyObjects=GameObject.FindGameObjectsWithTag("destroyObjectOnRestart");
		startUpSoundController=(StartUpSoundController_Script)FindObjectOfType(typeof(StartUpSoundController_Script));
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnGUI() {
		
		scale.x = Screen.width/originalWidth; // calculate hor scale
		scale.y = Screen.height/originalHeight; // calculate vert scale
		scale.z = 1;
		
		var svMat = GUI.matrix; // save current matrix
		// substitute matrix - only scale is altered from standard
		GUI.skin = skin; 
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
		GUI.skin.label.fontSize=30;
		
		
		GUI.Box(new Rect(0,0,originalWidth,originalHeight),string.Empty,bgLayerStyle);
		
		GUI.DrawTexture(new Rect(80,80,552,316), resultboardTexture);
		
		
		// Restart goes through loadingScene, which picks the level from the Level_Unlock setting
		// rather than reloading this screen.
		if(GUI.Button(new Rect(700,600,200,90),string.Empty,restartButtonSyle))
			Application.LoadLevel("loadingScene");
		
		if(GUI.Button(new Rect(700,500,200,90),string.Empty,mainMenuButtonSyle)){
		MainMenuController_Script.isFromGamePlay=false;
		Application.LoadLevel("mainMenuScene");
		}
		
		// Next loads gamePlayScene2 directly, without the loading scene.
		if(GUI.Button(new Rect(700,400,200,90),string.Empty,nextButtonSyle)){
		MainMenuController_Script.isFromGamePlay=false;
		Application.LoadLevel("gamePlayScene2");
		}
		
		
		
		// timePositionArray holds boxed times and must have at least six entries. Each entry is
		// also the key into tempHash, whose value fills the left column at x 300.
		GUI.Label(new Rect(300,165,400,400),Timer_Script.tempHash[Timer_Script.timePositionArray[0]].ToString(),labelsSyle);
		GUI.Label(new Rect(300,200,200,200),Timer_Script.tempHash[Timer_Script.timePositionArray[1]].ToString(),labelsSyle);
		GUI.Label(new Rect(300,235,200,200),Timer_Script.tempHash[Timer_Script.timePositionArray[2]].ToString(),labelsSyle);
		GUI.Label(new Rect(300,275,200,200),Timer_Script.tempHash[Timer_Script.timePositionArray[3]].ToString(),labelsSyle);
		GUI.Label(new Rect(300,310,200,200),Timer_Script.tempHash[Timer_Script.timePositionArray[4]].ToString(),labelsSyle);
		GUI.Label(new Rect(300,345,200,200),Timer_Script.tempHash[Timer_Script.timePositionArray[5]].ToString(),labelsSyle);
		
		// The right column at x 510 unboxes the same six entries to float and shows them through
		// setTimeFormatforDisplay; rows step down about 35 units from y 165.
		GUI.Label(new Rect(510,165,400,400),Timer_Script.setTimeFormatforDisplay(RuntimeServices.UnboxSingle(Timer_Script.timePositionArray[0])),labelsSyle);
		GUI.Label(new Rect(510,200,200,200),Timer_Script.setTimeFormatforDisplay(RuntimeServices.UnboxSingle(Timer_Script.timePositionArray[1])),labelsSyle);
		GUI.Label(new Rect(510,235,200,200),Timer_Script.setTimeFormatforDisplay(RuntimeServices.UnboxSingle(Timer_Script.timePositionArray[2])),labelsSyle);
		GUI.Label(new Rect(510,275,200,200),Timer_Script.setTimeFormatforDisplay(RuntimeServices.UnboxSingle(Timer_Script.timePositionArray[3])),labelsSyle);
		GUI.Label(new Rect(510,310,200,200),Timer_Script.setTimeFormatforDisplay(RuntimeServices.UnboxSingle(Timer_Script.timePositionArray[4])),labelsSyle);
		GUI.Label(new Rect(510,345,200,200),Timer_Script.setTimeFormatforDisplay(RuntimeServices.UnboxSingle(Timer_Script.timePositionArray[5])),labelsSyle);
		
		
		
		// This runs on every OnGUI event while the screen is up, not just once, so the setting is
		// rewritten on each pass.
		PlayerPrefs.SetInt("Level_Unlocked_2",2);
		
		GUI.matrix = svMat; // restore matrix
	}
}
