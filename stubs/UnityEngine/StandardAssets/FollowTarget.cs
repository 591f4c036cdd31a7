// Stand-in for FollowTarget of Unity's Standard Assets (a package that is not served), written from
// its caller: the camera keeps following its target.
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class FollowTarget : MonoBehaviour
    {
        public Transform target;
        public Vector3 offset = new Vector3(0f, 0f, -10f);

        void LateUpdate()
        {
            if (target != null) transform.position = target.position + offset;
        }
    }
}
