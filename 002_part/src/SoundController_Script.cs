using UnityEngine;

public class SoundController_Script : MonoBehaviour {
	
	/// <summary>
	/// Effects and loop volumes, 0 to 300 like the saved volumes; the pause screen sets them.
	/// </summary>
	public static float EVolume;
	public static float LVolume;
	public AudioSource ESoundsource;
	public AudioSource LSoundsource;
	
	void Start () {
		EVolume = PlayerPrefs.GetInt("progressBarWidth_FX");
		LVolume = 0;
	}
	
	void Update () {
		ESoundsource.volume = EVolume/300;
		LSoundsource.volume = LVolume/300;
	}
}
