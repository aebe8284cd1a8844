/*
 * Each frame moves this object to the target's x and y while keeping its own depth z.
 */
using System;
using UnityEngine;

[Serializable]
public class CameraFollow2DJS : MonoBehaviour
{
    public Transform target;

    private Transform cam;

    public virtual void Start()
    {
        cam = transform;
    }

    public virtual void Update()
    {
        cam.position = new Vector3(target.position.x, target.position.y, cam.position.z);
    }
}
