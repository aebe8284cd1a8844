/*
 * Places minimap markers for the player and three stars by copying each tagged object's x position
 * onto its marker. In Start, stars already flagged in GamePlayDesign.isStar are hidden and their
 * references set to null. Each frame, Update moves the player marker and hides every star marker
 * whose reference is null.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckPointMap : MonoBehaviour
{
    Transform Player;
    Transform star1, star2, star3;
    public Transform MPlayer, MStar1, Mstar2, Mstar3;

    // Use this for initialization
    void Start()
    {
        Player = GameObject.FindGameObjectWithTag("BikeBody").transform;
        star1 = GameObject.FindGameObjectWithTag("star1").transform;
        star2 = GameObject.FindGameObjectWithTag("star2").transform;
        star3 = GameObject.FindGameObjectWithTag("star3").transform;

        // Only x is copied, so each marker keeps its own y and z and moves along a single axis;
        // star markers are placed once here and never moved again.
        MPlayer.position = new Vector3(Player.position.x, MPlayer.position.y, MPlayer.position.z);
        MStar1.position = new Vector3(star1.position.x, MStar1.position.y, MStar1.position.z);
        Mstar2.position = new Vector3(star2.position.x, Mstar2.position.y, Mstar2.position.z);
        Mstar3.position = new Vector3(star3.position.x, Mstar3.position.y, Mstar3.position.z);

        if (GamePlayDesign.isStar[0] == true)
        {
            star1.gameObject.SetActive(false);
            // Setting the reference to null is the signal Update reads to hide the matching map
            // marker.
            star1 = null;
        }
        if (GamePlayDesign.isStar[1] == true)
        {
            star2.gameObject.SetActive(false);
            star2 = null;
        }
        if (GamePlayDesign.isStar[2] == true)
        {
            star3.gameObject.SetActive(false);
            star3 = null;
        }
    }

    // Update is called once per frame
    void Update()
    {
        MPlayer.position = new Vector3(Player.position.x, MPlayer.position.y, MPlayer.position.z);
        // Unity's == null is also true for a destroyed object, so a star destroyed during play
        // hides its marker here too.
        if (star1 == null)
            MStar1.gameObject.SetActive(false);
        if (star2 == null)
            Mstar2.gameObject.SetActive(false);
        if (star3 == null)
            Mstar3.gameObject.SetActive(false);
    }    
}
