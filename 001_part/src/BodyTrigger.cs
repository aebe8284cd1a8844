using UnityEngine;

/// <summary>
/// On the bike's body: counts the stars of the run and reacts to the checkpoint and the finish.
/// </summary>
public class BodyTrigger : MonoBehaviour
{
    public static int Star;
    public static bool finish;

    void Start()
    {
        finish = false;
    }

    void OnTriggerEnter(Collider obj)
    {
        if (obj.gameObject.tag == "Finish" && !finish)
        {
            finish = true;
            GamePlayDesign.Instance.LevelComplete();
        }
        if (obj.gameObject.tag == "CheckPoint")
        {
            // Continue then respawns here.
            GamePlayDesign.isCheckPointCollected = true;
            GamePlayDesign.CheckPoints = obj.transform.position.x;
        }
    }
}
