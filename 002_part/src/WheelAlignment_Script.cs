/*
 * Keeps a visible wheel model in line with its WheelCollider each frame. A downward raycast sets
 * the wheel's height, and the collider's steer angle and accumulated spin set its rotation. A
 * sideways slip above 2 spawns an optional prefab near the contact point.
 */
using System;
using UnityEngine;

[Serializable]
public class WheelAlignment_Script : MonoBehaviour
{
    public WheelCollider CorrespondingCollider;
    public GameObject SlipPrefab;

    private float RotationValue;

    public virtual void Update()
    {
        RaycastHit hit = new RaycastHit();
        // The collider center is local to the collider, so it is moved into world space before the
        // ray starts there.
        Vector3 wheelCenter = CorrespondingCollider.transform.TransformPoint(CorrespondingCollider.center);

        // Cast a ray downwards from wheel collider center
        if (Physics.Raycast(wheelCenter, -CorrespondingCollider.transform.up, out hit, CorrespondingCollider.suspensionDistance + CorrespondingCollider.radius))
            // update wheel pos (y-axis)
            transform.position = hit.point + CorrespondingCollider.transform.up * CorrespondingCollider.radius;
        else
            transform.position = wheelCenter - CorrespondingCollider.transform.up * CorrespondingCollider.suspensionDistance;

        // update wheel rot (x & z axis)
        transform.rotation = CorrespondingCollider.transform.rotation * Quaternion.Euler(RotationValue, CorrespondingCollider.steerAngle, 0f);
        // rpm times 6 turns revolutions per minute into degrees per second (360/60). For example,
        // 100 rpm over a 0.02 s frame adds 12 degrees. The rotation above still uses the value
        // from before this addition.
        RotationValue += CorrespondingCollider.rpm * 6f * Time.deltaTime;

        WheelHit CorrespondingGroundHit = new WheelHit();
        CorrespondingCollider.GetGroundHit(out CorrespondingGroundHit);

        // If the wheel is skidding, instantiate slip prefab (if assigned)
        if (!(Mathf.Abs(CorrespondingGroundHit.sidewaysSlip) <= 2f))
            if (SlipPrefab)
                UnityEngine.Object.Instantiate(SlipPrefab, CorrespondingGroundHit.point + new Vector3(0f, 1f, 1f), Quaternion.identity);
    }
}
