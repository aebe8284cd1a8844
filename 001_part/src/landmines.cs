/*
 * Acts as a landmine trigger: anything whose tag contains "Player" sets
 * Motorcycle_Controller.crash, shows child 0, destroys child 1 after 0.25 s and calls
 * GamePlayDesign.LevelFail.
 */
using UnityEngine;

public class landmines : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider obj)
    {
        if(obj.gameObject.tag.Contains("Player"))
        {
            Motorcycle_Controller.crash = true;
            transform.GetChild(0).gameObject.SetActive(true);
            
            Destroy(gameObject.transform.GetChild(1).gameObject, .25f);
            GameObject.FindGameObjectWithTag("scripts").GetComponent<GamePlayDesign>().LevelFail();
            // The explosion sound restarts only when it is not already playing.
            if(!GameObject.Find("AudioSources").transform.GetChild(1).GetComponent<AudioSource>().isPlaying)
            {
                GameObject.Find("AudioSources").transform.GetChild(1).GetComponent<AudioSource>().Play(); 

            }
        }
    }
}
