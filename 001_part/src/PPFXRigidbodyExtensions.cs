/*
 * Adds AddExplosionForce overloads to Rigidbody. The shorter overloads pass a zero origin offset
 * and ForceMode.Force down to the full overload, which pushes the body only when it lies within
 * the radius of the centre.
 */
using UnityEngine;

public static class PPFXRigidbodyExtensions
{
    public static void AddExplosionForce(this Rigidbody body, float explosionForce, Vector3 explosionRadiusCenter, float explosionRadius)
    {
        body.AddExplosionForce(explosionForce, explosionRadiusCenter, explosionRadius, new Vector3(0, 0, 0));
    }
    public static void AddExplosionForce(this Rigidbody body, float explosionForce, Vector3 explosionRadiusCenter, float explosionRadius, Vector3 explosionOriginPoint)
    {
        body.AddExplosionForce(explosionForce, explosionRadiusCenter, explosionRadius, explosionOriginPoint, ForceMode.Force);
    }
    public static void AddExplosionForce(this Rigidbody body, float explosionForce, Vector3 explosionRadiusCenter, float explosionRadius, Vector3 explosionOriginPoint, ForceMode mode)
    {
        if (Vector3.Distance(body.transform.position, explosionRadiusCenter) <= explosionRadius)
        {
            // The direction runs from the offset origin to the body and is not normalized, so
            // farther bodies get a larger push.
            var dir = (body.transform.position - (explosionRadiusCenter + explosionOriginPoint));
            // Example: a body 4 units from the origin with explosionForce 10 gets a force vector
            // of length 4 × 2 = 8.
            body.AddForce(dir * (explosionForce / 5), mode);
        }
    }
}
