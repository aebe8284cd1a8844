using UnityEngine;

/// <summary>
/// Drives one bike from the touch buttons that GamePlayDesign sets; when the saved "control" is
/// "true", tilt leans it in place of the lean buttons. The track runs along +x.
/// </summary>
public class Motorcycle_Controller : MonoBehaviour
{
    public static bool crash;
    public bool isAccBtn, isBrakeBtn, isLeftBtn, isRightBtn, isJump, isNos;
    public bool accelerate;
    public Rigidbody body;
    public float accelerationForce = 20f;
    public float brakeForce = 20f;
    public float leanSpeed = 90f;
    public float jumpForce = 5f;
    public float nosForce = 10f;

    void Start()
    {
        // Static, so it outlives the scene reload of continue and restart.
        crash = false;
        if (body == null)
        {
            body = GetComponent<Rigidbody>();
        }
    }

    void FixedUpdate()
    {
        if (crash || BodyTrigger.finish)
        {
            return;
        }
        accelerate = isAccBtn;
        if (accelerate)
        {
            body.AddForce(new Vector3(accelerationForce, 0, 0));
        }
        if (isBrakeBtn)
        {
            body.AddForce(new Vector3(-brakeForce, 0, 0));
        }
        float lean;
        if (PlayerPrefs.GetString("control") == "true")
        {
            lean = -Input.acceleration.x;
        }
        else
        {
            lean = (isLeftBtn ? 1 : 0) - (isRightBtn ? 1 : 0);
        }
        transform.Rotate(0, 0, lean * leanSpeed * Time.deltaTime);
        if (isJump)
        {
            body.AddForce(new Vector3(0, jumpForce, 0), ForceMode.Impulse);
            isJump = false;
        }
        if (isNos)
        {
            body.AddForce(new Vector3(nosForce, 0, 0), ForceMode.Impulse);
            isNos = false;
        }
    }
}
