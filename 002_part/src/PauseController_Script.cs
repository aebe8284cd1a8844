/*
 * Pauses and resumes a race. While the game is not paused and controls are enabled, it shows a
 * pause button. Pressing it sets the static paused flag, locks PlayerCar_Script controls and mutes
 * both SoundController_Script volumes. While paused, it freezes time and shows an overlay whose
 * three buttons resume, restart through loadingScene, or go to the main menu, each first restoring
 * time and controls.
 */
using UnityEngine;

public class PauseController_Script : MonoBehaviour {
	private float originalWidth = 1024f;
	private float originalHeight = 768f;
	private Vector3 scale;
	
	public GUISkin skin;
	/// <summary>
	/// Static so other scripts can read it; it survives scene loads, which is why Start clears it.
	/// </summary>
	public static bool paused;
	public bool resumed;
	public bool restarted;
	public bool called_mainMenu;
	
	public GUIStyle pauseButtonStyle;
	public GUIStyle bgLayerStyle;
	public GUIStyle resumeButtonSyle;
	public GUIStyle replayGamesButtonSyle;
	public GUIStyle mainMenuButtonSyle;
	
	public Texture pauseTexture;
	public bool startAppShown;
	
	private GameObject goSA;
	
	public AudioClip bgSound;
	public float bgMusic_f;
	public AudioClip buttonSound;
	public float buttonSound_f;
	
	// Use this for initialization
	void Start () {
	
		paused = false;
		// The effect volume is read once here, so the click volume follows the setting as it was
		// when the scene started.
		buttonSound_f = PlayerPrefs.GetInt("progressBarWidth_FX");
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
		GUI.skin.button.fontSize=20;
		if(paused){
			// This is set on every paused pass; each button below sets timeScale back to 1 before
			// leaving the paused state.
			Time.timeScale = 0;
			
			GUI.Box(new Rect(0,0,originalWidth,originalHeight),string.Empty,bgLayerStyle);
			
			// The buttons only raise flags; the blocks below act on them in the same pass and then
			// clear them.
			if(GUI.Button(new Rect(500,260,350,120),string.Empty,resumeButtonSyle)){
				resumed = true;
			}
			if(GUI.Button(new Rect(500,400,350,120),string.Empty,replayGamesButtonSyle)){
				restarted = true;
			}
			if(GUI.Button(new Rect(500,540,350,120),string.Empty,mainMenuButtonSyle)){
				called_mainMenu = true;
			}
			
			if(resumed){
				gameObject.audio.PlayOneShot(buttonSound, buttonSound_f/300);
				Time.timeScale = 1;
				PlayerCar_Script.disableControls = false;
				resumed = false;
				
				paused = false;
				
				// Resuming restores the effect volume from the saved setting and leaves LVolume at
				// 0.
				SoundController_Script.EVolume=PlayerPrefs.GetInt("progressBarWidth_FX");
				SoundController_Script.LVolume=0;
			}
			if(restarted){
				gameObject.audio.PlayOneShot(buttonSound, buttonSound_f/300);
				// Time.timeScale outlives scene loads, so it is reset to 1 before the restart
				// load, or the next scene would start frozen.
				Time.timeScale = 1;
				PlayerCar_Script.disableControls = false;
				Application.LoadLevel("loadingScene");
				restarted = false;
				paused = false;
				
				SoundController_Script.EVolume=PlayerPrefs.GetInt("progressBarWidth_FX");
				SoundController_Script.LVolume=0;
			}
			if(called_mainMenu){
				// Tells the main menu that it was reached from gameplay.
				MainMenuController_Script.isFromGamePlay=true;
				gameObject.audio.PlayOneShot(buttonSound, buttonSound_f/300);
				Time.timeScale = 1;
				PlayerCar_Script.disableControls = false;
				Application.LoadLevel("mainMenuScene");
				called_mainMenu = false;
				paused = false;
				SoundController_Script.EVolume=PlayerPrefs.GetInt("progressBarWidth_FX");
				SoundController_Script.LVolume=0;
			}
		}else if(!PlayerCar_Script.disableControls){
		
			// The button is hidden while another script has disabled controls, so a pause cannot
			// start then.
			if(GUI.Button(new Rect(877,238,149,99),string.Empty,pauseButtonStyle)){
				PlayerPrefs.SetInt("paused",100);
				gameObject.audio.PlayOneShot(buttonSound, buttonSound_f/300);
				// Both volumes stay at 0 until one of the paused buttons restores EVolume.
				SoundController_Script.EVolume=0;
				SoundController_Script.LVolume=0;
				print ("Pausedddddddddddddddddddd");
				paused = true;
				PlayerCar_Script.disableControls = true;
				
				
			}
			
		}
		
		GUI.matrix = svMat; // restore matrix
	}
}
