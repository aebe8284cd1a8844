using UnityEngine;

/// <summary>
/// On the bike's body: holds the run's star count, which Wheels adds to, and reacts to the
/// checkpoint and the finish.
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
