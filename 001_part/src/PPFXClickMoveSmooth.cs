/*
 * On a left click, casts a ray from the main camera. If it hits a collider with the tag in tagName
 * and no move is running, a coroutine glides this object toward the hit point on the y = 0 plane.
 * The move stops once the object is within radius.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PPFXClickMoveSmooth : MonoBehaviour {
	private float dist;
	private bool anim;
	public float speed = 5f;
	public string tagName = "plane";
	private float radius = 2f;

	void Update(){
		if(Input.GetMouseButtonDown(0)) {
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit)) {
				if(hit.collider.tag == tagName) {
					// The anim flag keeps a second coroutine from starting, so clicks during a
					// move are ignored.
					if(!anim) {
						dist = Vector3.Distance(transform.position, hit.point);
						anim = true;
						StartCoroutine(Move(hit.point));
					}
				}
			}
		}
	}
	
	private IEnumerator Move(Vector3 _newPos){
		// The target is flattened to y = 0, while the first distance check uses the unflattened
		// hit point.
		_newPos = new Vector3(_newPos.x, 0f, _newPos.z);
		Vector3 velocity = Vector3.zero;
		// Stops within 2 units, so the object never quite reaches the clicked point.
		while( dist > radius ){
			float step = 1f / speed; // smooth time: the higher the speed, the sooner it arrives
			transform.position = Vector3.SmoothDamp(transform.position, _newPos, ref velocity, step);
			dist = Vector3.Distance(transform.position, _newPos);
			yield return null;
		}
		anim = false;
	}
}
