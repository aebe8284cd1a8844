/*
 * Picks a random amplitude and frequency once in Start. Each frame the enabled axes get a local
 * offset of sin(turb × time) × amp, so the object sways back and forth.
 */
using UnityEngine;
using System;

public class PPFXRandomPosition : MonoBehaviour {
	
	public Vector2 amplitude;
	public Vector2 turbulence;
	
	public bool xAxis;
	public bool yAxis;
	
	private Transform target;
	private float amp;
	private float turb;
	
	void Start () {
		target = transform;
		amp = UnityEngine.Random.Range(amplitude.x, amplitude.y);
		turb = UnityEngine.Random.Range(turbulence.x, turbulence.y);
	}
	
	void Update () {
		// The offset is applied on every frame rather than set as a position, so it acts like a
		// velocity that swings in sign.
		if(xAxis) transform.Translate(Vector3.right * Mathf.Sin(turb * Time.time) * amp);
		if(yAxis) transform.Translate(Vector3.up    * Mathf.Sin(turb * Time.time) * amp);
		transform.LookAt(target.transform.position);
	}
}
