/*
 * An enemy car follows a ring of WayPoint2 objects starting at WayPoint2.start. Each frame it
 * turns toward the target the current waypoint gives and drives forward at its speed, which is
 * halved within 5 units of the player's car once one has been supplied. Each "checkpoints" trigger
 * it enters goes to SortingGO_Script.countCheckPoint along with the static checkpoint and lap
 * counters that enemyNumber picks.
 */
using UnityEngine;

public class AI_Script : MonoBehaviour {
	
	/// <summary>
	/// Which enemy this car is, 1 to 5, for its checkpoint and lap counts in carsController_Script.
	/// </summary>
	public int enemyNumber = 1;
	public float speed = 20f;
	GameObject playerCar;
	WayPoint2 wayPoint;
	
	void Start () {
		// Update uses wayPoint with no null check, so WayPoint2.start must be set before the first
		// frame.
		wayPoint = WayPoint2.start;
	}
	
	/// <summary>
	/// Being private, this is reachable from other objects only by message; until one arrives,
	/// playerCar stays null and the car never slows.
	/// </summary>
	void getPlayerCar(GameObject car) {
		playerCar = car;
	}
	
	void Update () {
		Vector3 target = wayPoint.CalculateTargetPosition(transform.position);
		// The car moves on only when the computed target is exactly the next waypoint's position.
		if(target == wayPoint.next.transform.position)
			wayPoint = wayPoint.next;
		// The car's own height replaces the target's, so the car turns about the vertical axis
		// only.
		transform.LookAt(new Vector3(target.x, transform.position.y, target.z));
		// Half speed while close to the player's car.
		float currentSpeed = speed;
		if(playerCar && Vector3.Distance(transform.position, playerCar.transform.position) < 5f)
			currentSpeed = speed / 2;
		transform.Translate(Vector3.forward * currentSpeed * Time.deltaTime);
	}
	
	void OnTriggerEnter(Collider other) {
		if(other.gameObject.tag != "checkPoints")
			return;
		// An enemyNumber outside 1 to 5 matches no case, so that car's checkpoint passes are never
		// counted.
		switch (enemyNumber) {
		case 1: SortingGO_Script.countCheckPoint(other.gameObject, ref carsController_Script.enemy1_checkPoint, ref carsController_Script.enemy1_lapCount); break;
		case 2: SortingGO_Script.countCheckPoint(other.gameObject, ref carsController_Script.enemy2_checkPoint, ref carsController_Script.enemy2_lapCount); break;
		case 3: SortingGO_Script.countCheckPoint(other.gameObject, ref carsController_Script.enemy3_checkPoint, ref carsController_Script.enemy3_lapCount); break;
		case 4: SortingGO_Script.countCheckPoint(other.gameObject, ref carsController_Script.enemy4_checkPoint, ref carsController_Script.enemy4_lapCount); break;
		case 5: SortingGO_Script.countCheckPoint(other.gameObject, ref carsController_Script.enemy5_checkPoint, ref carsController_Script.enemy5_lapCount); break;
		}
	}
}
