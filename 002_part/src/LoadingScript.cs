/*
 * Waits a level-dependent number of frames, then loads the gameplay scene chosen by the
 * Level_Unlock setting; any value other than 1 or 2 loads nothing.
 */
using UnityEngine;
using System.Collections;

public class LoadingScript : MonoBehaviour {
	// Use this for initialization
	void Start () {
		if(PlayerPrefs.GetInt("Level_Unlock")==1){
			StartCoroutine("loadingsc1");
		}else if(PlayerPrefs.GetInt("Level_Unlock")==2){
			StartCoroutine("loadingsc2");
		}
	}
	
	IEnumerator loadingsc1() {

		int frames=0;
		// Counts from 0 to 150 inclusive, so the coroutine yields WaitForSeconds(0) 151 times,
		// each about one frame.
		while(frames<=150){
			
			yield return new WaitForSeconds(0);
			frames++;
		}
		
		Application.LoadLevel("gamePlayScene");
	}
	
	IEnumerator loadingsc2() {

		int frames=0;
		while(frames<=120){
			
			yield return new WaitForSeconds(0);
			frames++;
		}
		Application.LoadLevel("gamePlayScene2");
	}
}
