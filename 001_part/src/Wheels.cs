/*
 * Gives each wheel its reactions to level objects. While the wheel is inside a "fan" or "fan2"
 * trigger, it pushes the parent Motorcycle_Controller's body every physics step. Pipes turn
 * see-through while the bike rides through them, and "Ground" blocks with a Rigidbody are released
 * and removed after contact. Star triggers are collected into GamePlayDesign.isStar and
 * BodyTrigger.Star.
 */
using UnityEngine;
using System.Collections;

public class Wheels : MonoBehaviour {


    public Material pipeOrigMat;
    public Material pipeTranMat;
    /// <summary>
    /// Set on entering and cleared on leaving the matching fan trigger; FixedUpdate reads them.
    /// </summary>
    bool isFanOn = false;
    bool isFanOn2 = false;
    // Use this for initialization
    void Start () {
        isFanOn = false;
    }
	
	// Update is called once per frame
	void Update () {
	
	}


    void FixedUpdate()
    {
        if(isFanOn)
        {
            // Each physics step inside a fan adds an upward impulse of 1, plus 0.1 forward while
            // accelerating.
            float forwardPush = 0;
            if (transform.parent.GetComponent<Motorcycle_Controller>().accelerate)
            {
                forwardPush = .1f;
            }
            else
            {
                forwardPush = 0;
            }
            transform.parent.GetComponent<Motorcycle_Controller>().body.AddForce(new Vector3(forwardPush, 1, 0), ForceMode.Impulse);
        }
        if (isFanOn2)
        {
            // fan2 pushes back along -x with an impulse of 10 per step, far stronger than the
            // fan's lift.
            transform.parent.GetComponent<Motorcycle_Controller>().body.AddForce(new Vector3(-10, 0,0 ), ForceMode.Impulse);
        }
    }
    
    void OnCollisionEnter(Collision obj)
    {
        
        if (obj.gameObject.tag == "Ground")
        {
            // Ground without a Rigidbody is left alone.
            if(obj.gameObject.GetComponent<Rigidbody>()==null)
            {
                return;
            }
            StartCoroutine(unfreezeRigidbody(obj.gameObject.GetComponent<Rigidbody>()));
        }
    }

    void OnTriggerEnter(Collider obj)
    {
        if (obj.gameObject.tag == "pipe")
        {
            obj.gameObject.GetComponent<Renderer>().material = pipeTranMat;
        }
        if(obj.gameObject.tag == "fan")
        {
            isFanOn = true;
            print("sadncjka");
        }
        if (obj.gameObject.tag == "fan2")
        {
            isFanOn2 = true;
            print("sadncjka");
        }
        // Each star is hidden and destroyed as it is collected, so it can only add to
        // BodyTrigger.Star once, even when both wheels touch it in the same step.
        if ((obj.gameObject.tag == "star1" || obj.gameObject.tag == "star2" || obj.gameObject.tag == "star3") && obj.gameObject.activeSelf)
        {
            // Plays the first child of AudioSources and moves the single CoinSmoke particle system
            // onto the star.
            GameObject.Find("AudioSources").transform.GetChild(0).GetComponent<AudioSource>().Play(); 
            GameObject coinSmoke = GameObject.Find("CoinSmoke");
            coinSmoke.transform.position = obj.transform.position;
            coinSmoke.GetComponent<ParticleSystem>().Play();
            if(obj.gameObject.tag == "star1")
            {
                GamePlayDesign.isStar[0] = true;
                print(GamePlayDesign.isStar[0]);
            }
            if (obj.gameObject.tag == "star2")
            {
                GamePlayDesign.isStar[1] = true;
                print(GamePlayDesign.isStar[1]);
            }
            if (obj.gameObject.tag == "star3")
            {
                GamePlayDesign.isStar[2] = true;
                print(GamePlayDesign.isStar[2]);
            }
            obj.gameObject.SetActive(false);
            Destroy(obj.gameObject);
            BodyTrigger.Star++;
        }
    }

    void OnTriggerExit(Collider obj)
    {
        // Either wheel makes a pipe transparent, but only the object named "rear wheel" restores
        // its material, so the pipe stays see-through until the rear wheel leaves it.
        if (obj.gameObject.tag == "pipe" && gameObject.name == "rear wheel")
        {
            obj.gameObject.GetComponent<Renderer>().material = pipeOrigMat;
        }
        if (obj.gameObject.tag == "fan")
        {
            isFanOn = false;
        }
        if (obj.gameObject.tag == "fan2")
        {
            isFanOn2 = false;
        }
    }
    IEnumerator unfreezeRigidbody(Rigidbody obj)
    {
        // After 0.35 s the block loses its drag and all constraints so it falls, and it is
        // destroyed 2 s later.
        yield return new WaitForSeconds(.35f);
        // Touched again just before it went, the block may be gone by now.
        if (obj == null) yield break;
        obj.drag = 0;
        obj.angularDrag = 0;

        obj.constraints = RigidbodyConstraints.None;
        Destroy(obj.gameObject, 2);
    }

}
