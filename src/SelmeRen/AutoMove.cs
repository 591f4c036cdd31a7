using UnityEngine;

namespace SelmeRen
{
    /// <summary>
    /// Moves its object steadily until it is disabled.
    /// </summary>
    public class AutoMove : MonoBehaviour
    {
        [Tooltip("Units per second")]
        public Vector3 Velocity;

        void Update()
        {
            transform.position += Velocity * Time.deltaTime;
        }
    }
}
