/*
 * Starts the main menu music and offers the actions that leave the menu: play, settings, and
 * opening two store pages in the browser. On first launch it seeds both volume settings, so every
 * other scene can read them.
 */
using UnityEngine;

public class MainMenuController_Script : MonoBehaviour {
	private float originalWidth = 1024f;
	private float originalHeight = 768f;
	private Vector3 scale;
	
	public AudioClip bgSound;
	public AudioSource bgSoundsource;
	public float bgMusic_f;
	public AudioClip buttonSound;
	public float buttonSound_f;
	
	public GUISkin skin;
	public static bool isFromGamePlay;
	
	public GUIStyle bgLayerStyle;
	public GUIStyle playButtonSyle;
	public GUIStyle moreGamesButtonSyle;
	public GUIStyle settingsButtonSyle;
	
	// Use this for initialization
	void Start () {
		
		// 300 is the top of the range that scenes divide by 300, so new players start at full
		// volume.
		if(!PlayerPrefs.HasKey("progressBarWidth_FX")){
       	 PlayerPrefs.SetInt("progressBarWidth_FX",300);
       }
		if(!PlayerPrefs.HasKey("progressBarWidth_Sound")){
       	
			PlayerPrefs.SetInt("progressBarWidth_Sound",300);
		}
		buttonSound_f = PlayerPrefs.GetInt("progressBarWidth_FX");
		gameObject.audio.PlayOneShot(buttonSound, buttonSound_f/300);
		
		// The music loops at the stored level divided by 300, in the same way as the click sound
		// above.
		bgMusic_f = PlayerPrefs.GetInt("progressBarWidth_Sound");
		bgSoundsource.loop=true;
		bgSoundsource.clip=bgSound;
		bgSoundsource.volume=bgMusic_f/300;
		bgSoundsource.Play();
		
		if(isFromGamePlay){
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		
	}
	
	/// <summary>
	/// Each public button handler plays the click at the effect volume read in Start.
	/// </summary>
	public void Ratebtn() {
		gameObject.audio.PlayOneShot(buttonSound, buttonSound_f/300);
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.studioexample.formulacar.racings");
	}
	 
	public void Morebtn()
	{ 
		gameObject.audio.PlayOneShot(buttonSound, buttonSound_f/300);
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Studio+Example");
	}
	
	
	
	public void Playbtn()
	{
		gameObject.audio.PlayOneShot(buttonSound, buttonSound_f/300);
		// Resets the garage to its first car before loading it, replacing any earlier pick.
		PlayerPrefs.SetInt("SelectedPlayerCar",1);
		Application.LoadLevelAsync("carGarageScene");
	}
	
	
	public void Setting()
	{
	gameObject.audio.PlayOneShot(buttonSound, buttonSound_f/300);
	Application.LoadLevelAsync("settingsSoundMenu");
	}
	
	void OnGUI() {
		
		scale.x = Screen.width/originalWidth; // calculate hor scale
		scale.y = Screen.height/originalHeight; // calculate vert scale
		scale.z = 1;
		
		// The matrix is restored before returning, but the skin and the label font size set here
		// stay on the shared GUISkin object.
		var svMat = GUI.matrix; // save current matrix
		// substitute matrix - only scale is altered from standard
		GUI.skin = skin; 
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
		GUI.skin.label.fontSize=30;
		
		GUI.matrix = svMat; // restore matrix
	}

}
