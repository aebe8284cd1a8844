/*
 * Fades the light's intensity linearly from 1 to 0 over fadeTime seconds, starting from Start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PPFXLightFlare : MonoBehaviour {
	
	public Light li;
	public float fadeTime;
	
	private float t;
	
	void Start () {
		StartCoroutine(Fade());
	}
	
	private IEnumerator Fade(){
		t = 0f;
		while ( t < fadeTime ) {
			t += Time.deltaTime;
			// On the last frame t/fadeTime can pass 1; Lerp clamps it, so the intensity ends at 0.
			li.intensity = Mathf.Lerp(1f, 0f, t/fadeTime);
			yield return null;
		}
	}
}
