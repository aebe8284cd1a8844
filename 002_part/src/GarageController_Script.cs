/*
 * Runs the car garage screen, where one car at a time is shown from a row of up to six and the
 * player steps through them. Next and Previous activate the neighbouring car and turn the collider
 * on targetArray[0] into a trigger. GarageTarget1Controller_Script and
 * GarageTarget2Controller_Script1 then set the static flags this class reads on collision:
 * isNotDisableFunction lets the arrows work again, and setTriggerOFF makes Update hide the car
 * that was left. The chosen car is kept one-based in PlayerPrefs under SelectedPlayerCar, and Race
 * or Back leave the scene.
 */
using UnityEngine;

public class GarageController_Script : MonoBehaviour {
	
	/// <summary>
	/// Reference canvas size; OnGUI scales every Rect from 1024x768 to the real screen.
	/// </summary>
	private float originalWidth = 1024f;
	private float originalHeight = 768f;
	private Vector3 scale;
	
	public GUISkin skin;
	/// <summary>
	/// One-based position of the shown car, kept between 1 and 6 by the button guards; the array
	/// index is carsButtonCounter-1.
	/// </summary>
	int carsButtonCounter = 1;
	public GameObject[] grageCarsArray;
	public GameObject[] targetArray;
	/// <summary>
	/// True after Next and false after Previous; it tells Update whether the car to hide sits below
	/// or above the current index.
	/// </summary>
	bool isNext;
	/// <summary>
	/// Static, so it outlives scene loads. GarageTarget1Controller_Script sets it on collision, and
	/// a switch clears it here, which blocks a second Next or Previous until that collision happens
	/// again.
	/// </summary>
	public static bool isNotDisableFunction;
	
	public GUIStyle nextButtonStyle;
	public GUIStyle previousButtonStyle;
	public GUIStyle backButtonStyle;
	public GUIStyle raceButtonStyle;
	
	public AudioClip buttonSound;
	public float buttonSound_f;
	
	public AudioSource bgSoundsource;
	public AudioClip bgSound;
	public float bgMusic_f;
	
	
	void Start () {
		
		// Sound settings are stored as 0 to 300, so dividing by 300 gives a 0 to 1 volume; a
		// stored 150 plays at 0.5.
		bgMusic_f = PlayerPrefs.GetInt("progressBarWidth_Sound");
		bgSoundsource.loop=true;
		bgSoundsource.clip=bgSound;
		bgSoundsource.volume=bgMusic_f/300;
		bgSoundsource.Play();
		
		if(PlayerPrefs.HasKey("SelectedPlayerCar")){
			
			// A stored value must lie in 1 to 6, and grageCarsArray must hold at least six cars,
			// or this lookup goes out of range.
			carsButtonCounter=PlayerPrefs.GetInt("SelectedPlayerCar");
			grageCarsArray[carsButtonCounter-1].SetActive(true);
		}else{
			carsButtonCounter=1;	
			grageCarsArray[carsButtonCounter-1].SetActive(true);
			PlayerPrefs.SetInt("SelectedPlayerCar",carsButtonCounter);
		}
		
		// Static flags keep their values from an earlier visit, so both are reset before any
		// button is shown.
		isNotDisableFunction=false;
		GarageTarget2Controller_Script1.setTriggerOFF=false;
		
		
	}
	
	// Update is called once per frame
	void Update () {
		// The flag stays set until the next button press clears it, so these writes repeat on
		// every frame in between.
		if(GarageTarget2Controller_Script1.setTriggerOFF){
			targetArray[0].collider.isTrigger=false;
			
			// After Next the counter was already raised, so the car left behind is at counter-2:
			// going from 2 to 3 hides index 1. After Previous it is at counter: going from 3 to 2
			// hides index 2.
			if(isNext){
				// The left car is moved back to a fixed local position before it is switched off,
				// so it starts from there when shown again.
				grageCarsArray[(carsButtonCounter-2)].transform.localPosition=new Vector3(-29.47121f,-11.43495f,-79.96838f);	
				grageCarsArray[(carsButtonCounter-2)].SetActive(false);
				PlayerPrefs.SetInt("SelectedPlayerCar",carsButtonCounter);
			}else{
				grageCarsArray[carsButtonCounter].transform.localPosition=new Vector3(-29.47121f,-11.43495f,-79.96838f);	
				grageCarsArray[carsButtonCounter].SetActive(false);
				PlayerPrefs.SetInt("SelectedPlayerCar",carsButtonCounter);
			}
		}
	
	}
	
