using UnityEngine;

public class MoreGamesController_Script : MonoBehaviour {

	private float originalWidth = 1024f;
	private float originalHeight = 768f;
	private Vector3 scale;
	public GUISkin skin;
	
	// Use this for initialization
	void Start () {
	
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
		
		
		// The button sits 120 canvas units above the bottom edge, at y 648 on the 768-high canvas.
		if(GUI.Button(new Rect(100,originalHeight-120,100,100), "Back")) {
			
				Application.LoadLevel("mainMenuScene");
			
		} 
		GUI.matrix = svMat; // restore matrix
	}
}
