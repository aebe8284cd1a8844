using UnityEngine;

public class GarageCar_Script : MonoBehaviour {
	
	/// <summary>
	/// Set when a car reaches the first target; the garage buttons clear it to drive on.
	/// </summary>
	public static bool freezeCar;
	public float speed = 10f;
	
	void Update () {
		if(!freezeCar){
			transform.Translate(Vector3.forward * speed * Time.deltaTime);
		}
	}
}
