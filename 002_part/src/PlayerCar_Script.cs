/*
 * Moves the player's car with the arrow keys, translating and turning it directly at fixed rates
 * per second, and passes each "checkpoints" trigger it enters to the shared lap rule with the
 * player's counters.
 */
using UnityEngine;

public class PlayerCar_Script : MonoBehaviour {
	
	/// <summary>
	/// Set while paused and once the race is over.
	/// </summary>
	public static bool disableControls;
	public float speed = 20f;
	public float turnSpeed = 45f;
	
	void Start () {
		// Statics outlive a scene reload.
		disableControls = false;
	}
	
	void Update () {
		if(disableControls)
			return;
		// Up and Down held together cancel out, and Left and Right do the same.
		if(Input.GetKey(KeyCode.UpArrow))
			transform.Translate(Vector3.forward * speed * Time.deltaTime);
		if(Input.GetKey(KeyCode.DownArrow))
			transform.Translate(-Vector3.forward * speed * Time.deltaTime);
		if(Input.GetKey(KeyCode.LeftArrow))
			transform.Rotate(0, -turnSpeed * Time.deltaTime, 0);
		if(Input.GetKey(KeyCode.RightArrow))
			transform.Rotate(0, turnSpeed * Time.deltaTime, 0);
	}
	
	void OnTriggerEnter(Collider other) {
		if(other.gameObject.tag == "checkPoints")
			SortingGO_Script.countCheckPoint(other.gameObject, ref carsController_Script.player_checkPoint, ref carsController_Script.player_lapCount);
	}
}
