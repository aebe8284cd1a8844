/*
 * Draws a level-select menu with Unity's immediate-mode GUI, rebuilt on every OnGUI call. A level
 * button plays the click sound, stores its level number under Level_Unlock and loads loadingScene,
 * while the back button loads carGarageScene. The middle slot is clickable only while
 * Level_Unlocked_2 equals 2; otherwise a button3-styled button is drawn there.
 */
using UnityEngine;

public class levelSelection : MonoBehaviour 
{
	public GUIStyle button1;
	public GUIStyle button2;
	public GUIStyle button3;
	public GUIStyle button4;
	public GUIStyle backButtonStyle;
	public AudioClip buttonSound;
	public float buttonSound_f;
	// Use this for initialization
	void Start () 
	{
		// The click volume is this stored value divided by 300, so a stored 150 plays at 0.5.
		buttonSound_f = PlayerPrefs.GetInt("progressBarWidth_FX");
	}
	
	void OnGUI () 
	{
		if(GUI.Button(new Rect(Screen.width/75, Screen.height*0.84f, (Screen.width * 0.25f), (Screen.width * 0.25f * 62.0f / 352)), string.Empty, backButtonStyle))
		{
			audio.PlayOneShot(buttonSound, buttonSound_f/300);
			Application.LoadLevel("carGarageScene");
		}
		// Three buttons, each 0.2 of screen width, share one row: the middle one is centred and
		// the others sit a quarter of screen width to either side.
		if(GUI.Button(new Rect((Screen.width - Screen.width*0.2f)/2 - Screen.width*0.25f, Screen.height*0.4f, Screen.width*0.2f, Screen.width*0.2f*277.0f/320.0f),string.Empty, button1))
		{
			buttonSound_f = PlayerPrefs.GetInt("progressBarWidth_FX");
			audio.PlayOneShot(buttonSound, buttonSound_f/300);
			PlayerPrefs.SetInt("Level_Unlock",1);
			Application.LoadLevel("loadingScene");
		}
		if(PlayerPrefs.GetInt("Level_Unlocked_2") == 2)
		{
			if(GUI.Button(new Rect((Screen.width - Screen.width*0.2f)/2, Screen.height*0.4f, Screen.width*0.2f, Screen.width*0.2f*277.0f/320.0f),string.Empty, button2))
			{
				audio.PlayOneShot(buttonSound, buttonSound_f/300);
				PlayerPrefs.SetInt("Level_Unlock",2);
				Application.LoadLevel("loadingScene");
			}
		}
		else if(PlayerPrefs.GetInt("Level_Unlocked_2") != 2)
			GUI.Button(new Rect((Screen.width - Screen.width*0.2f)/2, Screen.height*0.4f, Screen.width*0.2f, Screen.width*0.2f*277.0f/320.0f),string.Empty, button3);
		// Its click result is ignored, so pressing it does nothing.
		GUI.Button(new Rect((Screen.width - Screen.width*0.2f)/2 + Screen.width*0.25f, Screen.height*0.4f, Screen.width*0.2f, Screen.width*0.2f*277.0f/320.0f),string.Empty, button4);


	}
}
