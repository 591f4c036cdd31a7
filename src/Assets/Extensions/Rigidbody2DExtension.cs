using UnityEngine;

namespace Assets.Extensions
{
    public static class Rigidbody2DExtension
    {
        /// <summary>
        /// Pushes the body away from the position, the less the farther it is, and not at all
        /// beyond the radius.
        /// </summary>
        public static void AddExplosionForce(this Rigidbody2D body, float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            Vector2 direction = (Vector2)body.transform.position - (Vector2)explosionPosition;
            float wearoff = 1 - (direction.magnitude / explosionRadius);
            if (wearoff <= 0)
            {
                return;
            }

            body.AddForce(direction.normalized * explosionForce * wearoff);
        }
    }
}
