/*
 * Picks a uniformly random point inside an axis-aligned box by drawing each coordinate
 * independently between the box's min and max.
 */
using UnityEngine;

namespace Assets.GameBase
{
    public static class BoundsExtension
    {
        public static Vector3 GetRandomPosition(this Bounds bounds)
        {
            var x = Random.Range(bounds.min.x, bounds.max.x);
            var y = Random.Range(bounds.min.y, bounds.max.y);
            var z = Random.Range(bounds.min.z, bounds.max.z);

            return new Vector3(x, y, z);
        }
    }
}
