/*
 * On any collision, tells the garage controller to hide the car that was left.
 */
using UnityEngine;

public class GarageTarget2Controller_Script1 : MonoBehaviour {
	
	public static bool setTriggerOFF;
	
	void OnCollisionEnter(Collision other){
	setTriggerOFF=true;	
	}
}
