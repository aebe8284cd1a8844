/*
 * Destroys its own GameObject after time seconds; the wait uses scaled time, so a paused game
 * delays it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PPFXCountdownDestruct : MonoBehaviour {
	
	public float time;
	
	void Start () {
		StartCoroutine(StartCountdown());
	}
	
	private IEnumerator StartCountdown(){
		yield return new WaitForSeconds(time);
		Destroy(gameObject);
	}
}
