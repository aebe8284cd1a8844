/*
 * Forms a chain of waypoints, each linked to the next, for a follower that passes in its position
 * and gets back the next waypoint's position once it is within 6 units of this one. Awake stores
 * the waypoint flagged as start in a static field shared by every instance.
 */
using System;
using UnityEngine;

[Serializable]
public class WayPoint2 : MonoBehaviour
{
    [NonSerialized]
    public static WayPoint2 start;

    public WayPoint2 next;

    public bool isStart;

    public virtual Vector3 CalculateTargetPosition(Vector3 position)
    {
        // Example: a follower 4 units away gets the next waypoint's position, and one 7 units away
        // gets this waypoint's own position.
        return Vector3.Distance(transform.position, position) < 6f ? next.transform.position : transform.position;
    }

    public virtual Quaternion CalculateTargetRotation(Vector3 position)
    {
        return next.transform.rotation;
    }

    public virtual Quaternion CalculateTargetRotation2(Vector3 position)
    {
        return next.transform.rotation;
    }

    public virtual void Awake()
    {
        if (isStart)
        {
            start = this;
        }
    }

    public virtual void OnDrawGizmos()
    {
        Gizmos.DrawIcon(transform.position, "Waypoint.tif");
    }

    public virtual void OnDrawGizmosSelected()
    {
        if (next)
        {
            Gizmos.color = Color.green;
            Gizmos.DrawLine(transform.position, next.transform.position);
        }
    }

    public virtual Vector3 CalculatePosition(Vector3 position)
    {
        return next.transform.position;
    }

    public virtual Vector3 CalPosition()
    {
        return next.transform.position;
    }
}