	void OnGUI() {
		
		// On a 2048x1536 screen both factors are 2, so the Race button at 672,672 is drawn at
		// 1344,1344.
		scale.x = Screen.width/originalWidth; // calculate hor scale
		scale.y = Screen.height/originalHeight; // calculate vert scale
		scale.z = 1;
		
		var svMat = GUI.matrix; // save current matrix
		// substitute matrix - only scale is altered from standard
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
		
		GUI.skin = skin;
		GUI.skin.button.fontSize=30;
		
		// The current car is saved again before loading, and GarageCar_Script.freezeCar is cleared
		// on the way out.
		if(GUI.Button(new Rect(672,672,352,96),string.Empty,raceButtonStyle)) {
			
			buttonSound_f = PlayerPrefs.GetInt("progressBarWidth_FX");
			gameObject.audio.PlayOneShot(buttonSound, buttonSound_f/300);
			
			PlayerPrefs.SetInt("SelectedPlayerCar",carsButtonCounter);
			
			GarageCar_Script.freezeCar=false;
			Application.LoadLevel("LevelSelection");
		} 
		
		if(GUI.Button(new Rect(-130,672,452,96),string.Empty,backButtonStyle)){
			buttonSound_f = PlayerPrefs.GetInt("progressBarWidth_FX");
			gameObject.audio.PlayOneShot(buttonSound, buttonSound_f/300);
			GarageCar_Script.freezeCar=false;
			Application.LoadLevel("mainMenuScene");
		}
		
		// The counter check before GUI.Button hides the Next arrow on the last car. The click
		// sound plays on every press, but the switch only runs once a collision has set
		// isNotDisableFunction.
		if((carsButtonCounter<6) && GUI.Button(new Rect(920,320,74,108),string.Empty,nextButtonStyle)) {
			buttonSound_f = PlayerPrefs.GetInt("progressBarWidth_FX");
			gameObject.audio.PlayOneShot(buttonSound, buttonSound_f/300);
			if((carsButtonCounter<6) && isNotDisableFunction){	
				
				// Each case does the same work: show the car at index counter, one past the
				// current one, arm the trigger on targetArray[0], lock the arrows and raise the
				// counter.
				switch (carsButtonCounter) {
				case 1:
					GarageCar_Script.freezeCar=false;
					GarageTarget2Controller_Script1.setTriggerOFF=false;
					targetArray[0].collider.isTrigger=true;
					grageCarsArray[carsButtonCounter].SetActive(true);
					isNext=true;
					isNotDisableFunction=false;
					carsButtonCounter++;
					break;
				case 2:
					GarageCar_Script.freezeCar=false;
					GarageTarget2Controller_Script1.setTriggerOFF=false;
					targetArray[0].collider.isTrigger=true;
					grageCarsArray[carsButtonCounter].SetActive(true);
					isNext=true;
					isNotDisableFunction=false;
					carsButtonCounter++;
					break;
				case 3:
					GarageCar_Script.freezeCar=false;
					GarageTarget2Controller_Script1.setTriggerOFF=false;
					targetArray[0].collider.isTrigger=true;
					grageCarsArray[carsButtonCounter].SetActive(true);
					isNext=true;
					isNotDisableFunction=false;
					carsButtonCounter++;
					break;
				case 4:
					GarageCar_Script.freezeCar=false;
					GarageTarget2Controller_Script1.setTriggerOFF=false;
					targetArray[0].collider.isTrigger=true;
					grageCarsArray[carsButtonCounter].SetActive(true);
					isNext=true;
					isNotDisableFunction=false;
					carsButtonCounter++;
					break;
				case 5:
					GarageCar_Script.freezeCar=false;
					GarageTarget2Controller_Script1.setTriggerOFF=false;
					targetArray[0].collider.isTrigger=true;
					grageCarsArray[carsButtonCounter].SetActive(true);
					isNext=true;
					isNotDisableFunction=false;
					carsButtonCounter++;
					break;
				case 6:
					GarageCar_Script.freezeCar=false;
					GarageTarget2Controller_Script1.setTriggerOFF=false;
					targetArray[0].collider.isTrigger=true;
					grageCarsArray[carsButtonCounter].SetActive(true);
					isNext=true;
					isNotDisableFunction=false;
					carsButtonCounter++;
					break;
				}
			}
		}
		
		
		// Mirror of Next: the arrow is hidden on the first car, and each case shows the car at
		// counter-2, one before the current one, then lowers the counter.
		if((carsButtonCounter>1)  && GUI.Button(new Rect(30,320,74,108),string.Empty,previousButtonStyle))
		{
			buttonSound_f = PlayerPrefs.GetInt("progressBarWidth_FX");
			gameObject.audio.PlayOneShot(buttonSound, buttonSound_f/300);
			if((carsButtonCounter>1) && isNotDisableFunction)
			{
				switch (carsButtonCounter) {
				case 2:
					GarageCar_Script.freezeCar=false;
					GarageTarget2Controller_Script1.setTriggerOFF=false;
					targetArray[0].collider.isTrigger=true;
					grageCarsArray[(carsButtonCounter-2)].SetActive(true);
					isNext=false;
					isNotDisableFunction=false;
					carsButtonCounter--;
					break;
				case 3:
					GarageCar_Script.freezeCar=false;
					GarageTarget2Controller_Script1.setTriggerOFF=false;
					targetArray[0].collider.isTrigger=true;
					grageCarsArray[(carsButtonCounter-2)].SetActive(true);
					isNext=false;
					isNotDisableFunction=false;
					carsButtonCounter--;
					break;
				case 4:
					GarageCar_Script.freezeCar=false;
					GarageTarget2Controller_Script1.setTriggerOFF=false;
					targetArray[0].collider.isTrigger=true;
					grageCarsArray[(carsButtonCounter-2)].SetActive(true);
					isNext=false;
					isNotDisableFunction=false;
					carsButtonCounter--;
					break;
				case 5:
					GarageCar_Script.freezeCar=false;
					GarageTarget2Controller_Script1.setTriggerOFF=false;
					targetArray[0].collider.isTrigger=true;
					grageCarsArray[(carsButtonCounter-2)].SetActive(true);
					isNext=false;
					isNotDisableFunction=false;
					carsButtonCounter--;
					break;
				case 6:
					GarageCar_Script.freezeCar=false;
					GarageTarget2Controller_Script1.setTriggerOFF=false;
					targetArray[0].collider.isTrigger=true;
					grageCarsArray[(carsButtonCounter-2)].SetActive(true);
					isNext=false;
					isNotDisableFunction=false;
					carsButtonCounter--;
					break;
				}
			}
		}
		
		// GUI.matrix is shared by all OnGUI code, so the saved matrix is put back.
		GUI.matrix = svMat; // restore matrix
	}
}
