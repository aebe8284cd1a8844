using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class PPFXPhysicForce : MonoBehaviour {
	
	private Collider[] colliders;
	public float radius = 10f;
	public float force = 10f;
	public float delay = 0.2f;
	
	void Start () {
		// Targets are gathered at Start. Bodies that enter the radius during the delay are not
		// pushed.
		colliders = Physics.OverlapSphere(transform.position, radius);
		StartCoroutine(Explode());
	}
	
	private IEnumerator Explode(){
		// Force lands after delay seconds (0.2 by default), in scaled time.
		yield return new WaitForSeconds(delay);
		for(int i = 0; i<colliders.Length; i++){
			//Get a reference.
			Rigidbody _rb = colliders[i].GetComponent<Rigidbody>();
			
			//If the object have a rigidbody add a explosion force to it.
			if(_rb!=null)
				//Require function "AddExplosionForce" - VERY USEFULL
			_rb.AddExplosionForce(force, transform.position, radius, new Vector3(UnityEngine.Random.Range(-3,3), UnityEngine.Random.Range(-3,3), UnityEngine.Random.Range(-3,3)), ForceMode.Impulse);
		}
		yield return null;
	}
}
